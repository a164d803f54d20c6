namespace A
{
    internal sealed class ATV
    {
        protected internal static ATV sm;
    }
}
