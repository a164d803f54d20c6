namespace A
{
    internal sealed class ACV
    {
        internal static ACV rf;
    }
}
