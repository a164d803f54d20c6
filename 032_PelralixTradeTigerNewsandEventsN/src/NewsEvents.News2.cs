using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsEvents
    {
        /// <summary>The controller's description notice (NewsController.onDescription, attached in FillControls): hands on as the
        /// change of the shown article's Description, as the string handler beside it does.</summary>
        private bool Reference_onDescription(NewsModel news)
        {
            Reference_onDescription("Description");
            return true;
        }

        /// <summary>Shows the number of headlines the controller's filter found (NewsController.CreatePagedFlowDocument, ShowAllNews) in the news count label.</summary>
        public void OnNewsCount(int count)
        {
            lblNewsCount.Text = count.ToString();
        }

        /// <summary>Has the news grid show the rows the controller has put in the paged list (NewsController.CreatePagedFlowDocument, ShowAllNews).</summary>
        public void UpdateNewsGrid(IList<NewsModel> news)
        {
            gcNews.RefreshData();
        }

        /// <summary>Rereads the news grid's rows and shows or hides the "no data" message (NewsController.ShowAllNews).</summary>
        public void RefreshNewsGrid()
        {
            gcNews.RefreshData();
            HideShowMsg();
        }

        /// <summary>
        /// The market watches' scrips, for the news screen's watch-list filters (the two loops over PagedController's pages):
        /// whether a market watch of the client holds the scrip (its exchange and scrip code); null while the client has no
        /// watches, which those loops count as "not in the watch list".
        /// </summary>
        private static class DataManager
        {
            internal static bool? MarketWatchItems(string exchange, string scripCode)
            {
                var watches = TradeTigerClient.Reference?.FeedServerExchanges?.DicMarketWatchCollection;
                if (watches == null) return null;
                return watches.Values.Any(w => w.marketWatchItems.Any(t => t.ScripCode == scripCode && t.ExchangeName == exchange));
            }
        }
    }
}
