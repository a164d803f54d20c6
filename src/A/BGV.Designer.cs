namespace A
{
    internal sealed class BGV
    {
        internal static BGV tl;
    }
}
