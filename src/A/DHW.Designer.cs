namespace A
{
    internal sealed class DHW
    {
        protected internal static DHW xl;
    }
}
