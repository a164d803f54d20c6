namespace A
{
    internal sealed class CCW
    {
        protected internal static CCW vb;
    }
}
