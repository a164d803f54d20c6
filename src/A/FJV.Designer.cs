namespace A
{
    internal sealed class FJV
    {
        protected internal static FJV abm;
    }
}
