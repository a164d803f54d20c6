namespace A
{
    internal sealed class CVU
    {
        internal static CVU wm;
    }
}
