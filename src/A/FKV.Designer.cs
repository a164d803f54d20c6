namespace A
{
    internal sealed class FKV
    {
        protected internal static FKV abo;
    }
}
