namespace A
{
    internal sealed class DBV
    {
        internal static DBV wy;
    }
}
