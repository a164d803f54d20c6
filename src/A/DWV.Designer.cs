namespace A
{
    internal sealed class DWV
    {
        protected internal static DWV ym;
    }
}
