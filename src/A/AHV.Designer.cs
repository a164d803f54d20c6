namespace A
{
    internal sealed class AHV
    {
        internal static AHV rp;
    }
}
