namespace A
{
    internal sealed class EUU
    {
        internal static EUU aai;
    }
}
