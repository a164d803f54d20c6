namespace A
{
    internal sealed class DDW
    {
        internal static DDW xd;
    }
}
