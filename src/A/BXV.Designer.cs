namespace A
{
    internal sealed class BXV
    {
        protected internal static BXV ur;
    }
}
