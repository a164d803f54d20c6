namespace A
{
    internal sealed class COU
    {
        internal static COU vv;
    }
}
