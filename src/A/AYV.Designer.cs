namespace A
{
    internal sealed class AYV
    {
        internal static AYV sw;
    }
}
