/*
 * Lists expiry choices; All is zero, so unset values default to it.
 */
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public enum ExpiryDt
    {
        All,
        Near,
        Next,
        Far
    }
}
