namespace A
{
    internal sealed class CMV
    {
        protected internal static CMV vs;
    }
}
