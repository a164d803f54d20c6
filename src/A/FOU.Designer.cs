namespace A
{
    internal sealed partial class FOU
    {
        internal static FOU abu;
    }
}
