namespace A
{
    internal sealed class AUU
    {
        protected internal static AUU sn;
    }
}
