namespace A
{
    internal sealed class DPU
    {
        internal static DPU xx;
    }
}
