namespace A
{
    internal sealed class BDV
    {
        protected internal static BDV tf;
    }
}
