namespace A
{
    internal sealed class CVV
    {
        protected internal static CVV wn;
    }
}
