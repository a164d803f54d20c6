namespace A
{
    internal sealed class DXU
    {
        internal static DXU yn;
    }
}
