namespace A
{
    internal sealed class CNV
    {
        protected internal static CNV vu;
    }
}
