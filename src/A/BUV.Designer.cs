namespace A
{
    internal sealed class BUV
    {
        protected internal static BUV ul;
    }
}
