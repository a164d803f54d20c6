namespace A
{
    internal sealed class DXV
    {
        internal static DXV yo;
    }
}
