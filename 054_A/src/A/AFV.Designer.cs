namespace A
{
    internal sealed class AFV
    {
        protected internal static AFV rl;
    }
}
