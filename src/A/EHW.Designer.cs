namespace A
{
    internal sealed class EHW
    {
        protected internal static EHW zk;
    }
}
