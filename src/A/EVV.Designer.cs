namespace A
{
    internal sealed partial class EVV
    {
        internal static EVV aal;
    }
}
