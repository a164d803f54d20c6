namespace A
{
    internal sealed class BOU
    {
        internal static BOU ty;
    }
}
