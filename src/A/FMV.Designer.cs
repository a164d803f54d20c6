namespace A
{
    internal sealed class FMV
    {
        protected internal static FMV abq;
    }
}
