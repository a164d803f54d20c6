namespace A
{
    internal sealed class DNV
    {
        internal static DNV xu;
    }
}
