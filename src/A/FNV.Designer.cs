namespace A
{
    internal sealed class FNV
    {
        internal static FNV abt;
    }
}
