namespace A
{
    internal sealed class FHV
    {
        protected internal static FHV abi;
    }
}
