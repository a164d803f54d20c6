namespace A
{
    internal sealed class CSV
    {
        internal static CSV wh;
    }
}
