namespace A
{
    internal sealed class DTU
    {
        protected internal static DTU yf;
    }
}
