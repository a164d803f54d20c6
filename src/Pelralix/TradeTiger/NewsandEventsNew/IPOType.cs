/*
 * IPO list categories, each with display text in a Description attribute.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum IPOType
    {
        /// <summary>
        /// NONE and UPCOMINGIPO have the same description, so text read from the attribute cannot
        /// tell them apart.
        /// </summary>
        [Description("Upcomming IPOs")]
        NONE = 0,
        [Description("Upcomming IPOs")]
        UPCOMINGIPO = 1,
        [Description("Open Now")]
        OPENNOWIPO,
        [Description("New Listings")]
        NEWLISTINGIPO,
        [Description("tO Be Listed IPOs")]
        TOBELISTEDIPO
    }
}
