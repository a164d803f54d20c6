namespace A
{
    internal sealed class BPV
    {
        protected internal static BPV ub;
    }
}
