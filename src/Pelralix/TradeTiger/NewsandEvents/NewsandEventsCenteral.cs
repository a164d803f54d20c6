using System.Windows.Controls;

namespace Pelralix.TradeTiger.NewsandEvents
{
    /// <summary>
    /// The content of a news and events tool window (news, earnings, corporate actions, macro events, IPOs): holds the
    /// client's page of that pane (MainWindow's News tab handlers: ToolNews_Click and the others).
    /// </summary>
    public class NewsandEventsCenteral : ContentControl
    {
        /// <summary>A holder of the given page.</summary>
        public NewsandEventsCenteral(UserControl page)
        {
            Content = page;
        }
    }
}
