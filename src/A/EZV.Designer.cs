namespace A
{
    internal sealed class EZV
    {
        internal static EZV aat;
    }
}
