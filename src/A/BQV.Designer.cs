namespace A
{
    internal sealed class BQV
    {
        protected internal static BQV ud;
    }
}
