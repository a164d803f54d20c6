namespace A
{
    internal sealed class FAW
    {
        protected internal static FAW aav;
    }
}
