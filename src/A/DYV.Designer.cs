namespace A
{
    internal sealed class DYV
    {
        internal static DYV yq;
    }
}
