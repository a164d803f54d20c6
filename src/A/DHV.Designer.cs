namespace A
{
    internal sealed partial class DHV
    {
        protected internal static DHV xk;
    }
}
