namespace A
{
    internal sealed class CCV
    {
        protected internal static CCV va;
    }
}
