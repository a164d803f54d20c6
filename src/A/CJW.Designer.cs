namespace A
{
    internal sealed class CJW
    {
        internal static CJW vp;
    }
}
