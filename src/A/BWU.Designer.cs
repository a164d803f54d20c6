namespace A
{
    internal sealed class BWU
    {
        internal static BWU uo;
    }
}
