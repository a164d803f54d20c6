/*
 * A user control that shows trade summaries per customer for a chosen customer, plan and date
 * range, plus overall performance figures. The Show button validates the pickers, stores the range
 * as integers and calls RequestIfRequired, which either reuses the cached replies in lstAllData or
 * sends one or two requests through SendTradeReq for the days outside Constants.MentorDateRange.
 * Each request sent adds an entry to lstSelecetedOrder, and each reply passed to ProcessData
 * merges into the cache and removes one entry. When no entries remain, ApplySummaryOnData groups
 * the cache into grid rows and CalculateData fills the totals grid. lstSelecetedOrder is also the
 * lock for the cache, and grid updates are marshalled to the dispatcher thread.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Ignite
{
    public partial class IgniteClientSummary : UserControl

    {
        /// <summary>
        /// Raised by SendTradeRequest with the serialized request, and only when it has a
        /// subscriber.
        /// </summary>
        public event SendTradeRequestHandler SendTradeReq;
        /// <summary>
        /// Raised on a row double-click with the row's customer, the current plan name,
        /// Constants.Equity and the row's first and last dates as integers from CalenderConvert.
        /// </summary>
        public event ShowTradePerfomanceHan ShowTradePerformace;
        public delegate void SendTradeRequestHandler(string req);
        public delegate void ShowTradePerfomanceHan(string custId, string tradeType, string assetType, int frmMentorDate, int toMentorDate);

        #region Variables
        /// <summary>
        /// Cache of every reply row received. ProcessData replaces entries within each reply's
        /// StartDate span, and ApplySummaryOnData filters it for display.
        /// </summary>
        List<IgniteSummaryData> lstAllData = new List<IgniteSummaryData>();
        /// <summary>
        /// One entry per request still awaiting a reply. ProcessData only counts the entries and
        /// never reads them. The list is also the lock object that guards both itself and
        /// lstAllData.
        /// </summary>
        private List<string> lstSelecetedOrder = new List<string>();
        /// <summary>
        /// Customer currently chosen. The value Constants.AllMenu makes ApplySummaryOnData include
        /// every customer.
        /// </summary>
        private string TradeCustId = string.Empty;
        private string TradeName = string.Empty;
        /// <summary>
        /// FromDate and ToDate hold the range from CalenderConvert, so they compare numerically in
        /// calendar order.
        /// </summary>
        private int FromDate;
        private int ToDate;
        /// <summary>
        /// Rows bound to grdSummary. CalculateData creates a new collection on each call.
        /// </summary>
        private ObservableCollection<PerfSummary> Perf;
        /// <summary>
        /// Range, customer and plan recorded by SendTradeRequest. RequestIfRequired compares only
        /// the two dates with the new range.
        /// </summary>
        private PerviousState GhostState = new PerviousState();
        #endregion

        #region Constructor

        public IgniteClientSummary()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets properties on the XAML-created combo
            // boxes and date pickers.
            InitializeControls();
        }

        private void InitializeControls()
        {
            try
            {
                // The plan list is filled before SelectedIndex is set to 0, so the combo has an
                // item to select.
                FillTradeTypeList();

                cmbPlanName.SelectedIndex = 0;
                // The current culture is cloned so that its ShortDatePattern can be changed for
                // the pickers without touching the thread's own culture.
                System.Globalization.CultureInfo culture =
                    (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                culture.DateTimeFormat.ShortDatePattern = Constants.SummaryDate;

                dtpFromDate.MaskCulture = culture;
                dtpToDate.MaskCulture = culture;
                // The upper limit is taken once, when the control is built.
                dtpFromDate.MaxValue = DateTime.Now;
                dtpToDate.MaxValue = DateTime.Now;
                // The cache is still empty here, so the customer list holds only the
                // Constants.AllMenu entry, and that entry is selected.
                LoadCustomerId();
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, so the control is still created with whatever
                // setup finished.
                GeneralEvents.Reference.RaiseLogEvent(Messages.Message(11349), ex);
            }
        }

        private void FillTradeTypeList()
        {
            cmbPlanName.Items.Clear();
            // Each entry of Constants.TradePlanType, split on the first character of
            // Constants.Comma, becomes one combo item in order.
            string[] arr = Constants.TradePlanType.Split(Convert.ToChar(Constants.Comma));

            if (arr != null && arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    int id = cmbPlanName.Items.Add(arr[i]);
                }
            }
            else
            {
                // Alternative source of plan names, used by the else branch.
                string[] lstConstTrades = Constants.IgniteControlTrades;

                foreach (var itemTrades in lstConstTrades)
                {
                    int id = cmbPlanName.Items.Add(itemTrades);
                }
            }
        }

        #endregion Constructor

        #region All Events

        private void LoadCustomerId()
        {
            try
            {
                // The list is rebuilt from scratch on each call. It is called again before each
                // summary is bound, so it shows the customers now in the cache.
                cmbCustId.Items.Clear();

                // Read under the lock ProcessData writes the cache with, as ApplySummaryOnData does.
                string[] entityCostId;
                lock (lstSelecetedOrder)
                    entityCostId = lstAllData.Select(x => x.CustomerID).Distinct().ToArray();
                // Constants.AllMenu is added before the customer IDs, so index 0 is the
                // all-customers entry that the fallbacks below select.
                if (!cmbCustId.Items.Contains(Constants.AllMenu))
                {
                    var intIndex = cmbCustId.Items.Add(Constants.AllMenu);
                }

                if (entityCostId != null)
                {
                    for (var i = 0; i < entityCostId.Length; i++)
                    {
                        // The Contains check keeps a customer ID from appearing twice, including
                        // one that matches the Constants.AllMenu text.
                        if (!cmbCustId.Items.Contains(entityCostId[i]))
                        {
                            var intIndex = cmbCustId.Items.Add(entityCostId[i]);
                        }
                    }
                }

                // This restores the customer chosen before the rebuild. If that customer is no
                // longer in the cache, the selection falls back to index 0.
                if (Utility.IsNullOrEmpty(TradeCustId))
                {
                    cmbCustId.SelectedIndex = 0;
                }
                else if (cmbCustId.Items.Contains(TradeCustId))
                {
                    cmbCustId.SelectedIndex = cmbCustId.Items.IndexOf(TradeCustId);
                }
                else
                {
                    cmbCustId.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(Messages.Message(11385), ex);
            }
        }

        /// <summary>
        /// Builds a request nested three levels deep (OrderReportHeader inside MessengerHeader
        /// inside IgniteTradePerformance), serializes it with ToString and raises SendTradeReq. The
        /// frmCustId and toCustId locals hold the date integers as strings, not customer IDs.
        /// </summary>
        private void SendTradeRequest(int frmDt, int toDt)
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Convert.ToString(Constants.SessionID);
                var frmCustId = Convert.ToString(frmDt);
                var toCustId = Convert.ToString(toDt);
                header.UserID = Convert.ToString(16017);
                header.Filter1 = Convert.ToString(15012) + Constants.Not;
                // The pending entry is recorded before the request is raised, so a reply handled
                // straight away by ProcessData finds an entry to remove. The entry is the header
                // text as it stands here, before the timestamps below are set.
                lock (lstSelecetedOrder)
                {
                    lstSelecetedOrder.Add(header.ToString());
                }
                header.StartTimestamp = string.Empty;
                header.EndTimestamp = Constants.Not;
                header.OrderQueryTimestamp = Constants.Not;
                header.OrderStatus = string.Empty;
                header.RequestCollection = Constants.Not;
                MessengerHeader messenger = new MessengerHeader();
                messenger.Header = header;
                messenger.MessageType = Constants.T15007;
                messenger.LogID = Convert.ToString(16017);
                messenger.MsgSeq = Constants.LoginId;
                messenger.ToUserID = Constants.Not;
                messenger.ExchangeOrderID = Constants.Not;
                messenger.OrderID = Constants.Not;
                messenger.RequestID = string.Empty;
                messenger.ScripCode = string.Empty;
                messenger.FromDate = Constants.Not;
                messenger.FromTime = Constants.Not;
                messenger.ToDate = Constants.Not;
                messenger.ToTime = Constants.Not;
                messenger.ChartFlag = string.Empty;
                messenger.ScripGroup = string.Empty;
                IgniteTradePerformance tradePerformance = new IgniteTradePerformance();
                tradePerformance.Header = messenger;
                tradePerformance.FromDate = frmCustId;
                tradePerformance.ToDate = toCustId;
                tradePerformance.EndPoint = Convert.ToString(Constants.mentorDateEndPoint);
                tradePerformance.LoginId = Constants.LoginId;
                if (SendTradeReq != null)
                {
                    SendTradeReq(tradePerformance.ToString());
                }
                // GhostState takes the FromDate and ToDate fields rather than frmDt and toDt.
                // After a range is split into partial requests, it still holds the full range the
                // user asked for.
                GhostState.PrevFromDate = FromDate;
                GhostState.PrevToDate = ToDate;
                GhostState.PrevCustomerID = TradeCustId;
                GhostState.PrevPlan = TradeName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11272) + ex);
            }
        }

        /// <summary>
        /// Returns true when a check fails, after showing a message box for the first failed check
        /// only. The checks run in order: from-date missing, to-date missing, from after to, from
        /// after Constants.ExchangeTime, to after Constants.ExchangeTime, then no plan selected. An
        /// exception also counts as a failure.
        /// </summary>
        bool IsValidationFail()
        {
            try
            {
                if (dtpFromDate.EditValue == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                        CustomMessageBox.CustomMessageBox.Show(Messages.Message(311), Messages.Message(11112));
                    return true;
                }
                else if (dtpToDate.EditValue == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                        CustomMessageBox.CustomMessageBox.Show(Messages.Message(200), Messages.Message(11112));
                    return true;
                }
                else if (Convert.ToDateTime(dtpFromDate.EditValue) > Convert.ToDateTime(dtpToDate.EditValue))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                        CustomMessageBox.CustomMessageBox.Show(Messages.Message(42241), Messages.Message(11112));
                    return true;
                }
                else if (Convert.ToDateTime(dtpFromDate.EditValue) > Constants.ExchangeTime)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                        CustomMessageBox.CustomMessageBox.Show(Messages.Message(8), Messages.Message(11112));
                    return true;
                }
                else if (Convert.ToDateTime(dtpToDate.EditValue) > Constants.ExchangeTime)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                        CustomMessageBox.CustomMessageBox.Show(Messages.Message(113), Messages.Message(11112));
                    return true;
                }
                else if (cmbPlanName.SelectedItem == null || cmbPlanName.SelectedIndex < 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                          CustomMessageBox.CustomMessageBox.Show(Messages.Message(11372), Messages.Message(11112));
                    return true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11106) + ex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides how much of FromDate..ToDate must be requested, given that days inside
        /// Constants.MentorDateRange are served from the cache. With that range set to days 10..20,
        /// a request for 15..25 sends only 21..25, and a request for 5..25 sends 5..9 and 21..25. A
        /// request for 12..18 sends nothing.
        /// </summary>
        private void RequestIfRequired()
        {
            try
            {
                // Only the dates are compared, so a new customer or plan with the same range is
                // filtered from the cache without a request.
                if (GhostState.PrevFromDate == FromDate && GhostState.PrevToDate == ToDate)
                {
                    ApplySummaryOnData();
                }
                else
                {
                    int mentorEndDate = Constants.MentorDateRange.EndDate;
                    int mentorStartDate = Constants.MentorDateRange.StartDate;

                    if (mentorStartDate > 0 && mentorEndDate > 0)
                    {
                        if (FromDate > mentorEndDate)
                        {
                            // Clearing the pending list first means any earlier unanswered
                            // requests no longer hold back the summary for this one.
                            lock (lstSelecetedOrder) { lstSelecetedOrder.Clear(); }
                            DateTime dt = Utility.ConvertDate(mentorEndDate);
                            // AddDays works on the DateTime rather than the integer, so month and
                            // year rollover are handled: the last day of a month plus one becomes
                            // the first of the next month, not day 32.
                            dt = dt.AddDays(1);
                            // The shifted day is turned back into the integer form that
                            // SendTradeRequest takes, using Constants.FormatDate.
                            int from = Convert.ToInt32(dt.ToString(Constants.FormatDate));
                            SendTradeRequest(from, ToDate);
                        }
                        else if (ToDate < mentorStartDate)
                        {
                            lock (lstSelecetedOrder) { lstSelecetedOrder.Clear(); }
                            DateTime dt = Utility.ConvertDate(mentorStartDate);
                            dt = dt.AddDays(-1);
                            int to = Convert.ToInt32(dt.ToString(Constants.FormatDate));
                            SendTradeRequest(FromDate, to);
                        }
                        else if (FromDate >= mentorStartDate && ToDate <= mentorEndDate)
                        {
                            ApplySummaryOnData();
                        }
                        else if (FromDate < mentorStartDate && ToDate <= mentorEndDate)
                        {
                            lock (lstSelecetedOrder) { lstSelecetedOrder.Clear(); }
                            DateTime dt = Utility.ConvertDate(mentorStartDate);
                            dt = dt.AddDays(-1);
                            int to = Convert.ToInt32(dt.ToString(Constants.FormatDate));
                            SendTradeRequest(FromDate, to);
                        }
                        else if (FromDate >= mentorStartDate && ToDate > mentorEndDate)
                        {
                            lock (lstSelecetedOrder) { lstSelecetedOrder.Clear(); }
                            DateTime dt = Utility.ConvertDate(mentorEndDate);
                            dt = dt.AddDays(1);
                            int from = Convert.ToInt32(dt.ToString(Constants.FormatDate));
                            SendTradeRequest(from, ToDate);
                        }
                        else if (FromDate < mentorStartDate && ToDate > mentorEndDate)
                        {
                            lock (lstSelecetedOrder) { lstSelecetedOrder.Clear(); }
                            DateTime dt = Utility.ConvertDate(mentorStartDate);
                            dt = dt.AddDays(-1);
                            int to = Convert.ToInt32(dt.ToString(Constants.FormatDate));
                            DateTime dt1 = Utility.ConvertDate(mentorEndDate);
                            dt1 = dt1.AddDays(1);
                            int from = Convert.ToInt32(dt1.ToString(Constants.FormatDate));
                            SendTradeRequest(FromDate, to);
                            SendTradeRequest(from, ToDate);
                        }
                    }
                    else
                    {
                        // When either bound of Constants.MentorDateRange is zero or negative, the
                        // whole range is requested.
                        lock (lstSelecetedOrder) { lstSelecetedOrder.Clear(); }
                        SendTradeRequest(FromDate, ToDate);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(Messages.Message(11335), ex);
            }
        }

        /// <summary>
        /// Adds each reply to the cache, replacing cached entries within the reply's date span.
        /// When a range is split into two requests, both replies are kept. The summary is
        /// drawn only once every pending request has been answered.
        /// </summary>
        public void ProcessData(List<IgniteSummaryData> lstNewData)
        {
            bool allReplied = false;
            lock (lstSelecetedOrder)
            {
                if (lstNewData != null && lstNewData.Count > 0)
                {
                    // The span comes from the StartDate values in the reply, not from the range
                    // requested. For a reply with StartDate values 21..25, cached rows dated
                    // 21..25 are dropped and the rest are kept, so a re-requested day is not
                    // counted twice.
                    int newFrom = lstNewData.Min(x => x.StartDate);
                    int newTo = lstNewData.Max(x => x.StartDate);
                    lstAllData.RemoveAll(x => x.StartDate >= newFrom && x.StartDate <= newTo);
                    lstAllData.AddRange(lstNewData);
                }
                // Each call removes one pending entry, whatever the reply holds, so a null or
                // empty reply still counts as an answer.
                if (lstSelecetedOrder.Count > 0)
                {
                    lstSelecetedOrder.RemoveAt(0);
                }
                // This also holds when nothing was pending, so a reply that arrives after the list
                // was cleared still redraws the summary.
                if (lstSelecetedOrder.Count == 0)
                {
                    allReplied = true;
                }
            }
            if (allReplied)
            {
                // This call is made after the lock is released. ApplySummaryOnData takes the lock
                // itself while it reads the cache.
                ApplySummaryOnData();
            }
        }

        private void ApplySummaryOnData()
        {
            try
            {
                // LINQ defers this query, so the filtering and grouping run when ToList evaluates
                // it under the lock below. Both date bounds are inclusive, and rows are grouped
                // into one group per customer.
                var tradesByCustomer = lstAllData.Where(item => (item.StartDate >= FromDate) && (item.StartDate <= ToDate) &&
                                                     (item.CustomerID == TradeCustId || TradeCustId == Constants.AllMenu)).GroupBy(x => x.CustomerID);

                // The cache is read under the same lock that ProcessData writes it with.
                List<SummaryDisplayData> grandTotalData;
                // Each customer becomes one row. StartDate and EndDate are the earliest and latest
                // StartDate, ExpiryDate is the latest expiry (all formatted with
                // Constants.SummaryDate), and the counts and amounts are summed. Two cached rows
                // with NoTrade 3 and 4 give NoTrade 7.
                lock (lstSelecetedOrder)
                    grandTotalData = tradesByCustomer.Select(drSingle => new SummaryDisplayData
                {
                    CustomerID = drSingle.Key,
                    StartDate = Utility.ConvertDate(drSingle.Min(t => t.StartDate)).ToString(Constants.SummaryDate),
                    EndDate = Utility.ConvertDate(drSingle.Max(t => t.StartDate)).ToString(Constants.SummaryDate),
                    NoTrade = drSingle.Sum(x => x.NoTrade),
                    TradeInProfit = drSingle.Sum(x => x.TradeInProfit),
                    TradeInLoss = drSingle.Sum(x => x.TradeInLoss),
                    Net = drSingle.Sum(x => x.Net),
                    ProfitAmount = drSingle.Sum(x => x.ProfitAmount),
                    LossAmount = drSingle.Sum(x => x.LossAmount),
                    ExpiryDate = Utility.ConvertDate(drSingle.Max(x => x.ExpiryDate)).ToString(Constants.SummaryDate),
                    ProfitPerLot = drSingle.Sum(x => x.ProfitPerLot),
                }).ToList();

                if (grandTotalData != null && grandTotalData.Count > 0)
                {
                    if (grandTotalData.Count > 0)
                    {
                        // This can be reached from ProcessData on the thread that delivers
                        // replies. Grid updates must run on the dispatcher thread, and Invoke
                        // blocks the caller until they finish.
                        if (Dispatcher.Thread != Thread.CurrentThread)
                            Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                                {
                                    try
                                    {
                                        // The customer list is refreshed first so that it shows
                                        // the customers now in the cache. It then tries to keep
                                        // the current selection.
                                        LoadCustomerId();
                                        this.grdClientSummary.ItemsSource = null;
                                        grdClientSummary.ItemsSource = grandTotalData;
                                        // On this path CalculateData already runs on the
                                        // dispatcher thread, so it sets grdSummary directly.
                                        CalculateData(grandTotalData);
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseLogEvent(this, "Error : " + ex.Message + " StackTrace : " + ex.StackTrace);
                                    }
                                }));
                        else
                        {
                            LoadCustomerId();
                            this.grdClientSummary.ItemsSource = null;
                            grdClientSummary.ItemsSource = grandTotalData;
                            CalculateData(grandTotalData);
                        }
                    }
                }
                else
                {
                    if (Dispatcher.Thread != Thread.CurrentThread)
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                // With no matching rows, both grids are cleared before the
                                // no-records message is shown.
                                this.grdClientSummary.ItemsSource = null;
                                grdSummary.ItemsSource = null;
                                CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                                    CustomMessageBox.CustomMessageBox.Show(Constants.NoRecordsFound, Messages.Message(11364));
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseLogEvent(this, "Error : " + ex.Message + " StackTrace : " + ex.StackTrace);
                            }
                        }));
                    else
                    {
                        this.grdClientSummary.ItemsSource = null;
                        grdSummary.ItemsSource = null;
                        CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                            CustomMessageBox.CustomMessageBox.Show(Constants.NoRecordsFound, Messages.Message(11364));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11427) + ex);
            }
        }

        /// <summary>
        /// Turns the per-customer rows into ten caption and value pairs for grdSummary.
        /// </summary>
        private void CalculateData(List<SummaryDisplayData> grandTotalData)
        {
            try
            {
                if (grandTotalData == null && grandTotalData.Count <= 0)
                    return;

                Perf = new ObservableCollection<PerfSummary>();
                decimal TotalTrades = 0;
                decimal TotalWinTrades = 0;
                decimal TotalLossTrades = 0;
                decimal WinPer = 0;
                decimal LossPer = 0;
                decimal WinLossRatio = 0;
                decimal BookProfitLoss = 0;
                // The totals are taken over the displayed rows.
                TotalTrades = grandTotalData.Sum(x => x.NoTrade);
                TotalLossTrades = grandTotalData.Select(x => x.TradeInLoss).Sum();
                TotalWinTrades = grandTotalData.Sum(x => x.TradeInProfit);

                // Both percentages are out of NoTrade. With 10 trades, 6 in profit and 3 in loss:
                // Hit is 60, Miss is 30, and Book Profit/Loss is 10 - 9 = 1.
                WinPer = (TotalWinTrades / TotalTrades) * 100;
                LossPer = (TotalLossTrades / TotalTrades) * 100;
                BookProfitLoss = TotalTrades - (TotalWinTrades + TotalLossTrades);
                var TotalLossProfit = grandTotalData.Sum(x => x.Net);
                // These are averages per customer row, not per trade. TotalLossFactor is the mean
                // ProfitAmount, and TotalReward is the absolute mean LossAmount.
                var TotalLossFactor = grandTotalData.Average(x => x.ProfitAmount);
                var TotalReward = Math.Abs(grandTotalData.Average(x => x.LossAmount));

                // The ratio stays 0 unless both averages are positive. Math.Round with no digits
                // rounds halves to even, so 150 / 60 = 2.5 gives 2.
                if (TotalLossFactor > 0 && TotalReward > 0)
                {
                    WinLossRatio = Math.Round(TotalLossFactor / TotalReward);
                }

                // Each caption shows the value next to it. "P/L Ratio" shows the sum of Net, "Win
                // Trades Loss" shows the average ProfitAmount, and "Loss Trades Profit" shows the
                // absolute average LossAmount.
                Perf.Add(new PerfSummary { Caption = "Total Trades :", All = TotalTrades.ToString() });
                Perf.Add(new PerfSummary { Caption = "Win Trades :", All = TotalWinTrades.ToString() });
                Perf.Add(new PerfSummary { Caption = "Loss Trades :", All = TotalLossTrades.ToString() });
                // The percentages and averages are rounded to two decimal places for display.
                Perf.Add(new PerfSummary { Caption = "Hit %", All = Math.Round(WinPer, 2).ToString() });
                Perf.Add(new PerfSummary { Caption = "Miss %", All = Math.Round(LossPer, 2).ToString() });
                Perf.Add(new PerfSummary { Caption = "P/L Ratio :", All = Math.Round(TotalLossProfit, 2).ToString() });
                Perf.Add(new PerfSummary { Caption = "Win Trades Loss :", All = Math.Round(TotalLossFactor, 2).ToString() });
                Perf.Add(new PerfSummary { Caption = "Loss Trades  Profit :", All = Math.Round(TotalReward, 2).ToString() });
                Perf.Add(new PerfSummary { Caption = "Win/Loss Ratio :", All = Math.Round(WinLossRatio, 2).ToString() });
                Perf.Add(new PerfSummary { Caption = "Book Profit/Loss :", All = BookProfitLoss.ToString() });

                // Same dispatcher check as in ApplySummaryOnData, since grdSummary must be set on
                // the dispatcher thread.
                if (Dispatcher.Thread != Thread.CurrentThread)
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            grdSummary.ItemsSource = Perf;
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseLogEvent(this, "Error : " + ex.Message + " StackTrace : " + ex.StackTrace);
                        }
                    }));
                else
                {
                    grdSummary.ItemsSource = Perf;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11456) + ex);
            }
        }

        /// <summary>
        /// Builds the integer from the year followed by the month and day, each padded to two
        /// digits. Month 3, day 7 appends 0307 to the year, so a four-digit year gives eight digits
        /// that sort in calendar order.
        /// </summary>
        private static int CalenderConvert(DateTime date)
        {
            return Convert.ToInt32(date.Year.ToString() + date.Month.ToString("00") + date.Day.ToString("00"));
        }

        private void btnShow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // When validation fails, the message has already been shown, and the stored range
                // and selections stay unchanged.
                if (IsValidationFail() == true)
                {
                    return;
                }
                // The picker dates are stored as integers, which RequestIfRequired compares with
                // the covered range and with GhostState.
                this.FromDate = CalenderConvert(dtpFromDate.DateTime);
                this.ToDate = CalenderConvert(dtpToDate.DateTime);
                // cmbCustId always has at least the Constants.AllMenu entry after LoadCustomerId.
                // cmbPlanName has passed the selection check in IsValidationFail.
                TradeCustId = cmbCustId.SelectedItem.ToString();
                TradeName = cmbPlanName.SelectedItem.ToString();
                RequestIfRequired();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11420) + ex);
            }
        }
        private void gvSummary_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                // The focused row is one of the SummaryDisplayData rows built by
                // ApplySummaryOnData. Any other row type is ignored.
                SummaryDisplayData ent = gvSummary.FocusedRow as SummaryDisplayData;
                if (ent != null)
                {
                    // The row's dates are strings formatted with Constants.SummaryDate. They are
                    // parsed back with the same pattern and the invariant culture, then turned
                    // into integers.
                    int custdate = CalenderConvert(
                        DateTime.ParseExact(ent.StartDate, Constants.SummaryDate, System.Globalization.CultureInfo.InvariantCulture));
                    int enddate = CalenderConvert(
                        DateTime.ParseExact(ent.EndDate, Constants.SummaryDate, System.Globalization.CultureInfo.InvariantCulture));

                    // TradeName is the plan selected now, which can differ from the plan used when
                    // the row was built.
                    ShowTradePerformace(ent.CustomerID, TradeName, Constants.Equity, custdate, enddate);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11449) + ex);
            }
        }

        private void cmbCustId_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // When the list is cleared, SelectedItem is null and TradeCustId keeps its value.
                // LoadCustomerId can then restore that selection after rebuilding the list.
                if (cmbCustId.SelectedItem != null)
                {
                    // The customer takes effect as soon as it is picked, before Show is pressed.
                    TradeCustId = cmbCustId.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11392) + ex);
            }
        }
        private void cmbPlanName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // A null selection is ignored so that the last plan name is kept.
                if (cmbPlanName.SelectedItem != null)
                {
                    TradeName = cmbPlanName.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Messages.Message(11333) + ex);
            }
        }
        #endregion SelectionEvent
        #region MenuEvent

        private void mnuExportToCsv_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Export runs only when the client summary grid shows at least one row. The menu text
            // from the message table becomes the start of the file name.
            if (grdClientSummary.VisibleRowCount > 0)
            {
                ExportSummary(Messages.Message(42024));
            }
        }
        private void ExportSummary(string mnuText)
        {
            try
            {
                // The export folder is created if it is missing, so the dialog can open in it.
                var dirInfo = new DirectoryInfo(FoldersPath.Reference.ExportPath);

                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                System.Windows.Forms.SaveFileDialog dlgSaveList = new System.Windows.Forms.SaveFileDialog();
                dlgSaveList.Title = Messages.Message(21307);
                dlgSaveList.InitialDirectory = FoldersPath.Reference.ExportPath;
                // The default name is the export path, the menu text, a separator message, the
                // login, another separator and Constants.ExchangeTime formatted with
                // Constants.FormatDate.
                dlgSaveList.FileName = FoldersPath.Reference.ExportPath + mnuText
                    + Messages.Message(33) + Constants.LoginId + Messages.Message(33) + Constants.ExchangeTime.ToString(Constants.FormatDate);
                dlgSaveList.Filter = Messages.Message(42071);

                if (dlgSaveList.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DevExpress.Xpf.Printing.PrintableControlLink pcl =
                        new DevExpress.Xpf.Printing.PrintableControlLink((DevExpress.Xpf.Grid.TableView)grdClientSummary.View);
                    // The format is chosen by searching the chosen file name for each marker in
                    // turn: CSV first, then XLSX, otherwise XLS. IndexOf must be greater than 0,
                    // so a marker at the very start of the name does not count.
                    if (dlgSaveList.FileName.IndexOf(Messages.Message(312)) > 0)
                    {
                        pcl.ExportToCsv(dlgSaveList.FileName);
                    }
                    else if (dlgSaveList.FileName.IndexOf(Messages.Message(42459)) > 0)
                    {
                        gvSummary.ExportToXlsx(dlgSaveList.FileName, new DevExpress.XtraPrinting.XlsxExportOptionsEx
                        {
                            SheetName = Messages.Message(83)
                        });
                    }
                    else
                    {
                        // For the XLS path, the grid layout is saved to memory before the export.
                        // After best-fitting the columns and exporting, the layout is restored and
                        // the column menu is turned back on, so the best-fit widths do not stay on
                        // screen.
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        try
                        {
                            this.grdClientSummary.SaveLayoutToStream(stream);
                            // The stream is rewound right after saving, so RestoreLayoutFromStream
                            // reads it from the start later.
                            stream.Seek(0, System.IO.SeekOrigin.Begin);
                            gvSummary.IsColumnMenuEnabled = false;
                            this.gvSummary.BestFitColumns();
                            gvSummary.ExportToXls(dlgSaveList.FileName, new DevExpress.XtraPrinting.XlsExportOptions
                            {
                                ShowGridLines = true
                            });
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res =
                                CustomMessageBox.CustomMessageBox.Show(Messages.Message(11360), Messages.Message(156));
                            gvSummary.IsColumnMenuEnabled = true;

                            this.grdClientSummary.RestoreLayoutFromStream(stream);
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                // The layout stream is disposed whether or not the export
                                // succeeded.
                                stream.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the folder, dialog or export steps are logged rather than shown to the
                // user.
                GeneralEvents.Reference.RaiseLogEvent(Messages.Message(152), ex);
            }
        }

        #endregion ButtonsEvent
    }
}
