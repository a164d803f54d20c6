namespace A
{
    internal sealed class BSU
    {
        protected internal static BSU ug;
    }
}
