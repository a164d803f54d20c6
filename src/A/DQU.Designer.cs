namespace A
{
    internal sealed class DQU
    {
        protected internal static DQU xz;
    }
}
