namespace A
{
    internal sealed class EXV
    {
        protected internal static EXV aap;
    }
}
