namespace A
{
    internal sealed class BFV
    {
        protected internal static BFV tj;
    }
}
