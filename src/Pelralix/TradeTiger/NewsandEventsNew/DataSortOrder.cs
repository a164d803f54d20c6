/*
 * Columns or keys that news data can be sorted by, numbered 0 to 5.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum DataSortOrder
    {
        NewsDate = 0,
        Symbol,
        Current, 
        PerChange,
        HeadLines,
        Excode
    }
}
