namespace A
{
    internal sealed partial class CPV
    {
        protected internal static CPV vz;
    }
}
