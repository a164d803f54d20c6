namespace A
{
    internal sealed class EXU
    {
        protected internal static EXU aao;
    }
}
