namespace A
{
    internal sealed class CGV
    {
        protected internal static CGV vi;
    }
}
