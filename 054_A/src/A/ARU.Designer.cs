namespace A
{
    internal sealed class ARU
    {
        internal static ARU sh;
    }
}
