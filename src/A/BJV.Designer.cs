namespace A
{
    internal sealed class BJV
    {
        protected internal static BJV tr;
    }
}
