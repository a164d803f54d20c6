namespace A
{
    internal sealed class CTV
    {
        protected internal static CTV wj;
    }
}
