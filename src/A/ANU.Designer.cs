namespace A
{
    internal sealed class ANU
    {
        internal static ANU ry;
    }
}
