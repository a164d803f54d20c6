namespace A
{
    internal sealed class BCV
    {
        internal static BCV td;
    }
}
