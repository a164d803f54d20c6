namespace A
{
    internal sealed class DBW
    {
        protected internal static DBW wz;
    }
}
