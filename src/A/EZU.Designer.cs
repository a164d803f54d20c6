namespace A
{
    internal sealed class EZU
    {
        protected internal static EZU aas;
    }
}
