namespace A
{
    internal sealed class AVV
    {
        protected internal static AVV sq;
    }
}
