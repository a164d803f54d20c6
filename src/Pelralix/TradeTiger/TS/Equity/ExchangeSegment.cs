namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// The segments an EMF or margin-to-DP row names. The row stores a segment as its member name,
    /// which Enum.Parse reads back.
    /// </summary>
    internal enum ExchangeSegment
    {
        Cash,
        NSECAPITAL
    }

    internal static class ExchangeSegments
    {
        internal static string ToString(ExchangeSegment segment)
        {
            return segment.ToString();
        }
    }
}
