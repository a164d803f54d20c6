namespace A
{
    internal sealed class CYU
    {
        protected internal static CYU ws;
    }
}
