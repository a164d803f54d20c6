namespace A
{
    internal sealed class CWU
    {
        protected internal static CWU wo;
    }
}
