namespace A
{
    internal sealed class AGV
    {
        protected internal static AGV rn;
    }
}
