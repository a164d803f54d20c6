using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Targets three to five that today's calls statement shows when present (the research message
    /// carries two targets, so nothing fills these).
    /// </summary>
    public partial class ResearchResponse
    {
        public string TargetPrice3 { get; set; }
        public string TargetPrice4 { get; set; }
        public string TargetPrice5 { get; set; }
    }
}

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>For UCTodaysCallsStatement: the banner its new-call queue and thread are named after.</summary>
    public enum BannerType { NEWCALL }

    /// <summary>
    /// For UCTodaysCallsStatement's call link: opens a browser window that shows the
    /// research call's text under its call time.
    /// </summary>
    public class WSBrowser
    {
        private static readonly WSBrowser instance = new WSBrowser();

        public static WSBrowser GetInstance() { return instance; }

        public void OpenBrowser(string callTime, string callText)
        {
            var browser = new WebBrowser();
            var window = new Window { Title = callTime, Content = browser, Width = 600, Height = 400 };
            browser.NavigateToString(System.Security.SecurityElement.Escape(callText ?? string.Empty));
            window.Show();
        }
    }
}
