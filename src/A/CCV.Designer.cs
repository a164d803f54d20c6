namespace A
{
    internal sealed partial class CCV
    {
        protected internal static CCV va;
    }
}
