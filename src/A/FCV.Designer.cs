namespace A
{
    internal sealed class FCV
    {
        protected internal static FCV aay;
    }
}
