namespace A
{
    internal sealed class BEW
    {
        internal static BEW ti;
    }
}
