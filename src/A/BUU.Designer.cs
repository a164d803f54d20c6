namespace A
{
    internal sealed class BUU
    {
        protected internal static BUU uk;
    }
}
