namespace A
{
    internal sealed class FGW
    {
        protected internal static FGW abh;
    }
}
