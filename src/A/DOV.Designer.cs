namespace A
{
    internal sealed class DOV
    {
        protected internal static DOV xw;
    }
}
