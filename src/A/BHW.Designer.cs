namespace A
{
    internal sealed class BHW
    {
        internal static BHW to;
    }
}
