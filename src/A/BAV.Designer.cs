namespace A
{
    internal sealed class BAV
    {
        internal static BAV sz;
    }
}
