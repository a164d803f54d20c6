namespace A
{
    internal sealed class DPV
    {
        protected internal static DPV xy;
    }
}
