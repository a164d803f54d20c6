namespace A
{
    internal sealed class FPU
    {
        protected internal static FPU abw;
    }
}
