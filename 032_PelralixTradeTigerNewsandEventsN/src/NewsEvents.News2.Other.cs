using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MenuContainer;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsEvents : UserControl
    {
        /// <summary>
        /// Parameter3 carries the last-row marker so the server continues from there. A missing or
        /// Zero marker sends Zero, which asks for the full list.
        /// </summary>
        public void SendRequest()
        {
            NewEvents ObjRqst = new NewEvents();
            ObjRqst.Operation = Convert.ToChar(Constants.add);
            ObjRqst.UCD = Constants.ANRcvrClient;
            ObjRqst.ID = Convert.ToString(1);
            ObjRqst.RequestCode = Constants.Zero;
            if (NewsController.Reference.getAllNews.MaxVersion != Constants.Zero && !string.IsNullOrEmpty(NewsController.Reference.getAllNews.MaxVersion))
            {
                ObjRqst.Parameter3 = Convert.ToString(NewsController.Reference.getAllNews.MaxVersion);
            }
            else
                ObjRqst.Parameter3 = Constants.Zero;
            ObjRqst.Parameter4 = Constants.Zero;

            txtMessage.Text = Constants.FetchingNews;

            if (OnRequest != null)
            {
                OnRequest(Constants.RequestTranCode.SubscribeData, ObjRqst.ToString());
            }
        }

        public static string getRequest()
        {
            NewEvents ObjRqst = new NewEvents();
            ObjRqst.Operation = Convert.ToChar(Constants.add);
            ObjRqst.UCD = Constants.ANRcvrClient;
            ObjRqst.ID = Convert.ToString(1);
            ObjRqst.RequestCode = Constants.Zero;
            // Unlike SendRequest, this passes a Zero marker through unchanged; the resulting value
            // is the same.
            ObjRqst.Parameter3 = !string.IsNullOrEmpty(NewsController.Reference.getAllNews.MaxVersion) ? Convert.ToString(NewsController.Reference.getAllNews.MaxVersion) : Constants.Zero;
            ObjRqst.Parameter4 = Constants.Zero;
            return ObjRqst.ToString();
        }

        public void ApplyAllnewsSettings()
        {
            try
            {
                NewsController.Reference.ClearDescriptionDetails();
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    NewsFilter filterParams = GetFilter();
                    LoadNewsOnDispatcher();
                    gcNews.UnselectAll();
                    HideShowMsg();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Asks for the article body by NewsID and scrip name. It returns true even if building the
        /// request failed.
        /// </summary>
        private bool Reference_OnFeedReceived(NewsModel news)
        {
            try
            {
                if (news != null)
                {
                    NewEvents ObjRqst = new NewEvents();
                    ObjRqst.Operation = Convert.ToChar(Constants.add);
                    ObjRqst.UCD = Constants.ANRcvrClient;
                    ObjRqst.ID = Convert.ToString(1);
                    ObjRqst.RequestCode = Constants.DetailID;
                    ObjRqst.Parameter3 = news.NewsID.ToString();
                    ObjRqst.Parameter4 = news.ScripName;
                    if (initPrimary != null)
                    {
                        initPrimary(ObjRqst.ToString());
                    }
                    UAT.UATNewsNEvents uatnews = UAT.UATClientFactory.GetNewsNEventsInstance(0);
                    uatnews.LayoutName = String.Concat(Constants.UATNewsDetail, news.ScripName, Constants.Rows, news.NewsID.ToString());
                    UATPageEquityController.LogUATDataManager(uatnews);

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
            return true;
        }

        /// <summary>
        /// Parses one chunk of a news response. The header fields sit at fixed indexes: [1] news
        /// type, [6] response time, [8] rows expected for the whole batch, [9] rows in this chunk,
        /// [11] current row, [13] response type, [14] final-row marker. Row fields start at index
        /// 15.
        /// </summary>
        public void UpdateData(string[] data)
        {
            DateTime parsedDate = default(DateTime);
            try
            {
                int newsType = Convert.ToInt32(data[1]);
                int finalConstructedRows = Convert.ToInt32(data[8]);
                int noOfRows = Convert.ToInt32(data[9]);
                int totalRows = Convert.ToInt32(data[10]);
                int currentRow = Convert.ToInt32(data[11]);
                int responseType = Convert.ToInt32(data[13]);
                // The response time is taken only from the first response, while ResponseDt still
                // holds the default date. Later chunks keep that value until the reconnect branch
                // below moves it.
                if (ResponseDt == CConstants.DefaultDate)
                {
                    ResponseDt = DateTime.ParseExact(data[6], Constants.ResponseDateFormat, CultureInfo.InvariantCulture);
                }
                string finalRow = data[14];
                int length = data.Length;
                // cursorPos walks through the row fields and is never reset within a chunk.
                // boundary holds the cursor position after the last row that parsed without an
                // exception.
                int cursorPos = 15;
                int boundary = 15;
                List<MarketWatchItem> newsIndexes = new List<MarketWatchItem>();

                for (int i = 0; i < noOfRows; i++)
                {
                    try
                    {
                        switch (responseType)
                        {
                            // A headline row with a date reads six fields: UDI, headers, scrip
                            // name, date, short header, exchange. Without a date it reads only the
                            // first three.
                            case 0:
                                NewsModel newsrow = new NewsModel();
                                newsrow.NewsID = data[cursorPos++];
                                newsrow.ScripHeaders = data[cursorPos++];
                                newsrow.ScripName = data[cursorPos++].Trim();
                                newsrow.Symbol = Constants.NseExchangeCode + newsrow.ScripName.ToUpper();
                                newsrow.Excode = Constants.NseExchangeCode;
                                if (string.IsNullOrEmpty(newsrow.ScripCode))
                                {
                                    newsrow.Symbol = Constants.BseExchangeCode + newsrow.ScripName.ToUpper();
                                    newsrow.Excode = Constants.BseExchangeCode;
                                }
                                // The index is fixed at 19, which is the fifth field of the first
                                // row. That single value decides the date branch for every row in
                                // the chunk.
                                if (data[19].ToUpper() != Constants.NoValue)
                                {
                                    // An unparsable date leaves Date at its prior value, but the
                                    // field is still consumed.
                                    if (DateTime.TryParseExact(data[cursorPos++], CConstants.DateFormats, null, DateTimeStyles.None, out parsedDate))
                                    {
                                        newsrow.NewsDate = parsedDate;
                                    }
                                    newsrow.Time = newsrow.NewsDate;
                                    DateTime displayDate = newsrow.Time;
                                    newsrow._Time = displayDate.ToString(Constants.NewsTimeFormat);
                                    newsrow.ShortHeader = data[cursorPos++];
                                    newsrow.Exchange = data[cursorPos++];
                                    if (!string.IsNullOrEmpty(newsrow.Exchange) && newsrow.Exchange == Constants.IndexNews)
                                    {
                                        newsrow.Symbol = Constants.BseExchangeCode + newsrow.ScripName.ToUpper();
                                        newsrow.Excode = Constants.BseExchangeCode;
                                    }
                                    // A market-wide item named scripidNSE with no scrip code gets
                                    // an empty symbol and exchange code. The chart and market
                                    // depth paths fall back on that.
                                    if (string.IsNullOrEmpty(newsrow.ScripCode) && newsrow.ScripName.Trim().ToUpper() == Constants.scripidNSE)
                                    {
                                        newsrow.Symbol = "";
                                        newsrow.Excode = "";
                                    }
                                    // Only a news type of 0 collects scrips for download. Entries
                                    // with an empty scrip code are skipped.
                                    if (newsType == 0)
                                    {
                                        if (!string.IsNullOrEmpty(newsrow.ScripCode))
                                        {
                                            MarketWatchItem item = new MarketWatchItem();
                                            item.ScripCode = newsrow.ScripCode;
                                            item.Exchange = Utility.GetExchangeShortName(newsrow.Excode);
                                            item.ExchangeCode = newsrow.Excode;
                                            item.ScripName = newsrow.ScripName;
                                            if (!newsIndexes.Contains(item))
                                            {
                                                newsIndexes.Add(item);
                                            }
                                        }
                                    }
                                    NewsController.Reference.AddNewsToPage(newsrow);
                                }
                                else
                                {
                                    // With no date on the row, the controller's stored marker
                                    // replaces the final row taken from the message.
                                    finalRow = NewsController.Reference.getAllNews.MaxVersion;
                                }
                                break;

                            // A search result reads six fields, and the second is discarded. A
                            // heading of Constants.Zero means "no heading", so the description is
                            // shown instead.
                            case 1:
                                // This resets the chunk counter, so a search result never
                                // completes a pending headline batch.
                                scrollLastGridSize = 0;
                                finalRow = NewsController.Reference.getAllNews.MaxVersion;
                                string getUdiOrIndx = data[cursorPos++];
                                _ = data[cursorPos++];
                                string scripCodeExchangeCode = data[cursorPos++];
                                DateTime selectedDate = MarketWatchConstants.DateFormatConvert(data[cursorPos++]);
                                string description = data[cursorPos++];
                                string headingAndScripName = data[cursorPos++];

                                string scrip;
                                if (!string.IsNullOrEmpty(headingAndScripName))
                                {
                                    scrip = headingAndScripName == Constants.Zero ? description : headingAndScripName;
                                    headingAndScripName = scrip;
                                }
                                else
                                {
                                    scrip = description;
                                }
                                NewsController.Reference.InitpopupSearchResult(scripCodeExchangeCode, getUdiOrIndx, scrip);
                                break;
                        }
                        boundary = cursorPos;
                    }
                    catch (Exception ex)
                    {
                        // After a failed row, the cursor only jumps past the last good boundary
                        // when the array is shorter than that boundary. Otherwise reading
                        // continues wherever the failure left it.
                        if (length < boundary)
                        {
                            cursorPos = boundary + 4;
                        }
                        GeneralEvents.Reference.CapturesException(this, ex.ToString());
                    }
                }
                if (responseType == 0)
                {
                    // Chunks add up until the total equals data[8]. For example, chunks of 50, 50
                    // and 20 with data[8] = 120 complete the batch on the third chunk. A chunk sum
                    // that overshoots never matches, so the batch never completes.
                    scrollLastGridSize += Convert.ToDouble(data[9]);
                    // The running total and the expected total drive the progress bar. With 60 of
                    // 120 rows received it shows 50 percent.
                    UpdateProgress(scrollActualGridSize += Convert.ToDouble(data[9]), Convert.ToDouble(data[8]), currentRow);
                }

                if (responseType == 0 && scrollLastGridSize == finalConstructedRows)
                {
                    NewsFilter newsFilter = new NewsFilter();
                    bool isRefreshed = NewsController.Reference.RefreshAllNews(NewsController.Reference.NewsListBase, finalRow);
                    UpdateAllNewsMarker(finalRow);
                    NewsController.Reference.ClearDescriptionDetails();
                    scrollLastGridSize = 0;

                    // Only the calendar days are compared. A reconnect on the same exchange day
                    // just reloads the list. A reconnect on another day also resets the filter and
                    // rebuilds the interval list first.
                    DateTime responseDay = new DateTime(ResponseDt.Year, ResponseDt.Month, ResponseDt.Day, 0, 0, 0);
                    DateTime exchangeDay = new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0);
                    if (IsANReconnect && newsType != 0 && responseDay == exchangeDay)
                    {
                        LoadNewsOnDispatcher();
                        IsANReconnect = false;
                    }
                    else if (IsANReconnect && newsType != 0 && responseDay != exchangeDay)
                    {
                        ResponseDt = Constants.ExchangeTime;
                        // BeginInvoke queues the interval rebuild to run after this method, so the
                        // filter reset and reload below happen before it.
                        DispatcherOperation operation = Dispatcher.BeginInvoke(new Action(RefreshSelectedInterval), new object[0]);
                        NewsController.Reference.ResetNewsFilter();
                        LoadNewsOnDispatcher();
                        IsANReconnect = false;
                    }
                    else if (newsType != 0 && !IsANReconnect && !isDpsrStockShown)
                    {
                        NewsController.Reference.ResetNewsFilter();
                        NewsController.Reference.ApplyNewsFilter(newsFilter, FilterCriteria.FilterByDateWithSymbol);
                    }
                    else if (newsType == 0)
                    {
                        LoadNewsOnDispatcher();
                    }

                    // UpdateData may run off the UI thread, so every control access here is
                    // marshalled through the dispatcher.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        if (isDpsrStockShown && newsType == 0)
                        {
                            addNewsSymbols(DateTime.Now.AddHours(-DateTime.Now.Hour));
                        }
                        RefreshSymbol();
                        txtMessage.Text = Constants.NoValue;
                        if (!Flashnews)
                        {
                            // UCEventsReport is raised before todaysEvents is checked, so a
                            // handler can supply it. Flashnews turns true only once the panel is
                            // added, which keeps the panel from being added twice.
                            if (UCEventsReport != null)
                            {
                                UCEventsReport(this, EventArgs.Empty);
                            }
                            if (todaysEvents != null)
                            {
                                gdTodaysEvents.Children.Add(todaysEvents);
                                Flashnews = true;
                            }
                        }
                    }));

                    // This is only reached with news type 0, so the ternary always yields
                    // Incremental here.
                    if (newsIndexes.Count > 0 && newsType == 0)
                    {
                        ScripDownloadManager.DownloadScrips(Constants.NewsNeventsModuleType.AllNews, newsType != 0 ? Constants.DownloadType.Full : Constants.DownloadType.Incremental, newsIndexes);
                    }
                    if (UpdateInSmartSearch != null)
                    {
                        UpdateInSmartSearch(Constants.add);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        private void LoadNewsOnDispatcher()
        {
            try
            {
                Dispatcher.Invoke(new Action(ReloadNews));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Rows are matched on both scrip code and scrip name against the tick. Only rows that pass
        /// the current view filter are updated. The base list is locked because icv enumerates it.
        /// </summary>
        public void UpdateFeed(Tick tk)
        {
            try
            {
                if (NewsController.Reference != null)
                {
                    IEnumerable<NewsModel> filteredNewsList = icv.OfType<NewsModel>().Where((x) => (!string.IsNullOrEmpty(x.ScripCode)));
                    if (filteredNewsList != null)
                    {
                        lock (NewsController.Reference.NewsListBase)
                        {
                            var qry1 = from t1 in filteredNewsList
                                       where t1.ScripCode == tk.ScripCode && t1.ScripName == tk.ScripName
                                       select t1;
                            if (qry1 != null)
                            {
                                foreach (NewsModel news in qry1)
                                {
                                    news.Current = tk.LTP;
                                    news.PerChange = tk.PerChange;
                                    news.PreviousChange = tk.NetChange;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Parameters: [0] scrip, [1] NewsInterval name, [2] text that replaces the scrip name. The
        /// period defaults to today. An unknown interval name throws inside Enum.Parse and returns
        /// null.
        /// </summary>
        public IEnumerable<NewsModel> GetDataForSmartSearch(bool isNewsModule, params object[] parameter)
        {
            try
            {
                NewsFilter filParms = new NewsFilter();
                if (parameter == null)
                {
                    return null;
                }
                string scripIdType = parameter[0].ToString();
                if (!string.IsNullOrEmpty(scripIdType))
                    filParms.ScripName = scripIdType;
                else
                    filParms.ScripName = Constants.AllScrip;
                filParms.SetDateTimeAsFilter(this.GetFromDate(NewsInterval.today));
                if (isNewsModule)
                {
                    string newsPeroiod = parameter[1].ToString();
                    string fixedSearchString = parameter[2].ToString();
                    if (!string.IsNullOrEmpty(newsPeroiod))
                    {
                        NewsInterval nwInter = (NewsInterval)Enum.Parse(typeof(NewsInterval), newsPeroiod);
                        filParms.SetDateTimeAsFilter(this.GetFromDate(nwInter));
                    }
                    if (!string.IsNullOrEmpty(fixedSearchString))
                        filParms.ScripName = fixedSearchString;
                }
                return NewsController.Reference.GetAllNewsAfterSmartSearch(filParms, 0, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(Constants.NewsSmartSearchEngine, ex.Message + " - " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// The focused row is handed to the controller together with the current filter. An empty
        /// scrip selection falls back to AllScrip.
        /// </summary>
        private void ReloadNews()
        {
            NewsFilter filter = new NewsFilter();
            filter.ScripName = string.IsNullOrEmpty(Convert.ToString(cmbScrip.SelectedValue)) ? Constants.AllScrip : Convert.ToString(cmbScrip.SelectedValue);
            filter.SetDateTimeAsFilter(GetFromDate((NewsInterval)cbxNewsInterval.SelectedValue));
            filter.KeywordSearch = txtSearch.Text.ToUpper();
            NewsModel focusedNews = gcNews.GetRow(gcNews.View.FocusedRowHandle) as NewsModel;
            NewsController.Reference.ReloadNewsFilter(filter, focusedNews, 0, null);
        }
    }
}
