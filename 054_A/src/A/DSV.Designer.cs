namespace A
{
    internal sealed class DSV
    {
        protected internal static DSV ye;
    }
}
