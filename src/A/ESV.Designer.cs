namespace A
{
    internal sealed class ESV
    {
        protected internal static ESV aaf;
    }
}
