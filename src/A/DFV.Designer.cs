namespace A
{
    internal sealed partial class DFV
    {
        internal static DFV xg;
    }
}
