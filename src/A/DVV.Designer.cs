namespace A
{
    internal sealed class DVV
    {
        protected internal static DVV yk;
    }
}
