namespace A
{
    internal sealed class CPU
    {
        internal static CPU vx;
        protected internal static CPU vy;
    }
}
