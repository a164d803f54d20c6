namespace A
{
    internal sealed class EBW
    {
        internal static EBW yx;
    }
}
