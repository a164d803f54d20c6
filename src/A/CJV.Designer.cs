namespace A
{
    internal sealed class CJV
    {
        protected internal static CJV vo;
    }
}
