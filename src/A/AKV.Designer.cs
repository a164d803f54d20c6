namespace A
{
    internal sealed class AKV
    {
        internal static AKV rv;
    }
}
