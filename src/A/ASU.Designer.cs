namespace A
{
    internal sealed class ASU
    {
        internal static ASU sj;
    }
}
