namespace A
{
    internal sealed class DEV
    {
        internal static DEV xe;
    }
}
