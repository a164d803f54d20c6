namespace A
{
    internal sealed class EPV
    {
        protected internal static EPV zy;
    }
}
