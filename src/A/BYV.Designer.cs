namespace A
{
    internal sealed class BYV
    {
        protected internal static BYV ut;
    }
}
