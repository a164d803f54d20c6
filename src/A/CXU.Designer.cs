namespace A
{
    internal sealed class CXU
    {
        internal static CXU wq;
    }
}
