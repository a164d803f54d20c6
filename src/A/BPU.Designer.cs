namespace A
{
    internal sealed class BPU
    {
        protected internal static BPU ua;
    }
}
