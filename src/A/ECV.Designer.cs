namespace A
{
    internal sealed class ECV
    {
        internal static ECV yy;
    }
}
