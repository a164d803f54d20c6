namespace A
{
    internal sealed class CAV
    {
        protected internal static CAV uw;
    }
}
