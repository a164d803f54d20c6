namespace A
{
    internal sealed class EDV
    {
        internal static EDV za;
    }
}
