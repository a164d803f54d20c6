namespace A
{
    internal sealed class FDW
    {
        protected internal static FDW abb;
    }
}
