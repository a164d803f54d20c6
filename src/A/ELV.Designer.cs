namespace A
{
    internal sealed class ELV
    {
        internal static ELV zq;
    }
}
