namespace A
{
    internal sealed class DLV
    {
        internal static DLV xr;
    }
}
