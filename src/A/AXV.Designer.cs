namespace A
{
    internal sealed class AXV
    {
        internal static AXV su;
    }
}
