namespace A
{
    internal sealed class EQU
    {
        protected internal static EQU zz;
        internal static EQU aaa;
    }
}
