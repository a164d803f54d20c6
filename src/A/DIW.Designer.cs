namespace A
{
    internal sealed class DIW
    {
        protected internal static DIW xn;
    }
}
