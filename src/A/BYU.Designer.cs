namespace A
{
    internal sealed class BYU
    {
        internal static BYU us;
    }
}
