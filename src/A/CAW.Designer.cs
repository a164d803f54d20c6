namespace A
{
    internal sealed class CAW
    {
        internal static CAW ux;
    }
}
