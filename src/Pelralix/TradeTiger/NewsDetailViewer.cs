using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's viewer of a news page's details: the IPO page asks for a list's entries and the news page for a
    /// headline's detail by handing it the request text (IPO.initPrimary with IPO.getRequest, NewIpo_OnRequest,
    /// NewsEvents.initPrimary); the request goes to the feed server, whose answer reaches the page on the feed link
    /// (TradeTigerClient.IntegrateNewsData), and the news dock window is brought up, as when a news page closes.
    /// </summary>
    internal sealed class NewsDetailViewer
    {
        /// <summary>The request last asked for.</summary>
        internal string DetailId { get; private set; }

        /// <summary>Sends the request of the detail asked for and shows the news dock window.</summary>
        internal void ShowDetail(string request, bool isNewWindow)
        {
            DetailId = request;
            TradeTigerClient.Reference.FeedServer.PrimClient.SendRequest(request);
            ToolWindow newsWindow = MainWindow.Reference.NewsDocWindow;
            if (newsWindow != null && !newsWindow.IsOpen)
            {
                MainWindow.Reference.dockSiteMain.Open(newsWindow);
            }
        }
    }
}
