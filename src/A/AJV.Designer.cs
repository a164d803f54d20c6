namespace A
{
    internal sealed class AJV
    {
        protected internal static AJV rt;
    }
}
