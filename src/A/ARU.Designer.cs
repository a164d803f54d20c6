namespace A
{
    internal sealed partial class ARU
    {
        internal static ARU sh;
    }
}
