namespace A
{
    internal sealed class DFV
    {
        internal static DFV xg;
    }
}
