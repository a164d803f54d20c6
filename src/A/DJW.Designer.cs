namespace A
{
    internal sealed class DJW
    {
        protected internal static DJW xp;
    }
}
