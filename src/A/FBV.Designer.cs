namespace A
{
    internal sealed class FBV
    {
        internal static FBV aaw;
    }
}
