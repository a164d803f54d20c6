namespace A
{
    internal sealed class FGV
    {
        protected internal static FGV abg;
    }
}
