namespace A
{
    internal sealed class EEV
    {
        internal static EEV zc;
        protected internal static EEV zd;
    }
}
