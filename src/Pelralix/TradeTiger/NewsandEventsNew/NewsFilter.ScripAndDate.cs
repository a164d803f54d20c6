using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsFilter
    {
        /// <summary>The scrip (its symbol, or "ALL") the news list is filtered by (NewsController.DynamicQueryFilter).</summary>
        public string ExchangeSearch { get; set; }

        /// <summary>
        /// The scrip the news screen's filter is set to (NewsEvents.GetFilter, cmbScrip_SelectionChanged, ReloadNews): the
        /// scrip the controller filters by, ExchangeSearch.
        /// </summary>
        public string ScripName
        {
            get { return ExchangeSearch; }
            set { ExchangeSearch = value; }
        }

        /// <summary>Filters the news from the given date on (NewsEvents.GetFilter): the filter's date, with the date filter on.</summary>
        public void SetDateTimeAsFilter(DateTime fromDate)
        {
            NewsDate = fromDate;
            IsFilterByNewsDate = true;
        }
    }
}
