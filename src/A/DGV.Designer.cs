namespace A
{
    internal sealed class DGV
    {
        internal static DGV xi;
    }
}
