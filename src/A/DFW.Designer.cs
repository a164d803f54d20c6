namespace A
{
    internal sealed class DFW
    {
        protected internal static DFW xh;
    }
}
