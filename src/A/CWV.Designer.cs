namespace A
{
    internal sealed class CWV
    {
        protected internal static CWV wp;
    }
}
