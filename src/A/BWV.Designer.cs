namespace A
{
    internal sealed class BWV
    {
        internal static BWV up;
    }
}
