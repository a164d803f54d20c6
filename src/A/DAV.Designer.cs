namespace A
{
    internal sealed class DAV
    {
        internal static DAV ww;
    }
}
