using StringTable = global::TradeTiger.StringTable;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Cash report tool window activated
        /// </summary>
        private void OnCashReportWindowActivated(ToolWindow toolWindow, CashReportWindow reportWindow)
        {
            try
            {
                ReportsName reportName = new ReportsName();
                string exchange = string.Empty;
                if (reportWindow != null)
                {
                    exchange = reportWindow.Exchange;
                    reportName = reportWindow.ReportName;
                    reportWindow.ApplySettings();
                    reportWindow.RefreshLayout();
                    // Requests go out only when the report is not yet loaded for this report and
                    // exchange. Otherwise activation just reapplies settings, refreshes the layout
                    // and updates the tool window title.
                    if (!IsReportLoaded(reportName, exchange))
                    {
                        if ((reportName == ReportsName.rptCashBidAsk) || (reportName == ReportsName.rptCashBidAskMF))
                        {
                            // The bid/ask report sends the same date as both from and to.
                            // rptCashBidAsk uses exchange time minus 5 days and rptCashBidAskMF
                            // uses plus 1 day, so with an exchange date of the 10th they send the
                            // 5th and the 11th.
                            SendBidAskReportRequest(reportName, new string[] { exchange, (reportName == ReportsName.rptCashBidAsk ? Constants.ExchangeTime.AddDays(-5).ToShortDateString() : Constants.ExchangeTime.AddDays(1).ToShortDateString()), (reportName == ReportsName.rptCashBidAsk ? Constants.ExchangeTime.AddDays(-5).ToShortDateString() : Constants.ExchangeTime.AddDays(1).ToShortDateString()) });
                        }
                        else if ((reportName == ReportsName.rptPositionReport) || (reportName == ReportsName.rptNETPositionReport) || (reportName == ReportsName.rptAddFundsReport) || (reportName == ReportsName.rptDisableTradingReport))
                        {
                            SendPositionReportRequest(reportName, new string[] { exchange });
                        }
                        else if (reportName == ReportsName.rptNetPosition)
                        {
                            // Net position sends its requests in a fixed order: today's derivative
                            // positions (or the older NF net position request), then the order
                            // book, then the trade book if enabled, and finally the net position
                            // report itself.
                            if (Constants.IsNewFOReport)
                            {
                                // With the new F&O report, today's positions are reset before
                                // being requested so the reply starts from empty.
                                ReportRequestData.Instance.ResetReport(ReportsName.rptTodayTrdFDPos);
                                SendReportRequest(ReportsName.rptTodayTrdFDPos, new string[] { exchange });
                            }
                            else
                            {
                                this.SendNFNetPositionRequest(exchange);
                            }
                            // The order book is always requested for net position, whatever the
                            // trade book setting.
                            SendReportRequest(ReportsName.rptOrderBook, new string[] { exchange });
                            if (ReportSettings.IsTradeBookEnabled())
                            {
                                SendReportRequest(ReportsName.rptTradeBook, new string[] { exchange });
                            }
                            SendReportRequest(reportName, new string[] { exchange });
                        }
                        else if ((reportName == ReportsName.rptTradeBookCash) || (reportName == ReportsName.rptOrderBook) || (reportName == ReportsName.rptTradeBookMF))
                        {
                            // Order and trade books are cleared before the request so old rows are
                            // not shown next to the reply.
                            reportWindow.ClearReportData();
                            SendReportRequest(reportName, new string[] { exchange });
                        }
                        else
                        {
                            SendReportRequest(reportName, new string[] { exchange });
                        }
                        // Called once, after whichever branch sent its requests.
                        reportWindow.MarkRequestSent();
                    }
                    // Runs on every activation, even when no request was sent.
                    this.UpdateCashReportToolWindow(reportName, toolWindow, reportWindow.ReportTitle);
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged and swallowed, so activation never throws to the
                // docking host.
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43055), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }   

        /// <summary>
        /// Derivatives report tool window activated
        /// </summary>
        private void OnFNOReportWindowActivated(ToolWindow toolWindow, FNOReportWindow reportWindow)
        {
            try
            {
                ReportsName reportName = new ReportsName();
                string exchange = string.Empty;
                if (reportWindow != null)
                {
                    exchange = reportWindow.Exchange;
                    reportName = reportWindow.ReportName;
                    reportWindow.ApplySettings();
                    reportWindow.RefreshLayout();
                    if (!IsReportLoaded(reportName, exchange))
                    {
                        if ((reportName == ReportsName.rptCommodityLimitAccount) || (reportName == ReportsName.rptCurrencyLimitAccount))
                        {
                            // Limit statements need today's derivative positions. Both the summary
                            // and the details data are reset, and that report is requested before
                            // the limit report.
                            ReportRequestData.Instance.ResetReport(ReportsName.rptTodayTrdFDPos);
                            ReportRequestData.Instance.ResetDetailsReport(ReportsName.rptTodayTrdFDPos);
                            SendReportRequest(ReportsName.rptTodayTrdFDPos, new string[] { exchange });
                            SendReportRequest(reportName, new string[] { exchange });
                        }
                        else if ((reportName == ReportsName.rptOpenFDPos) || (reportName == ReportsName.rptTodayTrdFDPos) || (reportName == ReportsName.rptSquareOffFDPos))
                        {
                            // Position reports are cleared before being requested again so stale
                            // rows do not mix with the new reply.
                            reportWindow.ClearReportData();
                            SendReportRequest(reportName, new string[] { exchange });
                        }
                        else
                        {
                            SendReportRequest(reportName, new string[] { exchange });
                        }
                        reportWindow.MarkRequestSent();
                    }
                    // The title is updated on every activation, loaded or not.
                    this.UpdateFNOReportToolWindow(reportName, toolWindow, reportWindow.ReportTitle);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43098), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        /// <summary>
        /// Open derivatives report window
        /// </summary>
        public void InitializeNewFOReport(ReportsName reportName, string exchange = null)
        {
            try
            {
                // When separate report windows are off, every report goes to the single
                // all-derivatives window and the switch below is skipped. When they are on,
                // reports not listed in the switch open nothing.
                if (!SmileConfig.Instance.ShowSeparateReportsWnd)
                {
                    this.ShowAllDerivativesReport(reportName, exchange);
                    return;
                }
                switch (reportName)
                {
                    case ReportsName.rptOpenFDPos:
                        this.ShowFOOrderReport(exchange);
                        break;
                    case ReportsName.rptTodayTrdFDPos:
                        this.ShowTurnOverReport(exchange);
                        break;
                    case ReportsName.rptSquareOffFDPos:
                        this.ShowULWiseReport(exchange);
                        break;
                    // Exercise/assign, position analysis and limit reports take no exchange; their
                    // windows are shown with null.
                    case ReportsName.rptExcAssignRpt:
                        this.ShowExcerciseAssignReport();
                        break;
                    case ReportsName.rptPositionAnalysis:
                        this.ShowPositionAnalysisReport();
                        break;
                    case ReportsName.rptCommodityLimitAccount:
                        this.ShowCommodityLimitReport();
                        break;
                    case ReportsName.rptCurrencyLimitAccount:
                        this.ShowCurrencyLimitReport();
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Open derivatives order report window
        /// </summary>
        private void ShowFOOrderReport(string exchange = null)
        {
            try
            {
                // The window is created on first use and its callbacks are wired only then. Later
                // calls reuse the same instance and only call ShowReport.
                if (this.FOOrderRptWindow == null)
                {
                    this.FOOrderRptWindow = new FNOReportWindow();
                    this.FOOrderRptWindow.OnAddInMarketWatch = new Action<ReportsName, string, List<MarketWatchItem>>(this.AddReportItemsToMarketWatch);
                    this.FOOrderRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.PopUpReportOrder);
                    this.FOOrderRptWindow.OnProcessAllOrder = new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrders);
                    this.FOOrderRptWindow.OnDetailsReport = new Action<ReportsName, DataRow>(this.ShowDetailsReport);
                    this.FOOrderRptWindow.OnUpdateDetailsReport = new Action(this.SendReqForOpenNFDetailsRpts);
                    this.FOOrderRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.FOOrderRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                    this.FOOrderRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.ShowMarketDepth);
                    this.FOOrderRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
                    this.FOOrderRptWindow.OnShowKYCMsg = new Action<string>(this.ShowKYCMsg);
                }
                // The report name is fixed per window, so this window always shows open positions.
                this.FOOrderRptWindow.ShowReport(ReportsName.rptOpenFDPos, exchange);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43141), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        /// <summary>
        /// Open turnover report window
        /// </summary>
        private void ShowTurnOverReport(string exchange = null)
        {
            try
            {
                if (this.TurnOverRptWindow == null)
                {
                    this.TurnOverRptWindow = new FNOReportWindow();
                    // Only this window and the all-derivatives window can add items to the
                    // portfolio greeks watch.
                    this.TurnOverRptWindow.OnAddInPortFolioGreeksWatch = new Action<List<MarketWatchItem>>(this.AddToPortfolioGreeksWatch);
                    this.TurnOverRptWindow.OnAddInMarketWatch = new Action<ReportsName, string, List<MarketWatchItem>>(this.AddReportItemsToMarketWatch);
                    this.TurnOverRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.PopUpReportOrder);
                    this.TurnOverRptWindow.OnProcessAllOrder = new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrders);
                    this.TurnOverRptWindow.OnAlertToTrade = new Action<ReportOptions, string>(this.OpenAlertToTrade);
                    this.TurnOverRptWindow.OnLimitStmt = new Action<ReportOptions, string, Constants.RptLmtStatememtFrom>(this.OpenLimitStatement);
                    this.TurnOverRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.TurnOverRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                    this.TurnOverRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.ShowMarketDepth);
                    this.TurnOverRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
                    this.TurnOverRptWindow.OnShowKYCMsg = new Action<string>(this.ShowKYCMsg);
                }
                this.TurnOverRptWindow.ShowReport(ReportsName.rptTodayTrdFDPos, exchange);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43220), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        /// <summary>
        /// Open underlying wise report window
        /// </summary>
        private void ShowULWiseReport(string exchange = null)
        {
            try
            {
                if (this.ULWiseRptWindow == null)
                {
                    this.ULWiseRptWindow = new FNOReportWindow();
                    // The underlying-wise window gets no order, market watch or depth callbacks,
                    // only alert, header, customer-change and limit statement handlers.
                    this.ULWiseRptWindow.OnAlertToTrade = new Action<ReportOptions, string>(this.OpenAlertToTrade);
                    this.ULWiseRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.ULWiseRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                    this.ULWiseRptWindow.OnLimitStmt = new Action<ReportOptions, string, Constants.RptLmtStatememtFrom>(this.OpenLimitStatement);
                }
                this.ULWiseRptWindow.ShowReport(ReportsName.rptSquareOffFDPos, exchange);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43289), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        /// <summary>
        /// Open exercise assign report window
        /// </summary>
        private void ShowExcerciseAssignReport()
        {
            try
            {
                if (this.ExcerciseAssignRptwindow == null)
                {
                    this.ExcerciseAssignRptwindow = new FNOReportWindow();
                    this.ExcerciseAssignRptwindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.ExcerciseAssignRptwindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                }
                this.ExcerciseAssignRptwindow.ShowReport(ReportsName.rptExcAssignRpt, null);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43358), e.Message, StringTable.Get(440), e.StackTrace));
            }
        }        

        /// <summary>
        /// Open currency limit statement report window
        /// </summary>
        private void ShowCurrencyLimitReport()
        {
            try
            {
                if (this.currencyLimitstmtRptWindow == null)
                {
                    this.currencyLimitstmtRptWindow = new FNOReportWindow();
                    // Fund transfer and limit mouse-up are wired only on the limit statement
                    // windows and the all-derivatives window.
                    this.currencyLimitstmtRptWindow.OnFundTrasfer = new Action<string, FundTransferType>(this.OpenFundTransfer);
                    this.currencyLimitstmtRptWindow.OnLimitMouseUp = new Action<ReportsName, string, string>(this.LimitMouseUp);
                    this.currencyLimitstmtRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.currencyLimitstmtRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                }
                this.currencyLimitstmtRptWindow.ShowReport(ReportsName.rptCurrencyLimitAccount, null);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43439), e.Message, StringTable.Get(440), e.StackTrace));
            }
        }        

        /// <summary>
        /// Open position analysis report window
        /// </summary>
        private void ShowPositionAnalysisReport()
        {
            try
            {
                if (this.PositionAnalysisRptWindow == null)
                {
                    this.PositionAnalysisRptWindow = new FNOReportWindow();                    
                    this.PositionAnalysisRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.PositionAnalysisRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                }
                this.PositionAnalysisRptWindow.ShowReport(ReportsName.rptPositionAnalysis, null);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43526), e.Message, StringTable.Get(440), e.StackTrace));
            }
        }        

        /// <summary>
        /// Open commodity limit statement report window
        /// </summary>
        private void ShowCommodityLimitReport()
        {
            try
            {
                if (this.CommLimitRptWindow == null)
                {
                    this.CommLimitRptWindow = new FNOReportWindow();
                    this.CommLimitRptWindow.OnFundTrasfer += new Action<string, FundTransferType>(this.OpenFundTransfer);
                    this.CommLimitRptWindow.OnLimitMouseUp = new Action<ReportsName, string, string>(this.LimitMouseUp);
                    this.CommLimitRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                    this.CommLimitRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                }
                this.CommLimitRptWindow.ShowReport(ReportsName.rptCommodityLimitAccount, null);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43609), e.Message, StringTable.Get(440), e.StackTrace));
            }
        }

        /// <summary>
        /// All Derivatives(Order / Trade / Position) report window
        /// </summary>
        private void ShowAllDerivativesReport(ReportsName reportName, string exchange = null)
        {
            try
            {
                // The inner handler logs with the message and stack trace. The outer handler only
                // sees exceptions thrown while logging.
                try
                {
                    if (this.AllDerivativesRptWindow == null)
                    {
                        this.AllDerivativesRptWindow = new FNOReportWindow();
                        this.AllDerivativesRptWindow.OnAlertToTrade = new Action<ReportOptions, string>(this.OpenAlertToTrade);
                        this.AllDerivativesRptWindow.OnLimitStmt = new Action<ReportOptions, string, Constants.RptLmtStatememtFrom>(this.OpenLimitStatement);
                        this.AllDerivativesRptWindow.OnFundTrasfer += new Action<string, FundTransferType>(this.OpenFundTransfer);
                        this.AllDerivativesRptWindow.OnLimitMouseUp = new Action<ReportsName, string, string>(this.LimitMouseUp);
                        this.AllDerivativesRptWindow.OnAddInPortFolioGreeksWatch = new Action<List<MarketWatchItem>>(this.AddToPortfolioGreeksWatch);
                        this.AllDerivativesRptWindow.OnAddInMarketWatch = new Action<ReportsName, string, List<MarketWatchItem>>(this.AddReportItemsToMarketWatch);
                        this.AllDerivativesRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.PopUpReportOrder);
                        this.AllDerivativesRptWindow.OnProcessAllOrder = new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrders);
                        this.AllDerivativesRptWindow.OnDetailsReport = new Action<ReportsName, DataRow>(this.ShowDetailsReport);
                        this.AllDerivativesRptWindow.OnUpdateDetailsReport = new Action(this.SendReqForOpenNFDetailsRpts);
                        this.AllDerivativesRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
                        this.AllDerivativesRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideReportCustomerChanged);
                        this.AllDerivativesRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.ShowMarketDepth);
                        this.AllDerivativesRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
                        this.AllDerivativesRptWindow.OnShowKYCMsg = new Action<string>(this.ShowKYCMsg);
                    }
                    // One window serves every derivatives report; the requested report name picks
                    // what it shows.
                    this.AllDerivativesRptWindow.ShowReport(reportName, exchange);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43680), ex.Message, StringTable.Get(440), ex.StackTrace));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }        

        /// <summary>
        /// Open fund transfer dialog
        /// </summary>
        private void OpenFundTransfer(string exchange, FundTransferType transferType)
        {
            try
            {
                // ShowDialog is modal, so this blocks until the fund transfer window closes.
                new FundTransferWindow(exchange, transferType).ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43771), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        private void AddToPortfolioGreeksWatch(List<MarketWatchItem> items)
        {
            // The net position table is passed as a copy (DataTable.Copy copies schema and rows),
            // so the greeks watch gets a snapshot that later report updates do not change.
            this.AddToPortfolioGreeks(StringTable.Get(18627), items, ((ReportServices.PreRequest)ReportRequestData.Instance.oNFNetPostion).dtNFNetPostionReport.Copy());
        }

        /// <summary>
        /// Send derivatives net position request
        /// </summary>
        private void SendNFNetPositionRequest(string exchange)
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Constants.SessionID.ToString();
                // The transaction code is also the prefix of the request id below, so both must
                // change together.
                header.TranCode = "1880";
                header.RequestID = string.Concat("1880", StringTable.Get(9441));
                header.Segment = StringTable.Get(13990);
                header.FromDate = StringTable.Get(13689);
                header.ToDate = StringTable.Get(13689);
                header.ClientCode = "";
                header.ExchangeCode = StringTable.Get(9441);
                DynaPreRequestHeader request = new DynaPreRequestHeader();
                request.Header = header;
                request.ScripCode = string.Empty;
                request.Symbol = string.Empty;
                request.Exchange = exchange;
                request.Series = string.Empty;
                request.Instrument = string.Empty;
                // Record count is sent as a fixed string value.
                request.RecordCount = "904";
                // The request id is mapped here before sending so the reply can be matched to this
                // request.
                OrderReportData.Instance.oReqId[header.RequestID] = StringTable.Get(43870);
                // This id is kept as the latest turnover request id.
                ReportData.LastNseFnoTurnOverRequestID = header.RequestID;
                ((OrderReport.PreRequest)OrderReportData.Instance.oNFNetPostion).totalCrntRecdCountNFNet = 0;
                ((OrderReport.PreRequest)OrderReportData.Instance.oNFNetPostion).dtNFNetPostionReport.Rows.Clear();
                // The record counter and table are reset just above, before sending, so the reply
                // fills an empty table starting from zero.
                this.SendTradeRequest(Constants.TradeRequestTranCode.NFNetPosition, request.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43895), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        public void InitializeSmartSearchWindow()
        {
            try
            {
                // These are static hooks on SSUtility, so calling this again replaces the earlier
                // handlers instead of adding to them.
                SmartSearch.SSUtility.OnGraphMarketPriceRequest = new Action<List<MarketWatchItem>>(this.RequestGraphMarketPrice);
                SmartSearch.SSUtility.OnSearchInReports = new Func<object[], Tuple<DataTable, bool>>(this.SearchInReports);
                SmartSearch.SSUtility.OnAddToMarketWatch = new Action<List<MarketWatchItem>>(this.AddToMarketWatch);
                SmartSearch.SSUtility.OnPopupOrder = new Action<IOrder, OrderInvoke>(this.PopUpSearchOrder);
                SmartSearch.SSUtility.OnOpenChart = new Action<MarketWatchItem>(this.OpenChart);
                SmartSearch.SSUtility.OnSetAlert = new Action<MarketWatchItem>(this.SetAlert);
                SmartSearch.SSUtility.OnOpenReports = new Action<ReportsName, bool, string[]>(this.SSUtility_OnOpenReports);
                SmartSearch.SSUtility.OnGetReportRow = new Func<ReportsName, string, object[], DataRow>(this.GetReportRow);
                SmartSearch.SSUtility.OnSmartSearchWndMinimized = new Action<bool>(this.SmartSearchWndMinimized);
                SmartSearch.SSUtility.OnSearchInResearch = new Func<Constants.ResearchType, bool, object[], List<ResearchSmartSearch>>(this.SearchInResearch);
                SmartSearch.SSUtility.OnSearchInNews = new Func<bool, bool, SmartSearch.SS_Modules, object[], List<SmartSearch.ISearchResult>>(this.SearchInNews);
                SmartSearch.SSUtility.OnSendSearchNewsReq = new Action<SmartSearch.SS_Modules, object[]>(this.SendSearchNewsRequest);
                SmartSearch.SSUtility.OnOpenNewsDetails = new Action<int>(this.OpenNewsDetails);
                SmartSearch.SSUtility.GetSearchData = new Func<SmartSearch.SS_Modules, Dictionary<SmartSearch.SS_Params, object>, IEnumerable<SmartSearch.ISearchResult>>(this.GetSearchResults);
                SmartSearch.SSUtility.OnWorldIndicesReq = new Action<string>(this.RequestWorldIndices);
                SmartSearch.SSUtility.GetFNOChildOrder = new Func<string, DataRow[]>(this.GetFNOChildOrders);

                // Position is set in the expanded state, using the configured ribbon setting.
                this.SetSmartSearchWndPosition(false, null);
                // The owner is the window that hosts this control, so the search panel stays tied
                // to the main window.
                SmartSearch.SmartSearchWindow.Instance.Owner = Window.GetWindow(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(43964), ex.Message, StringTable.Get(440), ex.StackTrace));
            }
        }

        public void SetSmartSearchWndPosition(bool isMinimized, bool? isRibbonHide)
        {
            try
            {
                // A null argument falls back to the configured HideRibbon value. A caller's
                // explicit value wins over the setting.
                bool isRHide = !isRibbonHide.HasValue ? SmileConfig.Instance.HideRibbon.Value : isRibbonHide.Value;
                if (isMinimized)
                {
                    // Minimized, the panel is 50 wide and leaves 1 pixel at the right. With a main
                    // window width of 1366, Left is 1315 and the right edge is at 1365.
                    SmartSearch.SmartSearchWindow.Instance.Left = Application.Current.MainWindow.ActualWidth - 51;
                    SmartSearch.SmartSearchWindow.Instance.Width = 50;
                }
                else
                {
                    // Expanded, the panel is 658 wide starting at width minus 660. At 1366 that
                    // gives Left 706 and a right edge of 1364.
                    SmartSearch.SmartSearchWindow.Instance.Left = Application.Current.MainWindow.ActualWidth - 660;
                    SmartSearch.SmartSearchWindow.Instance.Width = 658;
                }
                // Top sits 47 below the main window top when the ribbon is hidden and 148 below
                // when it is shown, so the panel clears the ribbon.
                SmartSearch.SmartSearchWindow.Instance.Top = isRHide ? Application.Current.MainWindow.Top + 47 : Application.Current.MainWindow.Top + 148;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(44025), ex.Message, StringTable.Get(44108), ex.StackTrace));
            }
        }

        public void SetSearchWndPosOnMinimized(bool isMinimized)
        {
            try
            {
                if (isMinimized)
                {
                    SmartSearch.SmartSearchWindow.Instance.Left = Application.Current.MainWindow.ActualWidth - 51;
                    SmartSearch.SmartSearchWindow.Instance.Width = 50;
                    // Here the shown-ribbon offset is 145 rather than 148. A null HideRibbon
                    // counts as shown, because only true selects 47.
                    SmartSearch.SmartSearchWindow.Instance.Top = SmileConfig.Instance.HideRibbon == true ? Application.Current.MainWindow.Top + 47 : (Application.Current.MainWindow.Top + 145);
                }    
                else
                {
                    // Expanding sizes the window to its content width instead of setting a fixed
                    // width.
                    SmartSearch.SmartSearchWindow.Instance.SizeToContent = SizeToContent.Width;
                    // Expanding moves the panel 609 to the left so it grows leftwards from the
                    // minimized spot. For example, Left 1315 becomes 706. If Left is under 609,
                    // the panel goes to the main window's left plus 100 instead.
                    if (SmartSearch.SmartSearchWindow.Instance.Left < 609)
                    {
                        SmartSearch.SmartSearchWindow.Instance.Left = Application.Current.MainWindow.Left + 100;
                    }
                    else
                    {
                        SmartSearch.SmartSearchWindow.Instance.Left = SmartSearch.SmartSearchWindow.Instance.Left - 609;
                    }
                    // Top is kept as it was when expanding.
                    SmartSearch.SmartSearchWindow.Instance.Top = SmartSearch.SmartSearchWindow.Instance.Top;
                }
            }
            catch (Exception ex)
            {
                // Failures during repositioning are logged and ignored, so the panel may keep its
                // previous place.
                Logger.Logger.Instance.LogError(string.Concat(StringTable.Get(44115), ex.Message, StringTable.Get(44108), ex.StackTrace));
            }
        }
    }
}
