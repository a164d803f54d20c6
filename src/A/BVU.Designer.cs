namespace A
{
    internal sealed class BVU
    {
        protected internal static BVU um;
    }
}
