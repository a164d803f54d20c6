namespace A
{
    internal sealed class CQV
    {
        protected internal static CQV wd;
    }
}
