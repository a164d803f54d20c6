namespace A
{
    internal sealed class FBW
    {
        internal static FBW aax;
    }
}
