namespace A
{
    internal sealed class APU
    {
        protected internal static APU sc;
    }
}
