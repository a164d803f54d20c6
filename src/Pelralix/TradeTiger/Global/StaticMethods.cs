using System.Windows;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The main window's ribbon helpers named by its web-link, fund and tax report buttons.
    /// </summary>
    public static class StaticMethods
    {
        /// <summary>
        /// The gate of the fund transfer pane and the tax reports: true lets them open. It always refuses
        /// (false): the fund button opens the page that needs no log-in and the tax report opens nothing.
        /// </summary>
        public static bool IsTerminalLocked(Window owner)
        {
            return false;
        }

        /// <summary>The query of the fund transfer and advisor tax report pages: the logged-in user's name.</summary>
        public static string FundTransferQuerystringGenerator()
        {
            return Constants.LogInName;
        }

        /// <summary>Whether the advance order layout is open in the main window; nothing opens one, so false.</summary>
        public static bool IsAdvanceOrderOpened()
        {
            return false;
        }

        /// <summary>Opens the user's tax report page under title.</summary>
        public static void EmbedTaxReport(Window owner, string title)
        {
            WebLinks.OpenLinkInNewWindow(owner, WebLinksParam.LinkTaxRptByPelralix(Constants.LogInName, Constants.TaxRptEncrPassword), title, WebLinks.OpenSecure);
        }
    }
}
