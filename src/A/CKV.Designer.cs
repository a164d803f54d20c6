namespace A
{
    internal sealed class CKV
    {
        internal static CKV vq;
    }
}
