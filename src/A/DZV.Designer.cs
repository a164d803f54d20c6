namespace A
{
    internal sealed class DZV
    {
        internal static DZV ys;
        protected internal static DZV yt;
    }
}
