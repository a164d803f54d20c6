namespace A
{
    internal sealed class EFV
    {
        protected internal static EFV zf;
    }
}
