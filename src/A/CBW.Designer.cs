namespace A
{
    internal sealed class CBW
    {
        protected internal static CBW uz;
    }
}
