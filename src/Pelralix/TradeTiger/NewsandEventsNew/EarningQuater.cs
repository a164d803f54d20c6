/*
 * Three quarter choices with fixed display labels: First = 0, Second = 1, Third = 2.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum EarningQuater
    {
        [Description("Dec-14")]
        First = 0,
        [Description("Sep-14")]
        Second,
        [Description("ETC")]
        Third
    }
}
