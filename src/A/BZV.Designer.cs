namespace A
{
    internal sealed class BZV
    {
        internal static BZV uv;
    }
}
