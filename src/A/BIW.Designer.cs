namespace A
{
    internal sealed class BIW
    {
        internal static BIW tq;
    }
}
