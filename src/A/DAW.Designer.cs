namespace A
{
    internal sealed class DAW
    {
        protected internal static DAW wx;
    }
}
