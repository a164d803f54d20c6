namespace A
{
    internal sealed class EOV
    {
        internal static EOV zw;
    }
}
