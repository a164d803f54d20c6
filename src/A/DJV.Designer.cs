namespace A
{
    internal sealed class DJV
    {
        protected internal static DJV xo;
    }
}
