namespace A
{
    internal sealed class CZV
    {
        internal static CZV wv;
    }
}
