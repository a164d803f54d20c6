using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsController
    {
        /// <summary>Whether the news asked for are the client's own (set by the news screen's scrip and filter handlers).</summary>
        public bool getclientNews;

        /// <summary>The date the news screen's filter starts from (NewsEvents.GetFilter).</summary>
        public DateTime getAllNewsfromDate;

        /// <summary>Raised with a headline whose description the news screen shows (the screen attaches its Reference_onDescription in FillControls).</summary>
        public event onDescriptionHandler onDescription;

        /// <summary>Makes ready the lists the news screen binds (NewsEvents.FillControls): made where the controller has none yet.</summary>
        public void InitializeController()
        {
            if (NewsListBase == null)
                NewsListBase = new System.Collections.ObjectModel.ObservableCollection<NewsModel>();
            if (FilterNews == null)
                FilterNews = new NewsFilter();
        }

        /// <summary>
        /// A headline of a news reply (NewsEvents.UpdateData, which the client runs on the screen's thread) goes into
        /// the news list the screen lists from (NewsListBase); a headline whose news id the list holds already (sent
        /// again in a later reply) is not added twice.
        /// </summary>
        public void AddNewsToPage(NewsModel news)
        {
            if (!NewsListBase.Any(held => held.NewsID == news.NewsID))
            {
                NewsListBase.Add(news);
            }
        }

        /// <summary>
        /// A news reply is complete (NewsEvents.UpdateData): the news held become the stored news (getAllNews, the
        /// news file's model); true when the reply's last row is another than the marker held.
        /// </summary>
        public bool RefreshAllNews(ObservableCollection<NewsModel> news, string finalRow)
        {
            getAllNews.NEModel = news;
            return getAllNews.MaxVersion != finalRow;
        }

        /// <summary>The details of the headline shown are cleared: no headline is selected (PagedController.SelectedNews).</summary>
        public void ClearDescriptionDetails()
        {
            PagedController.Reference.SelectedNews = null;
        }

        /// <summary>
        /// A headline found by a news search (NewsEvents.UpdateData, a search reply): its news id (or index), its
        /// exchange and scrip code (joined by CConstants.CharExchScripCodeSeperator) and its text go into the news
        /// list as a headline.
        /// </summary>
        public void InitpopupSearchResult(string scripCodeExchangeCode, string newsId, string headline)
        {
            string[] exchangeAndCode = scripCodeExchangeCode.Split(new[] { CConstants.CharExchScripCodeSeperator }, StringSplitOptions.None);
            AddNewsToPage(new NewsModel
            {
                NewsID = newsId,
                ScripHeaders = headline,
                Excode = exchangeAndCode[0],
                ScripCode = exchangeAndCode.Length > 1 ? exchangeAndCode[1] : string.Empty
            });
        }

        /// <summary>Sets the news filter back to its start (NewsEvents.FillControls): a new, empty filter.</summary>
        public void ResetNewsFilter()
        {
            FilterNews = new NewsFilter();
        }
    }
}
