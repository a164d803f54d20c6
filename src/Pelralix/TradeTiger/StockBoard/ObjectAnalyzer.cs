namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Compares two values of a view's property: whether the new one differs from the stored one.
    /// </summary>
    public class ObjectAnalyzer
    {
        public static readonly ObjectAnalyzer Reference = new ObjectAnalyzer();

        public bool IsDifferent(object newValue, object oldValue)
        {
            return !Equals(newValue, oldValue);
        }
    }
}
