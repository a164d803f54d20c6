namespace A
{
    internal sealed class CIV
    {
        protected internal static CIV vm;
    }
}
