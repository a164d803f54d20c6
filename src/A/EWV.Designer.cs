namespace A
{
    internal sealed class EWV
    {
        protected internal static EWV aan;
    }
}
