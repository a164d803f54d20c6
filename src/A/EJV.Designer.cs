namespace A
{
    internal sealed class EJV
    {
        protected internal static EJV zn;
    }
}
