/*
 * Names the two ways corporate actions can be filtered: by interval (0) or by scrip name (1).
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum CAFilterType
    {
        Interval = 0,
        ScripName
    }
}
