namespace A
{
    internal sealed class DHV
    {
        protected internal static DHV xk;
    }
}
