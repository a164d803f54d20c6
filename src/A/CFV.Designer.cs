namespace A
{
    internal sealed partial class CFV
    {
        protected internal static CFV vg;
    }
}
