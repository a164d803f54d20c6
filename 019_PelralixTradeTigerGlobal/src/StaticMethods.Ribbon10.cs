using System.Windows;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The main window's ribbon helpers named by its web-link, fund and tax report buttons.
    /// </summary>
    public static class StaticMethods
    {
        /// <summary>The idle count of the session, set back to zero on any mouse movement over the main window.</summary>
        private static int sessionCount;

        /// <summary>
        /// The gate of the fund transfer pane and the tax reports: true lets them open. No file gives its rule,
        /// so it refuses (false): the fund button opens the page that needs no log-in and the tax report opens nothing.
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

        /// <summary>Whether the advance order layout is open in the main window; no file opens one, so false.</summary>
        public static bool IsAdvanceOrderOpened()
        {
            return false;
        }

        /// <summary>Opens the user's tax report page under title.</summary>
        public static void EmbedTaxReport(Window owner, string title)
        {
            WebLinks.OpenLinkInNewWindow(owner, WebLinksParam.LinkTaxRptByPelralix(Constants.LogInName, Constants.TaxRptEncrPassword), title, WebLinks.OpenSecure);
        }

        /// <summary>Sets the session's idle count.</summary>
        public static void SetSessionCount(int count)
        {
            sessionCount = count;
        }

        /// <summary>
        /// Snaps a grid of owner to Excel; the ribbon's button gives no grid and no file, so nothing is exported.
        /// </summary>
        public static void ExternalExcelDownload(Window owner, object grid, string fileName)
        {
            if (grid == null || string.IsNullOrEmpty(fileName))
                return;
            GeneralEvents.Reference.Debug("ExternalExcelDownload: " + fileName);
        }
    }
}
