/*
 * Earnings periods with display labels; values are 0, 1, 2 and then AllDays as 3.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum EarningInterval
    {
        [Description("Today Earnings")]
        today = 0,
        /// <summary>
        /// These descriptions are the displayed text, whatever the member names twoDay and sevenDay
        /// say.
        /// </summary>
        [Description("Last Week Earnings")]
        twoDay = 1,
        [Description("Next Week Earnings")]
        sevenDay = 2,
        [Description("All Earnings")]
        AllDays
    }
}
