using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's viewer of a news item's detail (the IPO and news pages ask for it by id): the item asked for is kept
    /// and the news dock window is brought up, as when a news page closes.
    /// </summary>
    internal sealed class NewsDetailViewer
    {
        /// <summary>The id of the news item last asked for.</summary>
        internal string DetailId { get; private set; }

        /// <summary>Shows the detail of the news item with the id (in a window of its own when asked: the news dock window).</summary>
        internal void ShowDetail(string id, bool isNewWindow)
        {
            DetailId = id;
            ToolWindow newsWindow = MainWindow.Reference.NewsDocWindow;
            if (newsWindow != null && !newsWindow.IsOpen)
            {
                MainWindow.Reference.dockSiteMain.Open(newsWindow);
            }
        }
    }
}
