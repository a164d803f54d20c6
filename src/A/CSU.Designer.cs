namespace A
{
    internal sealed class CSU
    {
        internal static CSU wg;
    }
}
