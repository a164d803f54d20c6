namespace A
{
    internal sealed class CUU
    {
        internal static CUU wk;
    }
}
