namespace A
{
    internal sealed class BKV
    {
        internal static BKV tt;
    }
}
