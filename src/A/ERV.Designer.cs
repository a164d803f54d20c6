namespace A
{
    internal sealed class ERV
    {
        protected internal static ERV aad;
    }
}
