namespace A
{
    internal sealed class FHW
    {
        protected internal static FHW abj;
    }
}
