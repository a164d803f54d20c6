namespace A
{
    internal sealed class ETU
    {
        internal static ETU aag;
    }
}
