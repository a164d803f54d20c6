namespace A
{
    internal sealed class BTV
    {
        internal static BTV uj;
    }
}
