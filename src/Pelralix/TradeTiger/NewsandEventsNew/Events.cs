/*
 * Periods for listing events, numbered 0 to 2, with display text in Description attributes.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum Events
    {
        [Description("Todays Events")]
        TodaysEvents=0,
        [Description("Next Week Events")]
        NextWeekEvents,
        [Description("Last Week Events")]
        LastWeekEvents      
    }
}
