namespace A
{
    internal sealed class DUV
    {
        protected internal static DUV yi;
    }
}
