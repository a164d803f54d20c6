namespace A
{
    internal sealed class CGW
    {
        protected internal static CGW vj;
    }
}
