namespace A
{
    internal sealed partial class BBW
    {
        protected internal static BBW tc;
    }
}
