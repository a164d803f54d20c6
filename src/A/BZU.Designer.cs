namespace A
{
    internal sealed class BZU
    {
        protected internal static BZU uu;
    }
}
