namespace A
{
    internal sealed class COV
    {
        protected internal static COV vw;
    }
}
