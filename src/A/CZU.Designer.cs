namespace A
{
    internal sealed class CZU
    {
        protected internal static CZU wu;
    }
}
