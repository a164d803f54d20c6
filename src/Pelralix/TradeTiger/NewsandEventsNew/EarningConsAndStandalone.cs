/*
 * Choices for ordering or limiting consolidated and standalone earnings, each with a display
 * label.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum EarningConsAndStandalone
    {
        /// <summary>
        /// Values start at 1, so default(EarningConsAndStandalone), which is 0, matches no named
        /// member.
        /// </summary>
        [Description("Show First Consolidated & then Stand alone")]
        ShowFirstConsolidatedAndThenStandalone = 1,
        [Description("Show Both Consolidated & then Stand alone")]
        ShowBothConsolidatedAndThenStandalone=2,
        [Description("Show Only Consolidated")]
        ShowOnlyConsolidated=3,
        [Description("Show Only Stand alone")]
        ShowOnlyStandalone = 4,
        [Description("Show First Stand alone & then Consolidated")]
        ShowFirstStandaloneAndThenConsolidated = 5
    }
}
