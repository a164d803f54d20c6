namespace A
{
    internal sealed class EHV
    {
        protected internal static EHV zj;
    }
}
