namespace A
{
    internal sealed class BBV
    {
        protected internal static BBV tb;
    }
}
