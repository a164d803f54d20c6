namespace A
{
    internal sealed class DEW
    {
        internal static DEW xf;
    }
}
