namespace A
{
    internal sealed class FDV
    {
        internal static FDV aba;
    }
}
