namespace A
{
    internal sealed class AZU
    {
        protected internal static AZU sx;
    }
}
