namespace A
{
    internal sealed class DVU
    {
        protected internal static DVU yj;
    }
}
