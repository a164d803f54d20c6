namespace A
{
    internal sealed class CRV
    {
        internal static CRV wf;
    }
}
