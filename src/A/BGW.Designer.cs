namespace A
{
    internal sealed class BGW
    {
        protected internal static BGW tm;
    }
}
