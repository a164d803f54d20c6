/*
 * Ways news can be filtered: type = 0, period = 1, scrip name = 2.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum NewsFilterType
    {
        NewsType = 0,
        NewsPeriod,
        ScripName
    }
}
