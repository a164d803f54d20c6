namespace A
{
    internal sealed class ENU
    {
        protected internal static ENU zs;
        internal static ENU zt;
    }
}
