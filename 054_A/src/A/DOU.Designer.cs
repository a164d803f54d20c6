namespace A
{
    internal sealed class DOU
    {
        internal static DOU xv;
    }
}
