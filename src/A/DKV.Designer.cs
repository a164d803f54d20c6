namespace A
{
    internal sealed class DKV
    {
        internal static DKV xq;
    }
}
