namespace A
{
    internal sealed class EAW
    {
        protected internal static EAW yv;
    }
}
