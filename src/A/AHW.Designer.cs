namespace A
{
    internal sealed class AHW
    {
        protected internal static AHW rq;
    }
}
