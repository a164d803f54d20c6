namespace A
{
    internal sealed class BSV
    {
        internal static BSV uh;
    }
}
