namespace A
{
    /// <summary>A pair of two values, as MainWindow's scrip lookups build it (the first and the second value of a scrip).</summary>
    internal sealed class LMT<TFirst, TSecond>
    {
        public TFirst First { get; }
        public TSecond Second { get; }

        public LMT(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
