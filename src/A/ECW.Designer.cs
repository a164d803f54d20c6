namespace A
{
    internal sealed class ECW
    {
        protected internal static ECW yz;
    }
}
