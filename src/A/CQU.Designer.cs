namespace A
{
    internal sealed class CQU
    {
        protected internal static CQU wa;
        internal static CQU wc;
    }
}
