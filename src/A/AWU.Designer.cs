namespace A
{
    internal sealed class AWU
    {
        protected internal static AWU sr;
    }
}
