namespace A
{
    internal sealed class EBV
    {
        protected internal static EBV yw;
    }
}
