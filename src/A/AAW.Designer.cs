namespace A
{
    internal sealed class AAW
    {
        protected internal static AAW rc;
    }
}
