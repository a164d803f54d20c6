/*
 * Lists the periods corporate actions can be shown for, each tagged with display text through the
 * Description attribute. Members have no explicit values, so they number 0 to 4 in declared order.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum CAInterval
    {
        /// <summary>
        /// This description text ends with a trailing space, and that space is part of any text
        /// read from it.
        /// </summary>
        [Description("Todays Corporate Action ")]
        today,
        [Description("Last 7 Days")]
        lastWeek,
        [Description("Next 7 Days")]
        nextWeek,
        [Description("Last 30 Days")]
        lastOneMonth,
        [Description("Last 90 Days")]
        lastOneQTR
    }
}
