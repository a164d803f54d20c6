namespace A
{
    internal sealed class DUU
    {
        internal static DUU yh;
    }
}
