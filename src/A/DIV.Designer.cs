namespace A
{
    internal sealed class DIV
    {
        internal static DIV xm;
    }
}
