/*
 * Lists interval choices; Intraday, not None, is zero and the default value.
 */
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public enum TimeIntervalType
    {
        Intraday,
        Daily,
        All,
        None
    }
}
