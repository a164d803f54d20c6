using System;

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

        /// <summary>Sets the news filter back to its start (NewsEvents.FillControls): a new, empty filter.</summary>
        public void ResetNewsFilter()
        {
            FilterNews = new NewsFilter();
        }
    }
}
