namespace A
{
    internal sealed class DWU
    {
        protected internal static DWU yl;
    }
}
