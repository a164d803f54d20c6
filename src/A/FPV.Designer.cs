namespace A
{
    internal sealed class FPV
    {
        protected internal static FPV abx;
    }
}
