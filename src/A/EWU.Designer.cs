namespace A
{
    internal sealed class EWU
    {
        protected internal static EWU aam;
    }
}
