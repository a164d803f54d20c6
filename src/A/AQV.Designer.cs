namespace A
{
    internal sealed class AQV
    {
        internal static AQV sg;
    }
}
