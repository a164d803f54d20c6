namespace A
{
    internal sealed class AUV
    {
        internal static AUV so;
    }
}
