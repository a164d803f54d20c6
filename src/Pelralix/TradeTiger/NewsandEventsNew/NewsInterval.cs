/*
 * News time windows numbered 0 to 2, each with display text in a Description attribute.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum NewsInterval
    {
        [Description("Todays News")]
        today = 0,
        [Description("Last Two days News")]
        twoDay = 1,
        [Description("Last Week News")]
        sevenDay = 2
    }
}
