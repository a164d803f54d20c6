namespace A
{
    internal sealed class FFV
    {
        internal static FFV abe;
    }
}
