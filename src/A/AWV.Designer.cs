namespace A
{
    internal sealed class AWV
    {
        internal static AWV ss;
    }
}
