namespace A
{
    internal sealed class CFW
    {
        protected internal static CFW vh;
    }
}
