namespace A
{
    internal sealed class EMV
    {
        protected internal static EMV zr;
    }
}
