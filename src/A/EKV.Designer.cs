namespace A
{
    internal sealed class EKV
    {
        protected internal static EKV zp;
    }
}
