namespace A
{
    internal sealed partial class DSV
    {
        protected internal static DSV ye;
    }
}
