using System.Linq;
using Newtonsoft.Json;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The browser that shows the PMS (XPM) pages, when one is open; the trading server's XPM replies are handed to
        /// its scripts. Null while no PMS page is open (the money limit is then kept in _MoneyLimit).
        /// </summary>
        public static WebCrawler _webCrawler;
    }

    /// <summary>
    /// A PMS page in a WebView2 browser, as the trading server's replies reach its scripts.
    /// </summary>
    public class WebCrawler
    {
        public WebCrawler(Microsoft.Web.WebView2.Wpf.WebView2 browser)
        {
            Browser = browser;
        }

        public Microsoft.Web.WebView2.Wpf.WebView2 Browser { get; private set; }

        /// <summary>
        /// Calls the page's script function with the arguments, each given as JSON.
        /// </summary>
        public void ExecuteScriptAsync(string function, params object[] args)
        {
            EvaluateScriptAsPromise(function + "(" + string.Join(",", args.Select(a => JsonConvert.SerializeObject(a))) + ");");
        }

        /// <summary>
        /// The frame that shows the page of the file name given: the browser holds one page, so it is this one.
        /// </summary>
        public WebCrawler GetMainFrame(string fileName)
        {
            return this;
        }

        /// <summary>
        /// Runs the script in the page, on the browser's thread.
        /// </summary>
        public void EvaluateScriptAsPromise(string script)
        {
            Browser.Dispatcher.InvokeAsync(() => Browser.ExecuteScriptAsync(script));
        }
    }

    /// <summary>
    /// The names of the PMS pages the browser shows.
    /// </summary>
    public static class WebBrowserExtensions
    {
        /// <summary>The page of the span requirements.</summary>
        public const string REQUIREMENTS_HTML_FILE_NAME = "Requirements.html";
    }
}
