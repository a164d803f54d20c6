namespace A
{
    internal sealed class EJW
    {
        protected internal static EJW zo;
    }
}
