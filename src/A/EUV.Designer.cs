namespace A
{
    internal sealed class EUV
    {
        internal static EUV aaj;
    }
}
