/*
 * Lists condition kinds; None is zero, so unset values default to it.
 */
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public enum ConditionType
    {
        None,
        ActionWatch,
        TickQuery,
        OneClickFilter
    }
}
