namespace A
{
    internal sealed class CEV
    {
        protected internal static CEV ve;
    }
}
