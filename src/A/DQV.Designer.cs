namespace A
{
    internal sealed class DQV
    {
        protected internal static DQV ya;
    }
}
