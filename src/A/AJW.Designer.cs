namespace A
{
    internal sealed class AJW
    {
        internal static AJW ru;
    }
}
