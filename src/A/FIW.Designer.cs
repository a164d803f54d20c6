namespace A
{
    internal sealed class FIW
    {
        protected internal static FIW abl;
    }
}
