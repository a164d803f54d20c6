namespace A
{
    internal sealed class DRU
    {
        protected internal static DRU yb;
    }
}
