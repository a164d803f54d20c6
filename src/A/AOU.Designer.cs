namespace A
{
    internal sealed class AOU
    {
        internal static AOU sa;
    }
}
