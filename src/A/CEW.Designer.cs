namespace A
{
    internal sealed class CEW
    {
        internal static CEW vf;
    }
}
