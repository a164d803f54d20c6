namespace A
{
    internal sealed class CXV
    {
        protected internal static CXV wr;
    }
}
