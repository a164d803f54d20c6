namespace A
{
    internal sealed class FOV
    {
        internal static FOV abv;
    }
}
