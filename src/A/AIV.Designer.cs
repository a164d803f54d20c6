namespace A
{
    internal sealed class AIV
    {
        protected internal static AIV rr;
    }
}
