namespace A
{
    internal sealed class EPU
    {
        internal static EPU zx;
    }
}
