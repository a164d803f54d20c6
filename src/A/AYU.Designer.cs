namespace A
{
    internal sealed class AYU
    {
        protected internal static AYU sv;
    }
}
