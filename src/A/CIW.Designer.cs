namespace A
{
    internal sealed class CIW
    {
        protected internal static CIW vn;
    }
}
