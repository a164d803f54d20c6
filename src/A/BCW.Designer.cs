namespace A
{
    internal sealed class BCW
    {
        protected internal static BCW te;
    }
}
