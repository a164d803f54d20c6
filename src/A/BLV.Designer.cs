namespace A
{
    internal sealed class BLV
    {
        protected internal static BLV tu;
    }
}
