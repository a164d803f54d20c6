namespace A
{
    internal sealed class ABW
    {
        internal static ABW re;
    }
}
