namespace A
{
    internal sealed class BHV
    {
        protected internal static BHV tn;
    }
}
