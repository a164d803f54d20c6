namespace A
{
    internal sealed class EVU
    {
        protected internal static EVU aak;
    }
}
