namespace A
{
    internal sealed partial class AFV
    {
        protected internal static AFV rl;
    }
}
