namespace A
{
    internal sealed class BBW
    {
        protected internal static BBW tc;
    }
}
