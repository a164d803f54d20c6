namespace A
{
    internal sealed class DRV
    {
        protected internal static DRV yc;
    }
}
