namespace A
{
    internal sealed class ABV
    {
        protected internal static ABV rd;
    }
}
