namespace A
{
    internal sealed class CYV
    {
        protected internal static CYV wt;
    }
}
