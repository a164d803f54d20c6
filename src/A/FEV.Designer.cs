namespace A
{
    internal sealed class FEV
    {
        internal static FEV abc;
    }
}
