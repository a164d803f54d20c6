namespace A
{
    internal sealed class EOU
    {
        internal static EOU zv;
    }
}
