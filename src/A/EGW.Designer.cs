namespace A
{
    internal sealed class EGW
    {
        protected internal static EGW zi;
    }
}
