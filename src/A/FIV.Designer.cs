namespace A
{
    internal sealed class FIV
    {
        protected internal static FIV abk;
    }
}
