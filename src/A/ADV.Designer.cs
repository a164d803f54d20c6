namespace A
{
    internal sealed partial class ADV
    {
        protected internal static ADV rh;
    }
}
