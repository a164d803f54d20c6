namespace A
{
    internal sealed class FJW
    {
        protected internal static FJW abn;
    }
}
