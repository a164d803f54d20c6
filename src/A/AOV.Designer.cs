namespace A
{
    internal sealed class AOV
    {
        protected internal static AOV sb;
    }
}
