namespace A
{
    internal sealed class CDW
    {
        internal static CDW vd;
    }
}
