namespace A
{
    internal sealed class CHW
    {
        protected internal static CHW vl;
    }
}
