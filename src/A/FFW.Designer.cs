namespace A
{
    internal sealed class FFW
    {
        protected internal static FFW abf;
    }
}
