namespace A
{
    internal sealed class EYU
    {
        protected internal static EYU aaq;
    }
}
