namespace A
{
    internal sealed class DTV
    {
        protected internal static DTV yg;
    }
}
