/*
 * Lists the kinds of corporate action a user can select, each with a display label held in a
 * Description attribute that can be read by reflection.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum CAType
    {
        /// <summary>
        /// allAction is 0, so it is also the enum's default value.
        /// </summary>
        [Description("All Actions ")]
        allAction,
        [Description("Split")]
        split,
        [Description("Rights Issue")]
        right,
        [Description("Interim Dividend")]
        interimDividend,
        [Description("Final Dividend")]
        finalDividend,
        [Description("Special Dividend")]
        specialDividend,
        [Description("Bonus")]
        bonus,
        [Description("Aumlgamation")]
        amulgamation,
        [Description("Scheme of Arrangements")]
        schemeOfArrangements,
        [Description("Result")]
        result,
        /// <summary>
        /// With implicit numbering, agm is 10, and inserting a member above it renumbers every
        /// member that follows.
        /// </summary>
        [Description("AGM")]
        agm
    }
}
