namespace A
{
    internal sealed class DYU
    {
        protected internal static DYU yp;
    }
}
