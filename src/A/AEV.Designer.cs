namespace A
{
    internal sealed class AEV
    {
        internal static AEV rj;
    }
}
