namespace A
{
    internal sealed class CTU
    {
        internal static CTU wi;
    }
}
