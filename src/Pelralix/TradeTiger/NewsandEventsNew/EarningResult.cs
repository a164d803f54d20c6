/*
 * Ways of selecting earnings results, each with a display label in a Description attribute.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum EarningResult
    {
        /// <summary>
        /// Allresult is 0 and the default value; the other members follow as 1 to 4.
        /// </summary>
        [Description("All Result")]
        Allresult=0,
        [Description("Top Performer by Profit")]
        TopPerformerbyProfit,
        [Description("Worst Performer by Loss")]
        WorstPerformerbyLoss,
        [Description("+ve Turnaround in Profit")]
        PositiveTurnaroundinProfit,
        [Description("-ve Turnaround in Loss")]
        NegativeTurnaroundinProfit
    }
}
