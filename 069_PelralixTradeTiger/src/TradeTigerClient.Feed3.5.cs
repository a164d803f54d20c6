using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Opens the CKYC/KRA page, the KYC link the log-on stored for the user (UserInfo.KYC_LINK), in a new browser
        /// window; nothing opens when no link is stored.
        /// </summary>
        private void CKYCKRAOpenLink()
        {
            string link = UserInfo.KYC_LINK;
            if (string.IsNullOrEmpty(link) || link == Constants.KYCIndicator.NA.ToString())
                return;
            WebLinks.OpenLinkInNewWindow(MainWindow.Reference, link, "CKYC/KRA", WebLinks.OpenSecure);
        }
    }

    /// <summary>
    /// The modal window a browser page (a WebBrowserHelper's host) is shown in, with the page's title and size.
    /// </summary>
    public class BrowserWindow : Window
    {
    }

    /// <summary>
    /// Builds the modal browser window of a page (TradeTigerClient.Reference_ShowBrokerageBrowser).
    /// </summary>
    internal static class ModelDependency
    {
        /// <summary>
        /// A BrowserWindow holding the browser's host, titled and sized from the options and placed where they say.
        /// </summary>
        internal static BrowserWindow ConstructBrowserWindow(WebBrowserHelper browser, BrowserOptions options)
        {
            return new BrowserWindow
            {
                Content = browser.Host,
                Title = options.Title,
                Width = options.Width,
                Height = options.Height,
                WindowStartupLocation = options.StartUpLoctionBrow
            };
        }
    }
}
