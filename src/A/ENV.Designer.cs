namespace A
{
    internal sealed class ENV
    {
        protected internal static ENV zu;
    }
}
