namespace A
{
    internal sealed class BAW
    {
        protected internal static BAW ta;
    }
}
