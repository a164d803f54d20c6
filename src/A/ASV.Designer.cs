namespace A
{
    internal sealed class ASV
    {
        internal static ASV sk;
    }
}
