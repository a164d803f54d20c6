/*
 * Time windows for FNA data: today = 0, twoDay = 1, sevenDay = 2, each with a display label.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum FNAInterval
    {
        [Description("Todays FNA")]
        today=0,
        [Description("Last Two days FNA")]
        twoDay=1,
        [Description("Last Week FNA")]
        sevenDay=2
    }
}
