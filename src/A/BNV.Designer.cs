namespace A
{
    internal sealed class BNV
    {
        protected internal static BNV tx;
    }
}
