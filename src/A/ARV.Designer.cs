namespace A
{
    internal sealed class ARV
    {
        protected internal static ARV si;
    }
}
