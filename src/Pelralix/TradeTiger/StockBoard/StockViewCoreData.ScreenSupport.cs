namespace Pelralix.TradeTiger.StockBoard
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Pelralix.TradeTiger.Global;
    using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

    /// <summary>
    /// The members of the data holder that its constructor, its Cleanup, the company details screen, its tabs and
    /// charts read (some name it otherwise: Shell, Terminal and the charts' MainWindow are this data holder).
    /// </summary>
    public partial class StockViewCoreData
    {
        /// <summary>The count of core master messages taken since the last full set (AddStockViewCoreData counts to seven).</summary>
        private int fn;

        /// <summary>The financial view table, read and rebuilt by the financial view steps (BuildFinancialView, GetFinancialView); Cleanup empties it.</summary>
        private DataTable ff = new DataTable();

        /// <summary>The net position table (CreateNetPositionDataTable).</summary>
        private DataTable fw;

        /// <summary>The market limit table (CreateMarketLimitDataTable).</summary>
        private DataTable fx;

        /// <summary>The customer holding table (CreateCustomerHoldingDataTable).</summary>
        private DataTable fy;

        /// <summary>
        /// Gives the data holder's position, market limit and holding tables their columns, through the table builders
        /// that the readers of those tables otherwise run on first use.
        /// </summary>
        private void InitializeTables()
        {
            CreateNetPositionDataTable();
            CreateMarketLimitDataTable();
            CreateCustomerHoldingDataTable();
        }

        /// <summary>
        /// Hooks the data holder to the events it relays: a stock view chart's refresh (ChartContainer.OnRefreshGraph,
        /// which nothing else hears) goes on to the data holder's own refresh request (OnRefreshReqList, which the
        /// client hands to the main window's charts).
        /// </summary>
        private void InitializeEvents()
        {
            ChartContainer.OnRefreshGraph += RaiseRefreshRequest;
        }

        /// <summary>
        /// Empties the collections Cleanup does not name itself: the holdings, the news and peer lists, the
        /// subscriptions, the day's cues and the tables.
        /// </summary>
        private void TryCleanUpAllCollection()
        {
            customerHoldings.Clear();
            _customerScripHolding.Clear();
            dicCustomerScripHolding.Clear();
            NetPositionCount.Clear();
            lstNewsScripsSubscribed.Clear();
            lstExistingNews.Clear();
            LTPriceSubscription.Clear();
            LstPeerStocks.Clear();
            DashBoardSubscribe.Clear();
            DashBoardSubscribeExisting.Clear();
            _todaysCue.Clear();
            _customerPositionData.Clear();
            _pl.Clear();
            fw?.Clear();
            fx?.Clear();
            fy?.Clear();
        }

        /// <summary>The column the position export adds after the holding's own columns.</summary>
        private const string EXPORT_EXTRA_COLUMN = "REMARKS";

        /// <summary>Whether the view shows the selected scrip's live (real-time) values.</summary>
        public bool IsRealTimeView { get; private set; }

        /// <summary>
        /// The feed the view shows: the company details feed on fetches the selected scrip's details; a feed switched
        /// off is no longer the current one.
        /// </summary>
        public void SelectedFeedToView(eStockViewFeed feed, bool isOn)
        {
            if (!isOn)
            {
                if (CurrentFeed == feed)
                {
                    CurrentFeed = 0;
                }
                return;
            }
            CurrentFeed = feed;
            if (feed == eStockViewFeed.CompanyDetails && SelectedScripCode > 0)
            {
                FetchDetailsThread(false);
            }
        }

        /// <summary>
        /// Asks the server for the selected scrip's details (StockViewScripDetails), which AddStockViewScripDetailsData
        /// reads when they come.
        /// </summary>
        private void FetchDetailsThread(bool isRefresh)
        {
            RequestSelectedScripData(TradeRequestTranCode.StockViewScripDetails, string.Empty);
        }

        /// <summary>
        /// A request of the selected scrip's data of the tran code (a trading link request: the code, the scrip as its
        /// number and scrip code, the session and client, and the data given as its message), sent on through the
        /// data holder's server request (OnServerRequest).
        /// </summary>
        internal void RequestSelectedScripData(TradeRequestTranCode transCode, string reqData)
        {
            OrderReportHeader request = new OrderReportHeader
            {
                TranCode = ((int)transCode).ToString(),
                RequestNumber = SelectedScripCode.ToString(),
                SessionId = Constants.SessionID.ToString(),
                ClientCode = Constants.ClientId,
                ScripCode = SelectedScripCode.ToString(),
                Message = string.IsNullOrEmpty(reqData) ? null : reqData,
            };
            RaiseOnServerRequest(transCode, request.ToString());
        }

        /// <summary>Keeps details for the scrip, empty until the server's details of it come, and returns them.</summary>
        internal StockViewScripDetail AddScripDetails(int scripCode)
        {
            StockViewScripDetail detail = new StockViewScripDetail { ScripCode = scripCode.ToString() };
            lock (_scripdetails)
            {
                _scripdetails.MarketWatchPrice(detail);
            }
            return detail;
        }

        /// <summary>Drops the details of a scrip the server deleted.</summary>
        private void DeleteStockViewScripDetailsData(StockViewScripDetail detail)
        {
            lock (_scripdetails)
            {
                _scripdetails.Remove(detail);
            }
        }

        /// <summary>Shows or stops showing the live values (IsRealTimeView, which a view may bind).</summary>
        public void DisplayRealTimeViewStatus(bool isShown)
        {
            IsRealTimeView = isShown;
            NotifyPropertyChanged(nameof(IsRealTimeView));
        }

        /// <summary>The company details' return: back to the stock view's list (OnBackClicked).</summary>
        public void SetNarrowandWideView()
        {
            if (OnBackClicked != null)
            {
                OnBackClicked();
            }
        }

        /// <summary>The company details' tab views refresh their data (OnRefreshCompanyData; each reads it while its tab is current).</summary>
        public void RemoveLocationService()
        {
            if (OnRefreshCompanyData != null)
            {
                OnRefreshCompanyData();
            }
        }

        /// <summary>A chart's term is chosen: the charts of the tran code take it (OnChartChanged).</summary>
        public void SetTemplateOption(TradeRequestTranCode transCode, string termType)
        {
            if (OnChartChanged != null)
            {
                OnChartChanged(transCode, termType);
            }
        }

        /// <summary>The count of index views held: 0 until the index data has come.</summary>
        internal int CMEDataFirstTime
        {
            get { return _indexViews.Count; }
        }

        /// <summary>An index chart asks its data again (a first draw before the index data came): its term is chosen again.</summary>
        internal void Loadpagedata(ChartContainer chart, string termType, bool isRefresh, object args)
        {
            SetTemplateOption(chart.CurrentTranCode, termType);
        }

        /// <summary>The signal of an index's view (the view id of its index view, 0 for none).</summary>
        internal int GetSignalType(string indexName)
        {
            IndexView view = _indexViews.FirstOrDefault(v => v.IndexName == indexName);
            return view == null ? 0 : view.ViewId;
        }

        /// <summary>The exchange of an index the data holder has views of (null for none).</summary>
        internal string GetIndexExchange(string indexName)
        {
            return _indexViews.Where(v => v.IndexName == indexName).Select(v => v.Exchange).FirstOrDefault();
        }

        /// <summary>The position tab's rows: the customers' holdings of the selected scrip.</summary>
        public IList<CustomerHolding> PositionBook
        {
            get { return customerHoldings; }
        }

        /// <summary>The holdings the position export writes.</summary>
        private IList<CustomerHolding> GetCustomerHoldingInfo()
        {
            return customerHoldings.ToList();
        }

        /// <summary>
        /// The position tab's refresh: the tab views refresh from what is held (RemoveLocationService), for the selected
        /// scrip, whose code is returned (0 for none).
        /// </summary>
        public int FillPositionFromTotalAmendOrderBook()
        {
            RemoveLocationService();
            return SelectedScripCode;
        }

        /// <summary>The headers of the financial view when its rows carry the flag (the headers shown in the peer comparison).</summary>
        private static bool IsFlaggedHeader(FinancialViewHeaders header)
        {
            return header.IsActive && header.IsShowInPeer;
        }

        /// <summary>The headers of the financial view when its rows do not carry the flag.</summary>
        private static bool IsUnflaggedHeader(FinancialViewHeaders header)
        {
            return header.IsActive && !header.IsShowInPeer;
        }

        /// <summary>The column a financial row makes in the view: its first field (the period).</summary>
        private static string FinancialRowColumnName(DataRow row)
        {
            return Convert.ToString(row[0]);
        }

        /// <summary>The names of the scrips that have fundamental views (the model's scrips).</summary>
        private IEnumerable<string> ModelScripsData
        {
            get { return _fundamentalViews.Select(view => view.ScripName).Distinct().ToList(); }
        }

        /// <summary>The previous close of a sub-sector: the previous close of the index view of that name (0 for none).</summary>
        private float GetClosePrevDayValue(string subsector)
        {
            IndexView view = _indexViews.FirstOrDefault(v => v.IndexName == subsector);
            return view == null ? 0f : view.PrevClose;
        }

        /// <summary>
        /// The stock view's data for the stock board (TradeTigerClient.InitSetViewDashBoard, where it stood as the
        /// session's): the server is asked for the stock view's scrips (StockViewScrips, a trading link request with the
        /// session and client), which AddStockViewScrips reads when they come.
        /// </summary>
        public void InitializeStockViewData()
        {
            OrderReportHeader request = new OrderReportHeader
            {
                TranCode = ((int)TradeRequestTranCode.StockViewScrips).ToString(),
                SessionId = Constants.SessionID.ToString(),
                ClientCode = Constants.ClientId,
            };
            RaiseOnServerRequest(TradeRequestTranCode.StockViewScrips, request.ToString());
        }

        /// <summary>
        /// The stock view's scrips the server lists, one record each (scrip code|ticker|exchange|exchange time), as the
        /// stock board's rows take them (UpdateStockViewDashBoards: a time above 0 adds or keeps the scrip, else it leaves).
        /// </summary>
        public void AddStockViewScrips(List<string> data)
        {
            UpdateStockViewDashBoards(data.Select(record => record.Split('|')).Select(fields => new StockViewScrip
            {
                ScripCode = Convert.ToInt32(fields[0]),
                TickerSymbol = fields[1],
                Exchange = fields[2],
                ExchangeTimeLong = Convert.ToInt64(fields[3]),
            }).ToList());
        }

        /// <summary>Whether the stock board holds a row of the ticker.</summary>
        public bool IsStockExists(string tickerSymbol)
        {
            lock (_library)
            {
                return _library.Any(row => row.TickerSymbol == tickerSymbol);
            }
        }

        /// <summary>The stock board's scrips to subscribe or release on the feed (the client hears OnLtpRequest).</summary>
        internal void RaiseLtpRequest(bool isSubscribe, List<MarketWatchItem> scrips)
        {
            if (OnLtpRequest != null && scrips.Count > 0)
            {
                OnLtpRequest(isSubscribe, scrips);
            }
        }

        /// <summary>Orders of the stock board's scrips for a bulk order (OnPlaceBulkOrder, which the board hands on).</summary>
        internal void RaisePlaceBulkOrder(OrderInfo order, List<OrderInfo> orders)
        {
            if (OnPlaceBulkOrder != null)
            {
                OnPlaceBulkOrder(order, orders);
            }
        }
    }
}
