namespace A
{
    internal sealed class BOV
    {
        protected internal static BOV tz;
    }
}
