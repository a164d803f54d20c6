namespace A
{
    internal sealed class CDV
    {
        internal static CDV vc;
    }
}
