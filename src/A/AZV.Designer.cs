namespace A
{
    internal sealed class AZV
    {
        internal static AZV sy;
    }
}
