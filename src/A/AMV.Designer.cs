namespace A
{
    internal sealed class AMV
    {
        protected internal static AMV rx;
    }
}
