namespace A
{
    internal sealed class AIW
    {
        internal static AIW rs;
    }
}
