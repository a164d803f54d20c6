namespace A
{
    internal sealed class EYV
    {
        protected internal static EYV aar;
    }
}
