namespace A
{
    internal sealed class AFW
    {
        protected internal static AFW rm;
    }
}
