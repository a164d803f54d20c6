namespace A
{
    internal sealed class CLV
    {
        internal static CLV vr;
    }
}
