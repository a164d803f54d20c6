namespace A
{
    internal sealed class DCW
    {
        protected internal static DCW xb;
    }
}
