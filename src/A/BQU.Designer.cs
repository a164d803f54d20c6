namespace A
{
    internal sealed class BQU
    {
        protected internal static BQU uc;
    }
}
