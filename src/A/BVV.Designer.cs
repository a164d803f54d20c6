namespace A
{
    internal sealed class BVV
    {
        internal static BVV un;
    }
}
