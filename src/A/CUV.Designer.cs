namespace A
{
    internal sealed class CUV
    {
        protected internal static CUV wl;
    }
}
