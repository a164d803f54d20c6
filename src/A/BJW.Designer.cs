namespace A
{
    internal sealed class BJW
    {
        internal static BJW ts;
    }
}
