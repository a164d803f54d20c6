namespace A
{
    internal sealed class ADV
    {
        protected internal static ADV rh;
    }
}
