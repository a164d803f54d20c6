namespace A
{
    internal sealed class BRU
    {
        protected internal static BRU ue;
    }
}
