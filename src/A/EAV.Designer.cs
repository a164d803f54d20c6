namespace A
{
    internal sealed class EAV
    {
        internal static EAV yu;
    }
}
