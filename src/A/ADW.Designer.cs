namespace A
{
    internal sealed class ADW
    {
        protected internal static ADW ri;
    }
}
