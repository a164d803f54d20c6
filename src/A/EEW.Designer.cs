namespace A
{
    internal sealed class EEW
    {
        protected internal static EEW ze;
    }
}
