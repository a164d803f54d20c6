namespace A
{
    internal sealed class BDW
    {
        internal static BDW tg;
    }
}
