namespace A
{
    internal sealed class BMV
    {
        protected internal static BMV tv;
    }
}
