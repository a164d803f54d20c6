namespace A
{
    internal sealed class CFV
    {
        protected internal static CFV vg;
    }
}
