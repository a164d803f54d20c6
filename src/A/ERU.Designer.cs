namespace A
{
    internal sealed class ERU
    {
        internal static ERU aac;
    }
}
