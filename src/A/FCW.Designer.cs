namespace A
{
    internal sealed class FCW
    {
        internal static FCW aaz;
    }
}
