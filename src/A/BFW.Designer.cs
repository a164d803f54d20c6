namespace A
{
    internal sealed class BFW
    {
        protected internal static BFW tk;
    }
}
