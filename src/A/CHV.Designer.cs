namespace A
{
    internal sealed class CHV
    {
        protected internal static CHV vk;
    }
}
