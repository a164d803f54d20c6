namespace A
{
    internal sealed class ATU
    {
        internal static ATU sl;
    }
}
