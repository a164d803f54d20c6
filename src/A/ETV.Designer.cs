namespace A
{
    internal sealed class ETV
    {
        internal static ETV aah;
    }
}
