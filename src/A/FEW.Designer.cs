namespace A
{
    internal sealed class FEW
    {
        protected internal static FEW abd;
    }
}
