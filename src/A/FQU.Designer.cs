namespace A
{
    internal sealed partial class FQU
    {
        protected internal static FQU aby;
        internal static FQU abz;
    }
}
