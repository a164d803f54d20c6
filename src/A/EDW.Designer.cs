namespace A
{
    internal sealed class EDW
    {
        internal static EDW zb;
    }
}
