namespace A
{
    internal sealed class DGW
    {
        internal static DGW xj;
    }
}
