namespace A
{
    internal sealed class EGV
    {
        internal static EGV zh;
    }
}
