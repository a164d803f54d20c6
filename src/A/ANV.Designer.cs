namespace A
{
    internal sealed class ANV
    {
        protected internal static ANV rz;
    }
}
