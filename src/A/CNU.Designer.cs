namespace A
{
    internal sealed class CNU
    {
        internal static CNU vt;
    }
}
