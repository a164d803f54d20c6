namespace A
{
    internal sealed class FQV
    {
        internal static FQV aca;
    }
}
