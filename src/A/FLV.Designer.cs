namespace A
{
    internal sealed class FLV
    {
        protected internal static FLV abp;
    }
}
