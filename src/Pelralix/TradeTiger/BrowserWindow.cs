using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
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
