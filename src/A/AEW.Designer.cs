namespace A
{
    internal sealed class AEW
    {
        protected internal static AEW rk;
    }
}
