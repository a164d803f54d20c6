namespace A
{
    internal sealed class EVV
    {
        internal static EVV aal;
    }
}
