namespace A
{
    internal sealed class CRU
    {
        internal static CRU we;
    }
}
