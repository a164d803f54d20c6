namespace A
{
    internal sealed class DMV
    {
        protected internal static DMV xs;
    }
}
