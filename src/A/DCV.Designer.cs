namespace A
{
    internal sealed class DCV
    {
        internal static DCV xa;
    }
}
