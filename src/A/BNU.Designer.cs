namespace A
{
    internal sealed class BNU
    {
        internal static BNU tw;
    }
}
