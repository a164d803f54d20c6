namespace A
{
    internal sealed class AAV
    {
        protected internal static AAV rb;
    }
}
