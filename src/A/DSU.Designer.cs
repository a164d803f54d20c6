namespace A
{
    internal sealed class DSU
    {
        protected internal static DSU yd;
    }
}
