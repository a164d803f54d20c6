namespace A
{
    internal sealed class EIW
    {
        protected internal static EIW zm;
    }
}
