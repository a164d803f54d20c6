namespace A
{
    internal sealed class BRV
    {
        protected internal static BRV uf;
    }
}
