namespace A
{
    internal sealed class BEV
    {
        protected internal static BEV th;
    }
}
