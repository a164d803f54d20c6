namespace Pelralix.TradeTiger.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// The log text of a currency order reply that failed to parse, under its resource name (the
        /// program's resources hold no text for it; the name is the text, as the Constants strings
        /// are).
        /// </summary>
        internal static string Error_closeTrade
        {
            get { return "Error_closeTrade"; }
        }

        /// <summary>
        /// The titles of the mutual fund watch menu's Flexi SIP, SIP and Buy Scheme pages (MainWindow.mnuItemFlexiSIP_Click, mnuItemSIP_Click, mnuItemBuyScheme_Click), under their
        /// resource names: each is also the page's name in WebLinks.MFLinks (the settings "MF." and the name).
        /// </summary>
        internal static string FlexisipLinkTitle
        {
            get { return "FlexisipLinkTitle"; }
        }

        internal static string MutualFundSIPLink
        {
            get { return "MutualFundSIPLink"; }
        }

        internal static string MutualFundBuySchemeLink
        {
            get { return "MutualFundBuySchemeLink"; }
        }
    }
}
