namespace A
{
    internal sealed partial class FHV
    {
        protected internal static FHV abi;
    }
}
