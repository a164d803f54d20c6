namespace A
{
    internal sealed class FNU
    {
        protected internal static FNU abr;
        internal static FNU abs;
    }
}
