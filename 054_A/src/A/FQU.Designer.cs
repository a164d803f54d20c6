namespace A
{
    internal sealed class FQU
    {
        protected internal static FQU aby;
        internal static FQU abz;
    }
}
