namespace A
{
    internal sealed class DZU
    {
        internal static DZU yr;
    }
}
