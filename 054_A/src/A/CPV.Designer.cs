namespace A
{
    internal sealed class CPV
    {
        protected internal static CPV vz;
    }
}
