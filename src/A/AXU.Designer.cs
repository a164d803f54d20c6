namespace A
{
    internal sealed class AXU
    {
        protected internal static AXU st;
    }
}
