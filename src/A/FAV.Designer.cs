namespace A
{
    internal sealed class FAV
    {
        internal static FAV aau;
    }
}
