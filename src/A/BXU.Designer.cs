namespace A
{
    internal sealed class BXU
    {
        protected internal static BXU uq;
    }
}
