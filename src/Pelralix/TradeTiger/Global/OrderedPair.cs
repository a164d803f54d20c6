namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A value and the text shown for it, kept in that order.
    /// </summary>
    public class OrderedPair<TFirst, TSecond>
    {
        public OrderedPair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; private set; }
        public TSecond Second { get; private set; }
    }
}
