namespace A
{
    internal sealed partial class EOU
    {
        internal static EOU zv;
    }
}
