namespace A
{
    internal sealed class ALV
    {
        protected internal static ALV rw;
    }
}
