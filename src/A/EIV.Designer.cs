namespace A
{
    internal sealed class EIV
    {
        protected internal static EIV zl;
    }
}
