/*
 * Ways a news list can be filtered or sorted, numbered 0 to 5.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum FilterCriteria
    {
        FilterBySymbol=0,
        FilterByHeadLines,
        FilterByDate,
        FilterByDateWithSymbol,
        FilterByKeysearch,
        SortbyColumn
    }
}
