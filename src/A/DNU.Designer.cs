namespace A
{
    internal sealed class DNU
    {
        internal static DNU xt;
    }
}
