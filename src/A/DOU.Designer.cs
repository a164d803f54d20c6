namespace A
{
    internal sealed partial class DOU
    {
        internal static DOU xv;
    }
}
