namespace A
{
    internal sealed class ACW
    {
        protected internal static ACW rg;
    }
}
