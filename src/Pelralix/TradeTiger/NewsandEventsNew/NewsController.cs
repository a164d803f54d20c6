/*
 * Filters the in-memory news list in NewsListBase by date, exchange or symbol, keyword and watched
 * symbols, sorts it by a named property, and pushes the result into the shared PagedController and
 * the news grid on the grid's dispatcher. Each public entry point (SetNews, ResetNews,
 * DynamicNewsUpdates) first calls DynamicQueryFilter, which appends the matches to
 * FilterNews.ViewData and records their count. It then calls CreatePagedFlowDocument, which
 * consumes that buffer and clears it. EnableTopNews chooses between one row per symbol, carrying
 * the symbol's count in NewsVersion, and every row with NewsVersion reset to the default.
 * Exceptions inside the try blocks are logged through GeneralEvents and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsController
    {
        /// <summary>
        /// Signature of initDescription: it receives the record whose description should be loaded,
        /// and GetDescription does not read the bool result.
        /// </summary>
        public delegate bool onDescriptionHandler(NewsModel n);

        public Dictionary<DataSortOrder, bool> SortOrderDictionary = new Dictionary<DataSortOrder, bool>();

        #region local Variable and Properties

        /// <summary>
        /// Raised by GetDescription only when NewsListBase holds no item for the requested symbol.
        /// </summary>
        public event onDescriptionHandler initDescription;
        public string allNewsDir = FoldersPath.Reference.NewsNEventsFolderPath;
        /// <summary>
        /// Master list that every query starts from; the filtering here never adds items to it or
        /// removes items from it.
        /// </summary>
        public ObservableCollection<NewsModel> NewsListBase;

        DateTime newsDate;
        /// <summary>
        /// Date that SetNews copies into FilterNews before running the default query.
        /// </summary>
        public DateTime NewsDate
        {
            get { return newsDate; }
            set { newsDate = value; }
        }

        bool enableTopNews;
        /// <summary>
        /// Chooses the display mode in CreatePagedFlowDocument: true groups rows by symbol, false
        /// shows every row.
        /// </summary>
        public bool EnableTopNews
        {
            get { return enableTopNews; }
            set { enableTopNews = value; }
        }

        int enableTopNewsCount;
        public int EnableTopNewsCount
        {
            get { return enableTopNewsCount; }
            set { enableTopNewsCount = value; }
        }

        int newsCountbyDate;
        /// <summary>
        /// Set by DynamicQueryFilter to the number of matches after sorting, but only when there is
        /// at least one match, so an empty result leaves the previous count in place; GetCount
        /// returns it.
        /// </summary>
        public int NewsCountbyDate
        {
            get { return newsCountbyDate; }
            set { newsCountbyDate = value; }
        }

        int newsCountbySymbol;
        public int NewsCountbySymbol
        {
            get { return newsCountbySymbol; }
            set { newsCountbySymbol = value; }
        }
        #endregion
        public static NewsController Reference;

        public NewsNEventsModel<NewsModel> getAllNews;


        #region Creating Local Varible and List
        /// <summary>
        /// Settings instance whose AN_Sortorder decides, for sort order 0, whether
        /// SettingsHeaderfield is sorted ascending (true) or descending.
        /// </summary>
        NewsNEventsSettings newsMarketWatchSeetings = new NewsNEventsSettings();
        public NewsController()
        {
            NewsListBase = new ObservableCollection<NewsModel>();
            FilterNews = new NewsFilter();
            getAllNews = new NewsNEventsModel<NewsModel>();
        }
        #endregion
        #region Private Members

        public List<NewsModel> ViewData { get; set; }
        /// <summary>
        /// Shared filter whose ViewData is the buffer that DynamicQueryFilter fills and
        /// CreatePagedFlowDocument empties, whichever filter object the caller passes in.
        /// </summary>
        public NewsFilter FilterNews { get; set; }
        #endregion







        /// <summary>
        /// Asks subscribers to load a description for nm only when no item in NewsListBase has the
        /// given symbol, so a symbol already present does not raise the event; nothing happens when
        /// there are no subscribers.
        /// </summary>
        public void GetDescription(string symbol, NewsModel nm)
        {
            try
            {
                IEnumerable<NewsModel> lstnewsmodel = NewsListBase.Where((NewsModel x) => x.Symbol == symbol);
                if ((lstnewsmodel != null) && ((lstnewsmodel.Count() == 0) && (initDescription != null)))
                {
                    initDescription(nm);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }



        /// <summary>
        /// Appends to lModel, without clearing it first, news for Symbol dated strictly after dt,
        /// newest first.
        /// </summary>
        public void GetLastFiveNews(ObservableCollection<NewsModel> lModel, string Symbol, DateTime dt)
        {
            try
            {
                var thisNews = from newsObj in NewsListBase
                               where newsObj.Symbol == Symbol && newsObj.NewsDate > dt
                               orderby newsObj.NewsDate descending
                               select newsObj;
                if (thisNews != null)
                {
                    if(thisNews.Count() >0)
                    {
                        var topNews = thisNews.Take(6);
                        {
                            // Starting at 1 skips the newest match, so at most five of the six
                            // taken are added; eight matches add positions 1 to 5, and a single
                            // match adds nothing.
                            for (int i = 1; i < topNews.Count(); i++)
                            {
                                lModel.Add(topNews.ElementAt(i));

                            }
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        /// <summary>
        /// Rebuilds the displayed pages from nf with the given sort mode; the matches are already
        /// buffered in FilterNews.ViewData, so the returned query is not needed.
        /// </summary>
        public void ResetNews(NewsFilter nf, int orderby = 0, string headercolumn = null)
        {
            IEnumerable<NewsModel> lstnews = DynamicQueryFilter(nf, orderby, headercolumn);
            CreatePagedFlowDocument();
        }


        #region Public Members


        #endregion


        /// <summary>
        /// To get count
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            return NewsCountbyDate;
        }

        /// <summary>
        /// Builds the filtered, sorted query, buffers its items in FilterNews.ViewData and returns
        /// the query. Sort order 0 sorts by SettingsHeaderfield in the direction from the settings,
        /// 1 sorts ascending and 2 descending by the property named headerColumn, looked up by
        /// reflection; any other value leaves the order unchanged.
        /// </summary>
        public IEnumerable<NewsModel> DynamicQueryFilter(NewsFilter newsfilter, int sortorder, string headerColumn)
        {
            IEnumerable<NewsModel> lstnews = null;
            // Only the date part of the filter's NewsDate is kept; this line sits outside the try,
            // so a null filter throws to the caller instead of being logged.
            DateTime dt = new DateTime(newsfilter.NewsDate.Year, newsfilter.NewsDate.Month, newsfilter.NewsDate.Day, 0, 0, 0);
            try
            {
                lstnews = NewsListBase.Select(n => n);
                {
                    // With the default date, rows must be dated after it and, unless the exchange
                    // is ALL or AN_News, must match it as a symbol ignoring case; an empty
                    // ExchangeSearch is compared with ALL as AN_DefaultExchange. With any other
                    // date no date test is applied, and only the symbol test runs unless the
                    // exchange is ALL.
                    if (dt.Equals(CConstants.DefaultDate))
                    {
                        if (((string.IsNullOrEmpty(newsfilter.ExchangeSearch) ? CConstants.AN_DefaultExchange : newsfilter.ExchangeSearch) != CConstants.ALL) && newsfilter.ExchangeSearch != CConstants.AN_News)
                        {
                            lstnews = lstnews.Where(newsObj => (newsObj.NewsDate > dt) && (newsObj.Symbol.ToUpper() == newsfilter.ExchangeSearch.ToUpper()));
                        }
                        else
                        {
                            lstnews = lstnews.Where(newsObj => newsObj.NewsDate > dt);
                        }
                    }
                    else
                    {
                        if (newsfilter.ExchangeSearch != CConstants.ALL)
                        {
                            lstnews = lstnews.Where(model => model.Symbol.ToUpper() == newsfilter.ExchangeSearch.ToUpper());
                        }
                    }


                }


                // The keyword matches the symbol or headline ignoring case, or the text of
                // PerChange or Current exactly as written.
                if (!string.IsNullOrEmpty(newsfilter.KeywordSearch))
                {
                    lstnews = lstnews.Where(newsObj => (
                                        newsObj.Symbol.ToUpper().Contains(newsfilter.KeywordSearch.ToUpper())
                                        || newsObj.PerChange.ToString().Contains(newsfilter.KeywordSearch)
                                        || newsObj.HeadLines.ToUpper().Contains(newsfilter.KeywordSearch.ToUpper())
                                        || Convert.ToString(newsObj.Current).Contains(newsfilter.KeywordSearch)));
                }

                // AN_News keeps only symbols present in the NewsEvents item list; ToList runs the
                // query built up to here at once.
                if (newsfilter.ExchangeSearch == CConstants.AN_News)
                {
                    if (NewsEvents.Refernce.dpitems != null)
                    {
                        List<string> lstSymbols = NewsEvents.Refernce.dpitems.AsEnumerable().Select(item => item.Symbol).Distinct().ToList();
                        lstnews = lstnews.Where(newsObj => lstSymbols.Contains(newsObj.Symbol)).ToList();
                    }
                }

                // The query is deferred, so Count and the loop below each run the whole filter and
                // sort again.
                if (lstnews != null)
                {
                    if (lstnews.Count() > 0)
                    {
                        switch (sortorder)
                        {
                            case 0:
                                if (!string.IsNullOrEmpty(SettingsHeaderfield))
                                {
                                    if (newsMarketWatchSeetings.AN_Sortorder)
                                        lstnews = lstnews.OrderBy(x => x.GetType().GetProperty(SettingsHeaderfield).GetValue(x, null));
                                    else
                                        lstnews = lstnews.OrderByDescending(x => x.GetType().GetProperty(SettingsHeaderfield).GetValue(x, null));
                                }
                                break;
                            case 1:
                                lstnews = lstnews.OrderBy(x => x.GetType().GetProperty(headerColumn).GetValue(x, null));
                                break;
                            case 2:
                                lstnews = lstnews.OrderByDescending(x => x.GetType().GetProperty(headerColumn).GetValue(x, null));
                                break;

                        }
                        NewsCountbyDate = lstnews.Count();
                        foreach (NewsModel newscontentModel in lstnews)
                        {
                            // Appends without clearing; only CreatePagedFlowDocument empties the
                            // buffer, so two calls without it in between would double the rows.
                            FilterNews.ViewData.Add(newscontentModel);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
            return lstnews;
        }

        #region Dynamic Query To FilterNewsBy sortorderby
        #endregion

        #region Dynamic Query By Date  With Symbol
        #endregion

        #region Procedure CreatePagedFlowDocument To OCEventActions
        /// <summary>
        /// Publishes FilterNews.ViewData to the PagedController on the grid's dispatcher. Invoke is
        /// synchronous, so the buffer is still filled while the UI work runs, and the finally block
        /// empties it afterwards on success or failure.
        /// </summary>
        private void CreatePagedFlowDocument()
        {
            try
            {
                if (EnableTopNews)
                {
                    // Taken before dispatching; the lambda below uses it to skip grouping when the
                    // buffer is empty.
                    int totallstCount = FilterNews.ViewData.Count;
                    NewsEvents.Refernce.gcNews.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        PagedController.Reference.PagedCollection.Clear();
                        NewsEvents.Refernce.OnNewsCount(FilterNews.ViewData.Count());
                        if (totallstCount > 0)
                        {
                            // One row per symbol: the first item of each group in sorted order
                            // stands for it, and its NewsVersion is overwritten with the group
                            // size. For example, three A items and one B item give two rows with
                            // NewsVersion "3" and "1". This changes the shared NewsModel objects
                            // themselves.
                            var groupby = from c in FilterNews.ViewData
                                          group c by c.Symbol;
                            List<NewsModel> lstNewsTopupdate = new List<NewsModel>();
                            foreach (var group in groupby)
                            {
                                NewsModel eOutModel = group.First();
                                var lstModel = group.Count();
                                eOutModel.NewsVersion = lstModel.ToString();
                                lstNewsTopupdate.Add(eOutModel);
                            }
                            foreach (var item in lstNewsTopupdate)
                            {
                                PagedController.Reference.Add(item);

                            }
                            if (FilterNews.ViewData.Count > 0)
                            {
                                if (NewsEvents.Refernce.gcNews.ItemsSource != null)
                                    NewsEvents.Refernce.UpdateNewsGrid(FilterNews.ViewData);
                            }
                            FilterNews.ViewData.Clear();
                        }
                    }));
                }
                else
                {
                    NewsEvents.Refernce.gcNews.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(ShowAllNews));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
            finally
            {
                FilterNews.ViewData.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Shows every buffered row; resetting NewsVersion to the default undoes the counts that
        /// top-news mode wrote on the same objects. The grid is updated from its current
        /// ItemsSource, not from the buffer.
        /// </summary>
        private void ShowAllNews()
        {
            PagedController.Reference.PagedCollection.Clear();
            NewsEvents.Refernce.OnNewsCount(FilterNews.ViewData.Count());
            foreach (NewsModel item in FilterNews.ViewData)
            {
                if (item.NewsVersion != CConstants.AN_DefaultVersion)
                {
                    item.NewsVersion = CConstants.AN_DefaultVersion;
                }
                PagedController.Reference.Add(item);
            }
            if (FilterNews.ViewData.Count > 0)
            {
                if (NewsEvents.Refernce.gcNews.ItemsSource != null)
                {
                    NewsEvents.Refernce.UpdateNewsGrid((IList<NewsModel>)NewsEvents.Refernce.gcNews.ItemsSource);
                }
            }
            FilterNews.ViewData.Clear();
            NewsEvents.Refernce.RefreshNewsGrid();
        }

        /// <summary>
        /// Property name used for sorting when the sort order is 0; a null or empty value leaves
        /// that case unsorted.
        /// </summary>
        public string SettingsHeaderfield;

        /// <summary>
        /// Runs the default view: FilterNews gets NewsDate and the default exchange, sort mode 0 is
        /// used, and a grid refresh is queued with BeginInvoke so it runs after the synchronous
        /// page build.
        /// </summary>
        public void SetNews(NewsFilter nf, FilterCriteria filter = FilterCriteria.FilterByDateWithSymbol)
        {
            try
            {
                FilterNews.NewsDate = NewsDate;
                FilterNews.ExchangeSearch = CConstants.AN_DefaultExchange;
                // Subtracting the current hour keeps the minutes and seconds; 14:37:05 becomes
                // 00:37:05 on the same day.
                NewsEvents.Refernce.NewsDateTime = DateTime.Now.AddHours(-DateTime.Now.Hour);
                IEnumerable<NewsModel> lstnews = DynamicQueryFilter(FilterNews, 0, null);
                CreatePagedFlowDocument();
                NewsEvents.Refernce.gcNews.Dispatcher.BeginInvoke(new Action(() =>
                {
                    NewsEvents.Refernce.RefreshNewsGrid();
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        /// <summary>
        /// Re-filters and repages with the given sort, then, on the dispatcher once the pages
        /// exist, finds SelectedRecord and brings it into view.
        /// </summary>
        public void DynamicNewsUpdates(NewsFilter nf, NewsModel SelectedRecord, int orderby = 0, string headercolumn = null)
        {
            try
            {
                IEnumerable<NewsModel> lstnews = DynamicQueryFilter(nf, orderby, headercolumn);
                CreatePagedFlowDocument();
                NewsEvents.Refernce.gcNews.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (PagedController.Reference.PagedCollection.Count > 0)
                    {
                        if (SelectedRecord != null)
                        {

                            // Pages are scanned in order and the first item equal to
                            // SelectedRecord by == wins: its page becomes the current page and its
                            // position j within that page is scrolled into view.
                            for (int i = 0; i < PagedController.Reference.PagedCollection.Count; i++)
                            {
                                for (int j = 0; j < PagedController.Reference.PagedCollection[i].Count; j++)
                                {
                                    if (PagedController.Reference.PagedCollection[i][j] == SelectedRecord)
                                    {
                                        PagedController.Reference.PageIndex = i;

                                        NewsEvents.Refernce.gcNews.View.ScrollIntoView(j);
                                        return;
                                    }
                                }
                            }

                        }
                    }
                }));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }
    }
}
