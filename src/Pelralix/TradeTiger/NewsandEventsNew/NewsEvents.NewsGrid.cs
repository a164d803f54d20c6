using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsEvents
    {
        /// <summary>The time from which the news screen lists the day's news (set by NewsController.SetNews).</summary>
        public DateTime NewsDateTime;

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

    /// <summary>The date formats of the news replies (NewsEvents.UpdateData: a search reply's date).</summary>
    internal static class MarketWatchConstants
    {
        /// <summary>The date a news reply gives, in one of the news formats (CConstants.DateFormats); the default date when it is in none.</summary>
        internal static DateTime DateFormatConvert(string date)
        {
            DateTime parsed;
            return DateTime.TryParseExact(date, CConstants.DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed) ? parsed : CConstants.DefaultDate;
        }
    }

    /// <summary>The scrips of a news module whose data is to be fetched (NewsEvents.UpdateData: the scrips of a headline reply).</summary>
    internal static class ScripDownloadManager
    {
        /// <summary>
        /// Hands the scrips of a news module on to the client for their data (the news stocks' download hook,
        /// TradeTigerClient.NewsNeventsStocks.OnDynamicDownloadCompleted), with the kind of download, full or incremental.
        /// </summary>
        internal static void DownloadScrips(Constants.NewsNeventsModuleType moduleType, Constants.DownloadType downloadType, List<MarketWatchItem> scrips)
        {
            if (TradeTigerClient.NewsNeventsStocks.OnDynamicDownloadCompleted != null)
            {
                TradeTigerClient.NewsNeventsStocks.OnDynamicDownloadCompleted(moduleType, downloadType, scrips);
            }
        }
    }
}
