namespace A
{
    internal sealed class CBV
    {
        internal static CBV uy;
    }
}
