namespace A
{
    internal sealed class FOU
    {
        internal static FOU abu;
    }
}
