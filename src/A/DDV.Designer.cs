namespace A
{
    internal sealed class DDV
    {
        internal static DDV xc;
    }
}
