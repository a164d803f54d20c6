namespace A
{
    internal sealed class EQV
    {
        protected internal static EQV aab;
    }
}
