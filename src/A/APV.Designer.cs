namespace A
{
    internal sealed class APV
    {
        protected internal static APV sd;
    }
}
