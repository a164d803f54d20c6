namespace A
{
    internal sealed class ESU
    {
        internal static ESU aae;
    }
}
