namespace A
{
    internal sealed class AQU
    {
        protected internal static AQU se;
        internal static AQU sf;
    }
}
