namespace A
{
    internal sealed class AGW
    {
        protected internal static AGW ro;
    }
}
