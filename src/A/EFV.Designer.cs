namespace A
{
    internal sealed partial class EFV
    {
        protected internal static EFV zf;
    }
}
