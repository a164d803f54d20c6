namespace A
{
    internal sealed class EFW
    {
        protected internal static EFW zg;
    }
}
