namespace A
{
    internal sealed class BIV
    {
        protected internal static BIV tp;
    }
}
