namespace A
{
    internal sealed class AVU
    {
        protected internal static AVU sp;
    }
}
