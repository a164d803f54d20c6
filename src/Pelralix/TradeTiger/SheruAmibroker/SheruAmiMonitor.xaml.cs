/*
 * Shows trading strategies in a grid backed by a DataTable, shows each strategy's signal history
 * in a details grid, and turns button and menu actions into events that outside handlers act on.
 * Rows come from CAmiStgyHolder.Reference.kStgyidvStrategyMaster through InsertRowsInGrid or
 * InsertRowInGrid, and the strategy process later rewrites them through a handler queued on the
 * dispatcher. Each newly added row also runs GetData, which fetches intraday bars and sends them
 * to the charting plug-in, while ChartBuffer_OnDataFill sends bars that arrive from chart buffers;
 * the two share a per-token bar cache and lock the same per-token request object. The Modify and
 * Cancel menus build an order from the strategy's stored open signal and pass it out through
 * OnModifyCancelOrder, and the delete menus remove signals through DSGlobalConstants. Most actions
 * start from GetCurrRow, which maps the focused grid row back to the master dictionary entry, so
 * flags set here land on the object other code reads.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Bars;
using System.IO;
using Pelralix.TradeTiger.Data;
using System.Reflection;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// Interaction logic for SheruAmiMonitor.xaml
    /// </summary>
    public partial class SheruAmiMonitor : UserControl
    {
        #region OnStrategyStart
        /// <summary>
        /// Holds the master object most recently read by GetCurrRow. Every handler that uses it
        /// assigns it first, so it carries nothing from one action to the next.
        /// </summary>
        CAmiStrategyMaster stgyobjtemp;
        /// <summary>
        /// Backing table for the strategy grid. Its columns are added once in the constructor, and
        /// the positional ItemArray writes rely on that exact order. Rows are found by building a
        /// Select filter on StgyMasterId, so each strategy is expected to have one row, and
        /// Deseriallise hands back this same instance when it reads nothing.
        /// </summary>
        DataTable dtAmiStgyMonitor;

        /// <summary>
        /// The start, stop, edit and delete events pass the object returned by GetCurrRow after
        /// this control has already set its flags, so handlers see isActive and IsStoplossHit in
        /// their new state.
        /// </summary>
        public delegate void OnStartStgyHanlder(CAmiStrategyMaster stgydetails);
        public event OnStartStgyHanlder OnStartStgy;


        /// <summary>
        /// Start All and Stop All pass the list built by GetListRow, which holds every strategy in
        /// the master dictionary with isActive already set to the requested value, whether or not
        /// that strategy has a grid row.
        /// </summary>
        public delegate void OnStartAllStgyHanlder(List<CAmiStrategyMaster> stgydetails);
        public event OnStartAllStgyHanlder OnStartAllStgy;


        public delegate void OnStopStgyHanlder(CAmiStrategyMaster stgydetails);
        public event OnStopStgyHanlder OnStopStgy;

        public delegate void OnStopAllStgyHanlder(List<CAmiStrategyMaster> stgydetails);
        public event OnStopAllStgyHanlder OnStopAllStgy;

        public delegate void OnEditStgyHanlder(CAmiStrategyMaster stgydetails);
        public event OnEditStgyHanlder OnEditStgy;

        public delegate void OnDeleteStgyHanlder(CAmiStrategyMaster stgydetails);
        public event OnDeleteStgyHanlder OnDeleteStgy;

        public delegate void OnBackFillAmibroker(CAmiStrategyMaster stgydetails);
        public event OnBackFillAmibroker OnBackFill;

        /// <summary>
        /// Both the Modify and the Cancel menu raise this single event; the OrderType on the order,
        /// NormalMarket for Modify and Cancel for Cancel, is what tells them apart. The invoke flag
        /// defaults to UserInvocked and the menus never pass another value.
        /// </summary>
        public delegate void OnModifyCancelOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.UserInvocked);
        public event OnModifyCancelOrderHandler OnModifyCancelOrder;

        /// <summary>
        /// Public so other code can push an order through the same event. With no subscriber
        /// attached the call returns and the order goes nowhere.
        /// </summary>
        public void RaiseModifyCancelOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.UserInvocked)
        {
            if (OnModifyCancelOrder != null)
            {
                OnModifyCancelOrder(order, orderInvoke);
            }
        }

        public delegate void OnLoadStgyMonitor();

        public delegate void OnOpenReportsHandler(string ExchCode);
        public event OnOpenReportsHandler OnOpenReports;

        /// <summary>
        /// Passes the exchange code through unchanged; with no subscriber attached nothing happens.
        /// </summary>
        public void RaiseOnOpenReportsHandler(string ExchCode)
        {
            if (OnOpenReports != null)
            {
                OnOpenReports(ExchCode);
            }
        }
        #endregion

        /// <summary>
        /// Swaps the theme by clearing all merged dictionaries and adding the one given, so
        /// repeated calls replace rather than stack themes. If Add throws after Clear has run, the
        /// control is left with no merged dictionaries and the error is logged.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Each private Raise method checks for subscribers first; with none attached the action
        /// ends silently, though any flag the caller set on the master object before raising stays
        /// set.
        /// </summary>
        private void RaiseOnStartStgy(CAmiStrategyMaster stgydetails)
        {
            if (OnStartStgy != null)
            {
                OnStartStgy(stgydetails);
            }
        }

        private void RaiseOnStopStgy(CAmiStrategyMaster stgydetails)
        {
            if (OnStopStgy != null)
            {
                OnStopStgy(stgydetails);
            }
        }

        private void RaiseOnStartAllStgy(List<CAmiStrategyMaster> stgydetails)
        {
            if (OnStartAllStgy != null)
            {
                OnStartAllStgy(stgydetails);
            }
        }

        private void RaiseOnStopAllStgy(List<CAmiStrategyMaster> stgydetails)
        {
            if (OnStopAllStgy != null)
            {
                OnStopAllStgy(stgydetails);
            }
        }

        private void RaiseOnEditStgy(CAmiStrategyMaster stgydetails)
        {
            if (OnEditStgy != null)
            {
                OnEditStgy(stgydetails);
            }
        }

        private void RaiseOnDeleteStgy(CAmiStrategyMaster stgydetails)
        {
            if (OnDeleteStgy != null)
            {
                OnDeleteStgy(stgydetails);
            }
        }

        /// <summary>
        /// Builds the table schema, binds the grid and only then subscribes to the strategy
        /// process, dispatcher and chart buffer events, so the table structure exists before any
        /// update can arrive.
        /// </summary>
        public SheruAmiMonitor()
        {
            InitializeComponent();

            dtAmiStgyMonitor = new DataTable();
            // Adding an empty string turns each constant into a string column name; the same
            // constants serve later as row indexers and Select filter fields, so changing one
            // changes all of those at once. The order of these Add calls fixes the order every
            // ItemArray must follow.
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.StgyMasterId, typeof(long));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.StgyName, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.isActive, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.ScripName, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.isNewOrderAllowed, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.isSqOffAllowed, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.isStoplossAllowed, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.NewOrderValue, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.SqOffValue, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.StoplossValue, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.StrategyType, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.ExistingQty, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.AvgPrice, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.PL, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.customerid, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.customer, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Exchange, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Token, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Depth, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.OrderQuantity, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.BlockedQty, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.BlockedSqOffQty, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.OrderTol, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.LotSize, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.ExecutionType, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.NewOrderby, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Sqoffby, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Stoplossby, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Nooftries, typeof(int));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.M2M, typeof(double));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.Remarks, typeof(string));
            // Neither grid-building method sets every column: InsertRowsInGrid leaves
            // IsRMSRejection and IsIntraday unset, and a new row from InsertRowInGrid leaves
            // IsIntraday and PendingQty unset, so those cells read DBNull until the process
            // handler rewrites the full row.
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.IsRMSRejection, typeof(bool));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.IsStoplossHit, typeof(bool));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.AmiSymName, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.TradeType, typeof(string));
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.IsIntraday, typeof(string));
            // PendingQty is a string column, so whatever PendingQty value is written is stored as
            // text.
            dtAmiStgyMonitor.Columns.Add("" + AmiMasterConstants.PendingQty, typeof(string));

            // The grid is bound only after all columns exist. InsertRowsInGrid later detaches and
            // reattaches this same table rather than a new one.
            gridControl.ItemsSource = dtAmiStgyMonitor;
   
            // Updates from the strategy process reach rows through this handler; it only rewrites
            // rows that already exist and never adds one.
            GlobalConstants.objAmiStgyProcess.objOnstgyHandler += GlobalConstants_objAmiStgyProcess_objOnstgyHandler;

            // A control's Dispatcher is the one for its UI thread, so this handler sees every
            // unhandled exception on that thread, not only those raised by this control, and marks
            // each one handled.
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;

            // OnDataFill is reached through the type name, so it is a static event and fills for
            // every buffer arrive here; the handler then filters by token.
            ChartBuffer.OnDataFill += ChartBuffer_OnDataFill;
        }

        /// <summary>
        /// Handles a finished chart buffer fill by sending the buffer's bars to the charting
        /// plug-in under the same cache rule as GetData. Tokens without an entry in
        /// dicTokenVsAmiTickReq are ignored without locking anything.
        /// </summary>
        private void ChartBuffer_OnDataFill(ChartBuffer buffer, bool response)
        {
            try
            {
                // Token is the key into both per-token dictionaries, the request entries and the
                // cached bar lists.
                int Token = buffer.TokenNo;
                // Starts false and is set only when the cache is created or grows, so any path
                // that skips the cache logic sends nothing.
                bool toAmiFetch = false;
                if (GlobalConstants.dicTokenVsAmiTickReq.ContainsKey(Token))
                {
                    var value = GlobalConstants.dicTokenVsAmiTickReq[Token];
                    // The per-token request object is the lock, so this handler and GetData never
                    // interleave their flag changes and cache updates for the same token, while
                    // different tokens run independently.
                    lock (value)
                    {
                        // IsAmiBrokerStarted is compared as the string "true", so any other text,
                        // including "True", skips the whole update.
                        if (GlobalConstants.IsAmiBrokerStarted == "true")
                        {
                            // IsTickJobRunning is cleared and UpdateTickQueue set for the whole
                            // send, and both are put back at the end; live tick work for the token
                            // is expected to pause while they are in this state.
                            GlobalConstants.dicTokenVsAmiTickReq[Token].IsTickJobRunning = false;
                            GlobalConstants.dicTokenVsAmiTickReq[Token].UpdateTickQueue = true;
                            try
                            {

                            // Bars are sorted by Time before sending, so the charting tool always
                            // receives them oldest first whatever order the buffer stored them in.
                            List<Pelralix.TradeTiger.Global.GraphDataItem> tempList = buffer.GetStoredData().OrderBy(u=> u.Time).ToList();
                            
                            // Bars are sent only when this token has no cached list yet or the new
                            // list is longer than the cached one; an equal or shorter list leaves
                            // the cache and the charting tool untouched. For example, a cached
                            // count of 300 and a new count of 300 sends nothing, while 301
                            // replaces the cache and sends all 301 bars.
                            if (!GlobalConstants.dicTokenVsDatalist.ContainsKey(Token))
                            {
                                toAmiFetch = true;
                                GlobalConstants.dicTokenVsDatalist.Add(Token, tempList);
                            }
                            else if (GlobalConstants.dicTokenVsDatalist[Token].Count < tempList.Count)
                            {
                                GlobalConstants.dicTokenVsDatalist[Token] = tempList;
                                toAmiFetch = true;
                            }
                            else
                            {
                                toAmiFetch = false;
                            }

                            if (toAmiFetch)
                            {
                                // An empty bar list still replaces or creates the cache entry
                                // above but sends nothing.
                                if (tempList.Count > 0)
                                {
                                    // Each line has eight fields joined by TokenSeparator:
                                    // request, date, time, open, high, low, close, volume.
                                    // Item.Time is seconds since 1970-01-01, so 86400 becomes
                                    // 1970-01-02 00:00:00 before formatting as a US date and as
                                    // the application time.
                                    List<string> result = Functions.CreateResultList();

                                    foreach (GraphDataItem item in tempList)
                                    {
                                        // The request object is joined into the text by string
                                        // concatenation, so the first field is whatever its
                                        // ToString returns. The price and volume fields use
                                        // default ToString formatting, which follows the current
                                        // culture.
                                        result.Add(GlobalConstants.dicTokenVsAmiTickReq[Token] + Constants.TokenSeparator +
                                            Functions.FromTimeSpan(new DateTime(1970, 1, 1).AddSeconds(item.Time), Constants.CultureName,Constants.USDateFormat) + Constants.TokenSeparator +
                                            Functions.FromTimeSpan(new DateTime(1970, 1, 1).AddSeconds(item.Time), Constants.CultureName, Constants.ApplicationTimeFormat) + Constants.TokenSeparator +
                                            item.Open + Constants.TokenSeparator +
                                            item.High + Constants.TokenSeparator +
                                            item.Low + Constants.TokenSeparator +
                                            item.Close + Constants.TokenSeparator +
                                            item.Quantity);
                                    }

                                    // All lines go to the plug-in in one call, and the reply is
                                    // compared with the exact string "true"; any other reply,
                                    // including "True" or null, takes the failure logging branch.
                                    string strResponse = GlobalConstants.objPlugIn.PlugIn_SendData(result);
                                    if (strResponse == "true")
                                    {
                                        // Both log entries report the request object and the
                                        // number of bars sent, so success and failure can be
                                        // matched to a token by the same fields.
                                        GlobalConstants.SheruAmiLogger.Info("Backfill response send to Ami for token: " + GlobalConstants.dicTokenVsAmiTickReq[Token] + " and response " + tempList.Count);
                                    }
                                    else
                                    {
                                        GlobalConstants.SheruAmiLogger.Info("Back fill response send to Ami Failed = token: " + GlobalConstants.dicTokenVsAmiTickReq[Token] + " and response " + tempList.Count);
                                    }
                                }
                            }

                            }
                            finally
                            {
                            // These flags are reset in a finally block, so an exception raised
                            // above still restores them before going to the catch.
                            GlobalConstants.dicTokenVsAmiTickReq[Token].UpdateTickQueue = false;
                            GlobalConstants.dicTokenVsAmiTickReq[Token].IsTickJobRunning=true;
                            }

                        }

                    }
                }
            }
            catch (Exception generalException)
            {

                // Exceptions from GetStoredData, the formatting or the plug-in land here only
                // after the finally block has restored the tick flags and the lock has been
                // released.
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Loads intraday one-second bars for the strategy's token over the number of days typed in
        /// txtNoOfdays, caches them per token and pushes them to the charting tool when they add to
        /// what was sent before. Returns the plug-in's reply, or an empty string when nothing was
        /// sent or an exception was logged.
        /// </summary>
        string GetData(CAmiStrategyMaster stragyData)
        {
            // Filled only when bars are sent; it is built fresh on each call from
            // Functions.CreateResultList.
            List<string> result = null;
            // The return value. It stays empty for an unknown token, when IsAmiBrokerStarted is
            // not "true", when the cache did not grow, when the fetch returned no bars and when an
            // exception came before the send. After a send it holds the plug-in's reply whatever
            // that reply says.
            string strResponse = string.Empty;
            bool toAmiFetch = false;
            try
            {
                // The strategy's Token picks both the request entry used as the lock and the
                // cached bar list.
                int Token = stragyData.Token;
                if (GlobalConstants.dicTokenVsAmiTickReq.ContainsKey(Token))
                {
                    var value = GlobalConstants.dicTokenVsAmiTickReq[Token];
                    lock (value)
                    {
                        // Same exact "true" text check as the fill handler; any other value
                        // returns an empty string without fetching.
                        if (GlobalConstants.IsAmiBrokerStarted == "true")
                        {
                            // The tick flags are set the same way as in ChartBuffer_OnDataFill and
                            // restored in the finally block below.
                            GlobalConstants.dicTokenVsAmiTickReq[Token].IsTickJobRunning = false;
                            GlobalConstants.dicTokenVsAmiTickReq[Token].UpdateTickQueue = true;
                            try
                            {
                            // The strategy must already be in dic1LegStgys; a missing id throws
                            // here, and the exception is logged with no bars sent.
                            GlobalConstants.dic1LegStgys[stragyData.StgyMasterId].IsBackFillProcessing = true;

                            Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey();

                            // The key uses ExchangeShortName for the exchange, and the same code
                            // is passed to both ExDateCalculation calls.
                            graphKey.ExchangeCode = stragyData.ExchangeShortName;
                            // The token goes into the key as its decimal text.
                            graphKey.Token = stragyData.Token.ToString();
                            graphKey.DataType = Constants.GraphDataType.Intraday;//Except EoD
                            graphKey.Period = "";
                            // txtNoOfdays must hold an integer; empty or non-numeric text throws
                            // and the backfill is skipped after logging. Zero days is passed on as
                            // is.
                            graphKey.Exdates = Functions.ExDateCalculation(graphKey.ExchangeCode, Convert.ToInt32(txtNoOfdays.Text), false);
                            // totaldays is worked out with zero days for the same exchange, so it
                            // does not change with the number typed in txtNoOfdays.
                            graphKey.totaldays = Functions.ExDateCalculation(graphKey.ExchangeCode, 0, false);
                            // PeriodSeconds of 1 asks for one-second bars; Period is left empty.
                            graphKey.PeriodSeconds = 1;

                            // The chart data call runs on the calling thread, which for the Back
                            // Fill button and grid loading is the UI thread, so the grid waits
                            // until it returns.
                            List<GraphDataItem> tempList = DataModel.getInstance().GetChartData(this, graphKey, false, null).OrderBy(u => u.Time).ToList();

                            // Same cache rule as ChartBuffer_OnDataFill: send only when the token
                            // is new or the fetched list is longer than the cached one, so the two
                            // paths share dicTokenVsDatalist and never resend an equal count.
                            if (!GlobalConstants.dicTokenVsDatalist.ContainsKey(Token))
                            {
                                toAmiFetch = true;
                                GlobalConstants.dicTokenVsDatalist.Add(Token, tempList);
                            }
                            else if (GlobalConstants.dicTokenVsDatalist[Token].Count < tempList.Count)
                            {
                                GlobalConstants.dicTokenVsDatalist[Token] = tempList;                        
                                toAmiFetch = true;
                            }
                            else
                            {
                                toAmiFetch = false;
                            }

                            // Sending is skipped entirely when the cache already holds as many
                            // bars or more, and the method then returns an empty string.
                            if (toAmiFetch)
                            {
                                if (tempList.Count > 0)
                                {

                                    // Each entry has the same eight fields, in the same order and
                                    // format, as those built in ChartBuffer_OnDataFill, so the
                                    // plug-in receives identical text from either path.
                                    result = Functions.CreateResultList();

                                    foreach (GraphDataItem item in tempList)
                                    {
                                        result.Add(GlobalConstants.dicTokenVsAmiTickReq[Token] + Constants.TokenSeparator +
                                            Functions.FromTimeSpan(new DateTime(1970, 1, 1).AddSeconds(item.Time), Constants.CultureName,Constants.USDateFormat) + Constants.TokenSeparator +
                                            Functions.FromTimeSpan(new DateTime(1970, 1, 1).AddSeconds(item.Time), Constants.CultureName, Constants.ApplicationTimeFormat) + Constants.TokenSeparator +
                                            item.Open + Constants.TokenSeparator +
                                            item.High + Constants.TokenSeparator +
                                            item.Low + Constants.TokenSeparator +
                                            item.Close + Constants.TokenSeparator +
                                            item.Quantity);
                                    }

                                    // The raw reply is kept as the return value before it is
                                    // checked, so a reply other than "true" is still returned to
                                    // the caller.
                                    strResponse = GlobalConstants.objPlugIn.PlugIn_SendData(result);
                                    if (strResponse == "true")
                                    {
                                        // Unlike the fill handler, a reply other than "true"
                                        // writes no log entry here.
                                        GlobalConstants.SheruAmiLogger.Info("Backfill response send to Ami for token: " + GlobalConstants.dicTokenVsAmiTickReq[Token]);
                                    }
                                }
                                else
                                {
                                    // Only a token seen for the first time can reach this branch,
                                    // because replacing a cached list needs a longer one; its
                                    // cache entry now holds an empty list, so the next fetch with
                                    // any bars will be sent.
                                    GlobalConstants.SheruAmiLogger.Info("Empty Back fill response " + GlobalConstants.dicTokenVsAmiTickReq[Token]);
                                }
                            }
                            // else we skip Ami update as already updated.
                            }
                            finally
                            {
                            // These statements run even if the fetch throws. If dic1LegStgys has
                            // no entry for the strategy, the lookup that clears
                            // IsBackFillProcessing throws again here, and that exception, not the
                            // first one, reaches the catch below.
                            GlobalConstants.dicTokenVsAmiTickReq[Token].UpdateTickQueue = false;
                            GlobalConstants.dicTokenVsAmiTickReq[Token].IsTickJobRunning = true;
                            // IsBackFillProcessing brackets the fetch and send for this strategy;
                            // like the tick flags it is cleared in this finally block.
                            GlobalConstants.dic1LegStgys[stragyData.StgyMasterId].IsBackFillProcessing = false;
                            }
                        }
                    }
                }
            }
            catch (Exception generalException)
            {

                // The method then returns whatever strResponse held, which is empty unless the
                // plug-in had already replied.
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
            return strResponse;
        }

        /// <summary>
        /// Returns the strategy master object for the focused grid row. When no row is focused, the
        /// id cell is empty, or the id is not in kStgyidvStrategyMaster, it returns null.
        /// </summary>
        public CAmiStrategyMaster GetCurrRow()
        {
            // Stays null unless every check below passes.
            CAmiStrategyMaster stgyobj = null;

            try
            {
                // A negative handle means no data row is focused, for example when the grid is
                // empty.
                if (grdView.FocusedRowHandle >= 0)
                {
                    if (gridControl.GetCellValue(grdView.FocusedRowHandle, AmiMasterConstants.StgyMasterId) != null)
                    {
                        // An empty master dictionary returns null before any conversion is tried.
                        if (CAmiStgyHolder.Reference.kStgyidvStrategyMaster.Count > 0)
                        {
                            // The check reads the id by field name while the fetch below reads it
                            // through clmnStrategyid; Convert.ToInt64 turns the cell value into
                            // the long key the dictionary uses, and text that is not a number
                            // throws and is logged, returning null.
                            if (CAmiStgyHolder.Reference.kStgyidvStrategyMaster.ContainsKey(Convert.ToInt64(gridControl.GetCellValue(grdView.FocusedRowHandle, AmiMasterConstants.StgyMasterId))))
                            {
                                // The object returned is the one held in kStgyidvStrategyMaster,
                                // so callers that set isActive or IsStoplossHit on it change the
                                // shared master entry directly.
                                stgyobj = CAmiStgyHolder.Reference.kStgyidvStrategyMaster[Convert.ToInt64(gridControl.GetCellValue(grdView.FocusedRowHandle, clmnStrategyid))];
                            }
                        }
                    }
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
            return stgyobj;
        }

        /// <summary>
        /// Sets isActive on every strategy in kStgyidvStrategyMaster to startstop before returning
        /// them, so the shared master entries are already flagged before any Start All or Stop All
        /// handler runs. The dictionary is locked only while the list is built.
        /// </summary>
        public List<CAmiStrategyMaster> GetListRow(bool startstop)
        {
            // Created before the lock, so an exception part way through still returns a list
            // holding the strategies reached so far.
            List<CAmiStrategyMaster> aList = new List<CAmiStrategyMaster>();

            try
            {
                lock (CAmiStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    foreach (var rowlist in CAmiStgyHolder.Reference.kStgyidvStrategyMaster)
                    {
                        CAmiStrategyMaster _amiStgyMst = rowlist.Value;
                        // Every entry is flagged whether or not it has a grid row, and entries
                        // flagged before an exception stay flagged.
                        _amiStgyMst.isActive = startstop;
                        aList.Add(_amiStgyMst);
                    }
                }
            }

            catch (Exception generalException)
            {

                // Logging here still returns the partial list, so Start All or Stop All then
                // raises its event for only those strategies.
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }


            return aList;
        }

        /// <summary>
        /// Any change to a signal history list re-runs the focused-row handler so the details grid
        /// rebinds to the current strategy's history.
        /// </summary>
        private void SheruAmiMonitor_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Null arguments are enough because the focused-row handler reads neither and gets its
            // row from GetCurrRow; the details grid is rebound to the focused strategy's list even
            // when the changed list belongs to another strategy.
            grdView_FocusedRowChanged(null, null);
        }

        // Call This Method very time there is an error in Monitor like a incompatible object send to Monitor
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // The exception is logged under this handler's own method name rather than the method
            // that threw.
            Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, e.Exception);
            // Handled keeps the application running; the operation that threw is not retried, so
            // its work does not complete.
            e.Handled = true;
        }
        /// <summary>
        /// Raised by the strategy process, possibly off the UI thread, so the DataTable update is
        /// queued on the dispatcher. Only strategies that already have a row are updated; an
        /// unknown id is ignored.
        /// </summary>
        void GlobalConstants_objAmiStgyProcess_objOnstgyHandler(CAmiStrategyMaster _amistgymstr)
        {
            try
            {
                // BeginInvoke returns at once, so the strategy process does not wait for the grid.
                // The master object is read when the queued work runs, so the row shows its values
                // at that moment rather than at the time the event was raised.
                Dispatcher?.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    try
                    {
                        // Select takes a filter expression built from the numeric id, for example
                        // "StgyMasterId=12345", and returns at most the first match used below.
                        DataRow[] rows = dtAmiStgyMonitor.Select(AmiMasterConstants.StgyMasterId + "=" + _amistgymstr.StgyMasterId);
                        // Only the first matching row is rewritten; when no row has this id the
                        // update is dropped.
                        if (rows.Count() > 0)
                        {
                            // ItemArray is positional, so this list must keep exactly the column
                            // order added in the constructor; booleans become "Running"/"Stopped"
                            // or "Allowed"/"Forbidden" text to match the string columns.
                            rows[0].ItemArray = new object[] { _amistgymstr.StgyMasterId, _amistgymstr.StgyName, _amistgymstr.isActive == true ? "Running" : "Stopped",
                    _amistgymstr.ScripName,_amistgymstr.isNewOrderAllowed == true?"Allowed":"Forbidden" , _amistgymstr.isSqOffAllowed == true ? "Allowed" : "Forbidden", _amistgymstr.isStoplossAllowed == true ? "Allowed" : "Forbidden", Convert.ToDouble(_amistgymstr.NewOrdervalue) ,
                    _amistgymstr.SqOffValue,_amistgymstr.StoplossValue,_amistgymstr.StrategyType,_amistgymstr.ExistingQty,Convert.ToDouble(_amistgymstr.AvgPrice),Convert.ToDouble(_amistgymstr.PL),
                    _amistgymstr.customerid,_amistgymstr.customer,_amistgymstr.Exchange ,_amistgymstr.Token,_amistgymstr.Depth,_amistgymstr.OrderQuantity,_amistgymstr.BlockedQty,
                            _amistgymstr.BlockedSqOffQty,Convert.ToDouble(_amistgymstr.OrderTol),_amistgymstr.LotSize,_amistgymstr.ExecutionType,_amistgymstr.NewOrderby,_amistgymstr.Sqoffby,
                          _amistgymstr.Stoplossby,_amistgymstr.Nooftries,Convert.ToDouble(_amistgymstr.M2M),_amistgymstr.Remarks, _amistgymstr.IsRMSRejection,
                          _amistgymstr.IsStoplossHit, _amistgymstr.AmiSymName, _amistgymstr.TradeType.ToString(), _amistgymstr.IsIntraday==true?"Allowed":"Forbidden", _amistgymstr.PendingQty};
                        }
                    }
                    catch (Exception generalException)
                    {
                        // Failures inside the queued work, such as a value that does not fit its
                        // column type, are logged here on the UI thread; the outer catch only sees
                        // failures to queue the work.
                        Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);
                    }

                }));

            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Rebuilds the grid from kStgyidvStrategyMaster. ItemsSource is detached while rows are
        /// cleared and added so the grid does not refresh for each row, and reattached at the end;
        /// an exception part way leaves the grid detached until the next call.
        /// </summary>
        public void InsertRowsInGrid()
        {
            try
            {
                gridControl.ItemsSource = null;
                // Clearing first means rows for strategies no longer in the master dictionary
                // disappear on rebuild.
                dtAmiStgyMonitor.Rows.Clear();

                foreach (var rowlist1 in CAmiStgyHolder.Reference.kStgyidvStrategyMaster)
                {
                    // stop is always the empty string, so GetAsRs gets the same second argument
                    // here as in InsertRowInGrid.
                    string stop = string.Empty;

                    CAmiStrategyMaster _amiStgyMst = rowlist1.Value;

                    // NewRow starts every column as DBNull, so any column not assigned below keeps
                    // that value.
                    DataRow dr = dtAmiStgyMonitor.NewRow();
                    dr[AmiMasterConstants.StgyMasterId] = _amiStgyMst.StgyMasterId;
                    dr[AmiMasterConstants.StgyName] = _amiStgyMst.StgyName;
                    // The display text for booleans, "Running"/"Stopped" and
                    // "Allowed"/"Forbidden", is repeated in InsertRowInGrid and the process
                    // handler, so a change in wording has to be made in all three places.
                    dr[AmiMasterConstants.isActive] = _amiStgyMst.isActive == true ? "Running" : "Stopped";
                    dr[AmiMasterConstants.ScripName] = _amiStgyMst.ScripName;
                    dr[AmiMasterConstants.isNewOrderAllowed] = _amiStgyMst.isNewOrderAllowed == true ? "Allowed" : "Forbidden";
                    dr[AmiMasterConstants.isSqOffAllowed] = _amiStgyMst.isSqOffAllowed == true ? "Allowed" : "Forbidden";
                    dr[AmiMasterConstants.isStoplossAllowed] = _amiStgyMst.isStoplossAllowed == true ? "Allowed" : "Forbidden";
                    // GetAsRs takes the value by ref, so it can change the field on the shared
                    // master object as well as produce the cell value.
                    dr[AmiMasterConstants.NewOrderValue] = Functions.GetAsRs(ref _amiStgyMst.NewOrdervalue, stop);
                    dr[AmiMasterConstants.SqOffValue] = Functions.GetAsRs(ref _amiStgyMst.SqOffValue, stop);
                    dr[AmiMasterConstants.StoplossValue] = Functions.GetAsRs(ref _amiStgyMst.StoplossValue, stop);
                    dr[AmiMasterConstants.StrategyType] = _amiStgyMst.StrategyType;
                    dr[AmiMasterConstants.ExistingQty] = _amiStgyMst.ExistingQty;
                    dr[AmiMasterConstants.AvgPrice] = Convert.ToDouble(_amiStgyMst.AvgPrice);
                    dr[AmiMasterConstants.PL] = Convert.ToDouble(_amiStgyMst.PL);
                    dr[AmiMasterConstants.customerid] = _amiStgyMst.customerid;
                    dr[AmiMasterConstants.customer] = _amiStgyMst.customer;
                    dr[AmiMasterConstants.Exchange] = _amiStgyMst.Exchange;
                    dr[AmiMasterConstants.Token] = _amiStgyMst.Token;
                    dr[AmiMasterConstants.Depth] = _amiStgyMst.Depth;
                    dr[AmiMasterConstants.OrderQuantity] = _amiStgyMst.OrderQuantity;
                    dr[AmiMasterConstants.BlockedQty] = _amiStgyMst.BlockedQty;
                    dr[AmiMasterConstants.BlockedSqOffQty] = _amiStgyMst.BlockedSqOffQty;
                    dr[AmiMasterConstants.OrderTol] = Convert.ToDouble(_amiStgyMst.OrderTol);
                    dr[AmiMasterConstants.LotSize] = _amiStgyMst.LotSize;
                    dr[AmiMasterConstants.ExecutionType] = _amiStgyMst.ExecutionType;
                    dr[AmiMasterConstants.NewOrderby] = _amiStgyMst.NewOrderby;
                    dr[AmiMasterConstants.Sqoffby] = _amiStgyMst.Sqoffby;
                    dr[AmiMasterConstants.Stoplossby] = _amiStgyMst.Stoplossby;
                    dr[AmiMasterConstants.Nooftries] = _amiStgyMst.Nooftries;
                    dr[AmiMasterConstants.M2M] = Convert.ToDouble(_amiStgyMst.M2M);
                    dr[AmiMasterConstants.Remarks] = _amiStgyMst.Remarks;
                    dr[AmiMasterConstants.IsStoplossHit] = _amiStgyMst.IsStoplossHit;
                    dr[AmiMasterConstants.AmiSymName] = _amiStgyMst.AmiSymName;
                    // TradeType is stored as its ToString text because the column is a string
                    // column.
                    dr[AmiMasterConstants.TradeType] = _amiStgyMst.TradeType.ToString();
                    dr[AmiMasterConstants.PendingQty] = _amiStgyMst.PendingQty;
                    dtAmiStgyMonitor.Rows.Add(dr);

                    // Every strategy is appended to ACAmiStgyMaster on each rebuild.
                    DSGlobalConstants.ACAmiStgyMaster.Add(rowlist1.Value);

                    string siduid = _amiStgyMst.StgyMasterId.ToString();
                    // Ids whose text starts with today's two-digit day of the month set
                    // AmiStgyProcess.StgyID; on the 17th, for example, an id beginning 17 matches
                    // and one beginning 71 does not. With several matches the last one visited
                    // wins.
                    if (siduid.StartsWith(DateTime.Now.ToString("dd")))
                    {
                        AmiStgyProcess.StgyID = _amiStgyMst.StgyMasterId;
                    }

                    // A backfill runs for each strategy in turn as its row is added, so the grid
                    // load waits for every chart fetch to finish.
                    string strResponse = GetData(rowlist1.Value);
                }

                gridControl.ItemsSource = dtAmiStgyMonitor;

            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Adds or refreshes a strategy row. The master dictionary is updated first so GetCurrRow
        /// finds the strategy as soon as the row exists. An existing row is overwritten in place;
        /// only a new row gets a signal history list, a ListChanged hook and an initial backfill.
        /// </summary>
        public void InsertRowInGrid(CAmiStrategyMaster stgyobj)
        {//Raise when # new strategy is created.
            try
            {
                // UpdateStrategyList receives the master dictionary, the id and the object, and
                // runs before the row is written, so a later failure in this method still leaves
                // the master entry updated.
                DSGlobalConstants.UpdateStrategyList(CAmiStgyHolder.Reference.kStgyidvStrategyMaster,stgyobj.StgyMasterId,stgyobj);
                DataRow[] rows = dtAmiStgyMonitor.Select(AmiMasterConstants.StgyMasterId + "=" + stgyobj.StgyMasterId);
                if (rows.Count() > 0)
                {
                    // This positional array stops at TradeType, so the trailing IsIntraday and
                    // PendingQty columns are left to the DataTable's handling of a short
                    // ItemArray.
                    rows[0].ItemArray = new object[]{stgyobj.StgyMasterId, stgyobj.StgyName, stgyobj.isActive == true ? "Running" : "Stopped",
                stgyobj.ScripName, stgyobj.isNewOrderAllowed == true ? "Allowed" : "Forbidden" , stgyobj.isSqOffAllowed == true ? "Allowed" : "Forbidden", stgyobj.isStoplossAllowed == true ? "Allowed" : "Forbidden", Convert.ToDouble(stgyobj.NewOrdervalue) ,
              stgyobj.SqOffValue,stgyobj.StoplossValue,stgyobj.StrategyType,stgyobj.ExistingQty,Convert.ToDouble(stgyobj.AvgPrice),Convert.ToDouble(stgyobj.PL),
               stgyobj.customerid,stgyobj.customer,stgyobj.Exchange ,stgyobj.Token,stgyobj.Depth,stgyobj.OrderQuantity,stgyobj.BlockedQty,stgyobj.BlockedSqOffQty,Convert.ToDouble(stgyobj.OrderTol),stgyobj.LotSize,stgyobj.ExecutionType,stgyobj.NewOrderby,stgyobj.Sqoffby,
                 stgyobj.Stoplossby,stgyobj.Nooftries,Convert.ToDouble(stgyobj.M2M),stgyobj.Remarks, stgyobj.IsRMSRejection,
                  stgyobj.IsStoplossHit, stgyobj.AmiSymName, stgyobj.TradeType.ToString() };
                }
                else
                {
                    // New rows set IsRMSRejection here, unlike InsertRowsInGrid, but leave
                    // IsIntraday and PendingQty as DBNull until the process handler writes the
                    // full row.
                    DataRow dr = dtAmiStgyMonitor.NewRow();
                    dr[AmiMasterConstants.StgyMasterId] = stgyobj.StgyMasterId;
                    dr[AmiMasterConstants.StgyName] = stgyobj.StgyName;
                    dr[AmiMasterConstants.isActive] = stgyobj.isActive == true ? "Running" : "Stopped";
                    dr[AmiMasterConstants.ScripName] = stgyobj.ScripName;
                    dr[AmiMasterConstants.isNewOrderAllowed] = stgyobj.isNewOrderAllowed == true ? "Allowed" : "Forbidden";
                    dr[AmiMasterConstants.isSqOffAllowed] = stgyobj.isSqOffAllowed == true ? "Allowed" : "Forbidden";
                    dr[AmiMasterConstants.isStoplossAllowed] = stgyobj.isStoplossAllowed == true ? "Allowed" : "Forbidden";
                    // GetAsRs takes each value by ref, so it can change the field on the object
                    // passed in, which UpdateStrategyList has just stored in the master
                    // dictionary.
                    dr[AmiMasterConstants.NewOrderValue] = Functions.GetAsRs(ref stgyobj.NewOrdervalue,"");
                    dr[AmiMasterConstants.SqOffValue] = Functions.GetAsRs(ref stgyobj.SqOffValue,"");
                    dr[AmiMasterConstants.StoplossValue] = Functions.GetAsRs(ref stgyobj.StoplossValue,"");
                    dr[AmiMasterConstants.StrategyType] = stgyobj.StrategyType;
                    dr[AmiMasterConstants.ExistingQty] = stgyobj.ExistingQty;
                    dr[AmiMasterConstants.AvgPrice] = Convert.ToDouble(stgyobj.AvgPrice);
                    dr[AmiMasterConstants.PL] = Convert.ToDouble(stgyobj.PL);
                    dr[AmiMasterConstants.customerid] = stgyobj.customerid;
                    dr[AmiMasterConstants.customer] = stgyobj.customer;
                    dr[AmiMasterConstants.Exchange] = stgyobj.Exchange;
                    dr[AmiMasterConstants.Token] = stgyobj.Token;
                    dr[AmiMasterConstants.Depth] = stgyobj.Depth;
                    dr[AmiMasterConstants.OrderQuantity] = stgyobj.OrderQuantity;
                    dr[AmiMasterConstants.BlockedQty] = stgyobj.BlockedQty;
                    dr[AmiMasterConstants.BlockedSqOffQty] = stgyobj.BlockedSqOffQty;
                    dr[AmiMasterConstants.OrderTol] = Convert.ToDouble(stgyobj.OrderTol);
                    dr[AmiMasterConstants.LotSize] = stgyobj.LotSize;
                    dr[AmiMasterConstants.ExecutionType] = stgyobj.ExecutionType;
                    dr[AmiMasterConstants.NewOrderby] = stgyobj.NewOrderby;
                    dr[AmiMasterConstants.Sqoffby] = stgyobj.Sqoffby;
                    dr[AmiMasterConstants.Stoplossby] = stgyobj.Stoplossby;
                    dr[AmiMasterConstants.Nooftries] = stgyobj.Nooftries;
                    dr[AmiMasterConstants.M2M] = Convert.ToDouble(stgyobj.M2M);
                    dr[AmiMasterConstants.Remarks] = stgyobj.Remarks;
                    dr[AmiMasterConstants.IsRMSRejection] = stgyobj.IsRMSRejection;
                    dr[AmiMasterConstants.IsStoplossHit] = stgyobj.IsStoplossHit;
                    dr[AmiMasterConstants.AmiSymName] = stgyobj.AmiSymName;
                    dr[AmiMasterConstants.TradeType] = stgyobj.TradeType.ToString();
                    // The row is added before the history list and the other steps below, so it
                    // stays in the table if one of those steps throws.
                    dtAmiStgyMonitor.Rows.Add(dr);

                    // after Strategy Edit Ami required old signal History against strategy
                    CAmiStgyHolder.dicStgyIDvSignalHistory.Add(stgyobj.StgyMasterId, new BindingList<SignalHistory>());

                    DSGlobalConstants.ACAmiStgyMaster.Add(stgyobj);
                    // Subscribing only for new rows keeps one hook per history list; any change to
                    // the list then rebinds the details grid through SheruAmiMonitor_ListChanged.
                    CAmiStgyHolder.dicStgyIDvSignalHistory[stgyobj.StgyMasterId].ListChanged +=SheruAmiMonitor_ListChanged ;

                    // The backfill runs synchronously on the calling thread, so this method
                    // returns only after the chart fetch and any send have finished.
                    string strResponse = GetData(stgyobj);
                }
            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Removes the strategy's row from the grid table only; the master dictionary and other
        /// stores are left to the delete handlers.
        /// </summary>
        void UpdateMonitorToDelete(CAmiStrategyMaster stgyobj)
        {

            try
            {
                bool val = CAmiStgyHolder.Reference.kStgyidvStrategyMaster.ContainsKey(stgyobj.StgyMasterId);
                // Only the first matching row is removed; a strategy with no row leaves the table
                // unchanged.
                DataRow[] rows = dtAmiStgyMonitor.Select(AmiMasterConstants.StgyMasterId + "=" + stgyobj.StgyMasterId);
                if (rows.Count() > 0)
                {
                    dtAmiStgyMonitor.Rows.Remove(rows[0]);
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }

        }

        /// <summary>
        /// Reads a DataTable saved in binary form from the AFL folder under the current directory.
        /// When the file is missing, empty or unreadable, the monitor's own table is returned
        /// instead of a new one.
        /// </summary>
        public DataTable Deseriallise(string FileName)
        {
            // Starting with the live monitor table means the fallback is that very instance, so
            // changes the caller makes to it show in the grid.
            DataTable dt = dtAmiStgyMonitor;

            try
            {
                // The path depends on Environment.CurrentDirectory at call time, not on the
                // executable's folder.
                String path = System.IO.Path.Combine(System.Environment.CurrentDirectory, "AFL", FileName);

                FileStream DeserializationFileStream = null;
                try
                {
                    if (File.Exists(path))
                    {
                        // FileMode.Open with no access argument opens for reading and writing, so
                        // a file marked read-only or held open for writing elsewhere throws here,
                        // which is logged and returns the fallback.
                        DeserializationFileStream = new FileStream(path, FileMode.Open);

                        // A zero-length file skips deserializing and returns the fallback table.
                        if (DeserializationFileStream.Length != 0)
                        {
                            BinaryFormatter Formatter = new BinaryFormatter();
                            // The binder is set before Deserialize so every type named in the
                            // stream, not only the root, goes through BindToType.
                            Formatter.Binder = new DataTableSerializationBinder();
                            // A stream whose root object is not a DataTable fails this cast, is
                            // logged, and the fallback table is returned.
                            dt = (DataTable)Formatter.Deserialize(DeserializationFileStream);
                        }
                    }
                }
                finally
                {
                    // The stream is closed here whether reading succeeded or threw, before the
                    // outer catch logs anything.
                    if (DeserializationFileStream != null)
                        DeserializationFileStream.Close();
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }

            return dt;
        }

        /// <summary>
        /// Limits which types the BinaryFormatter may create while reading the file: types from the
        /// DataTable assembly, plus non-delegate types in the System, System.Collections and
        /// System.Globalization namespaces of the core library. Every other type, any delegate type
        /// and DelegateSerializationHolder cause a SerializationException.
        /// </summary>
        private sealed class DataTableSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes GetType return null for an unknown type, which falls through
                // to the exception below rather than throwing a type-load error.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                // The delegate test comes first, so a delegate type is refused even when it comes
                // from one of the accepted assemblies.
                if (type != null && !typeof(Delegate).IsAssignableFrom(type))
                {
                    if (type.Assembly == typeof(DataTable).Assembly)
                        return type;

                    // For example, System.Globalization.CultureInfo from the core library passes,
                    // while System.Collections.Generic.List`1 is refused because its namespace is
                    // not one of the three listed.
                    if (type.Assembly == typeof(object).Assembly
                        && (type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Globalization")
                        && type.Name != "DelegateSerializationHolder")
                        return type;
                }
                // Unknown names, refused delegates and every type outside both rules end here, and
                // the exception stops Deserialize, so Deseriallise logs it and returns the
                // fallback table.
                throw new SerializationException("Type is not allowed: " + typeName);
            }
        }

        #region Control events
        // This event is raised when the window is reloaded.
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting a new view model on every Loaded event creates a fresh instance each time
            // the control is shown again.
            this.DataContext = new SheruAmiMonitorViewModel();//To Run Constructor
            UATSheruAmbibrokerBridge objUATSheruAmbibrokerBridge = new UATSheruAmbibrokerBridge();
            objUATSheruAmbibrokerBridge.Status = "Started";
            StrategyUAT.BridgeSheruAmibroker = objUATSheruAmbibrokerBridge;
        }

        private void btnstartall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a Yes answer goes on; No or closing the box leaves every strategy as it
                // was.
                if ((CustomMessageBox.CustomMessageBox.Show("Do you want to start all monitored strategies?", "Start All", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None)) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    // GetListRow flags every strategy active before the event is raised, so the
                    // flags change even if no handler is attached.
                    RaiseOnStartAllStgy(GetListRow(true));
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// GetCurrRow returns null when no row is focused, so pressing Start then raises no
        /// event.
        /// </summary>
        private void btnstartstgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When no row is focused GetCurrRow returns null, the next statement throws, and
                // the catch logs it.
                stgyobjtemp = GetCurrRow();

                // isActive is set on the shared master object before the event, so handlers
                // already see the strategy as running.
                stgyobjtemp.isActive = true;
                // Starting also clears IsStoplossHit on the shared master object before handlers
                // see it.
                stgyobjtemp.IsStoplossHit = false;
                RaiseOnStartStgy(stgyobjtemp);
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        private void btnstopstgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As with Start, a null row throws here and is logged; otherwise isActive is
                // cleared on the shared object before the stop event is raised.
                stgyobjtemp = GetCurrRow();
                stgyobjtemp.isActive = false;
                RaiseOnStopStgy(stgyobjtemp);
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        private void btnstopall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((CustomMessageBox.CustomMessageBox.Show("Do you want to stop all monitored strategies?", "Stop All", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None)) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    // GetListRow(false) clears isActive on every strategy before the event,
                    // mirroring Start All.
                    RaiseOnStopAllStgy(GetListRow(false));
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        private void btneditstgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null row makes the isActive check below throw, and the exception is logged
                // with no dialog shown.
                stgyobjtemp = GetCurrRow();

                // A stopped strategy goes straight to editing; a running one is stopped first, and
                // only after the user confirms.
                if (!stgyobjtemp.isActive)
                {
                    RaiseOnEditStgy(stgyobjtemp);
                }
                else if (stgyobjtemp.isActive)
                {
                    if ((CustomMessageBox.CustomMessageBox.Show("This will stop the selected strategy before edit!\nBefore Edit --> Please Confirm !", "Strategy Is Running", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None)) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        // The row is read again after the dialog, so the object stopped and edited
                        // is the one for the row focused when the user answered.
                        stgyobjtemp = GetCurrRow();
                        // The stop event is raised before the edit event, so edit handlers see
                        // isActive already false and the stop handlers have already run.
                        stgyobjtemp.isActive = false;
                        RaiseOnStopStgy(stgyobjtemp);
                        RaiseOnEditStgy(stgyobjtemp);
                    }
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }

        }

        private void btndeletestgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button and the Delete key share DeleteSheruAmiStrategy, which logs its own
                // exceptions, so this catch only sees anything that escapes it.
                DeleteSheruAmiStrategy();
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Deletion is allowed only for a stopped strategy and after confirmation. The strategy is
        /// removed from the per-token one-leg list first, then the delete event is raised, then the
        /// grid row is removed, so handlers still see the row during the event.
        /// </summary>
        private void DeleteSheruAmiStrategy()
        {
            try
            {
                // With no row focused, the isActive check throws and is logged, so nothing is
                // removed.
                stgyobjtemp = GetCurrRow();
                if (!stgyobjtemp.isActive)
                {
                    if (CustomMessageBox.CustomMessageBox.Show("Do you want to delete strategy " + stgyobjtemp.StgyName + " ?", "Delete Strategy", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        bool resule = GlobalConstants.dic1LegStgys.ContainsKey(stgyobjtemp.StgyMasterId);
                        // The per-token list in dicTokenVsStgys1Leg loses the id before any delete
                        // handler runs; a token with no list there is skipped.
                        if (GlobalConstants.dicTokenVsStgys1Leg.ContainsKey(stgyobjtemp.Token))
                        {
                            GlobalConstants.dicTokenVsStgys1Leg[stgyobjtemp.Token].Remove(stgyobjtemp.StgyMasterId);
                        }
                        RaiseOnDeleteStgy(stgyobjtemp);
                        UpdateMonitorToDelete(stgyobjtemp);
                    }
                }
                else if (stgyobjtemp.isActive)
                {
                    // A running strategy only gets a warning; nothing is removed and it has to be
                    // stopped first.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("You cannot modify a run Strategy!\nStop the strategy first", "Strategy Is Running", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }
        /// <summary>
        /// The Delete key on the strategy grid follows the same confirmed, stopped-only path as the
        /// Delete button.
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // e.Handled is not set, so the grid still processes the Delete key after this
                // handler runs.
                if (e.Key == Key.Delete)
                {
                    DeleteSheruAmiStrategy();
                }
            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        private void btnBackFill_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no row focused this returns null, and the check below turns that into an
                // empty reply instead of an exception.
                stgyobjtemp = GetCurrRow();

                // The success message shows only when a strategy is selected and the plug-in
                // replied to the backfill.
                string strResponse = stgyobjtemp != null ? GetData(stgyobjtemp) : string.Empty;
                if (!string.IsNullOrEmpty(strResponse))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Back Fill completed for " + stgyobjtemp.ScripName, "Success", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else
                {
                    // This message covers no selection and every case where GetData returned an
                    // empty string: a token without a request entry, IsAmiBrokerStarted not
                    // "true", a cache already as long as the fetch, no bars, or an exception
                    // before the send.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please selet atleast one strategy or Same Strategy talking Backfill twice with in 5 second!", "Information", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        /// <summary>
        /// Opens the AFL information window for the focused strategy, filling in its id and the AFL
        /// folder path before showing it.
        /// </summary>
        private void btnAflinfrm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no row focused, the window is still constructed but reading StgyMasterId
                // throws before ShowDialog, so nothing is shown and the exception is logged.
                stgyobjtemp = GetCurrRow();

                AFLInformation aflContainer = new AFLInformation();

                aflContainer.wnStgyMasterID.Text = stgyobjtemp.StgyMasterId.ToString();
                // The path is built from the current directory, the same folder Deseriallise reads
                // from.
                aflContainer.waflPath.Text = System.IO.Path.Combine(System.Environment.CurrentDirectory, "AFL");

                // ShowDialog blocks this handler until the window closes.
                aflContainer.ShowDialog();
            }
            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }


        #endregion

        #region strategy monitor grid Context menu .....Modify edit delete option on mouse left click on grid

        /// <summary>
        /// Shows the signal history list for the focused strategy in the details grid; the grid
        /// binds the list itself, so later changes to it appear without rebinding.
        /// </summary>
        private void grdView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Runs both for real focus changes and, with null arguments, after any change to a
                // hooked history list.
                stgyobjtemp = GetCurrRow();
                if (stgyobjtemp != null && CAmiStgyHolder.dicStgyIDvSignalHistory.ContainsKey(stgyobjtemp.StgyMasterId))
                {
                    detailsGridControl.ItemsSource = CAmiStgyHolder.dicStgyIDvSignalHistory[stgyobjtemp.StgyMasterId];
                }
                else
                {
                    // Clearing the source keeps the details grid from showing the previous
                    // strategy's signals when the new row has no object or no history list.
                    detailsGridControl.ItemsSource = null;
                }
            }

            catch (Exception generalException)
            {

                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }
        }

        #endregion

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Each unload replaces the bridge object with a new one marked Stopped, mirroring the
            // Started object set on load.
            UATSheruAmbibrokerBridge objUATSheruAmbibrokerBridge = new UATSheruAmbibrokerBridge();
            objUATSheruAmbibrokerBridge.Status = "Stopped";
            StrategyUAT.BridgeSheruAmibroker = objUATSheruAmbibrokerBridge;
        }



    #region context menu Scrip,Cancel,Delete control events

    /// <summary>
    /// Builds a market order from the strategy's single open signal (position id 1) and raises it
    /// through OnModifyCancelOrder. The row status must be "New", with a strategy id and a position
    /// id above zero, and exactly one open signal must be stored for the strategy; each failed
    /// check shows its own warning.
    /// </summary>
    private void mnuModifyScrip_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                int FocusRow = 0;
                if (gridControl != null)
                {
                    FocusRow = grdView.FocusedRowHandle;
                    // Every value is read from the strategy grid's focused row through its own
                    // column; Convert.ToString turns a null cell into an empty string, which the
                    // checks below treat as missing.
                    string strategyid = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnStrategyid));
                    string uniqueOrderReference = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnOrderRef));
                    string uniqueTag = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnTag));
                    string stragylevelOrderids = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnOrderId));                    
                    string newOrder = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnNewOrder));
                    string status = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnStatus));
                    string stgypositionid = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnStgyPositionId));

                    //If any New AFL signal is placed.
                    if (status == "New")
                    {
                        //If Strategy id is not empty.
                        if ((!String.IsNullOrEmpty(strategyid)))
                        {
                            if (String.IsNullOrEmpty(stgypositionid) == false)
                            {
                                //Got valid AFl signal.
                                // any new signal from Amibroker is not allowed if one New strategy is already opened.
                                if (Convert.ToInt32(stgypositionid) > 0)
                                {
                                    // newOrder only has to be non-empty; empty text shows the "No
                                    // New/Squareoff Order Available!" warning.
                                    if (!string.IsNullOrEmpty(newOrder))
                                    {
                                        // Convert.ToInt64 throws on a non-numeric id; a strategy
                                        // with no order-details entry yields null and the "Invalid
                                        // Signal!" warning.
                                        var _OrderData = GlobalConstants.dicStgyID1LOrderDetails.ContainsKey(Convert.ToInt64(strategyid)) ?
                                            GlobalConstants.dicStgyID1LOrderDetails[Convert.ToInt64(strategyid)].dicOrder1LStgywise : null;

                                        if (_OrderData != null)
                                        {
                                            var orders = _OrderData.Where(x => x.Value.I == 1).Select(x => x.Value).ToList();
                                            if (orders != null && orders.Count != 0)
                                            {
                                                if (orders.Count == 1)
                                                {

                                                    // The same filter is run again on the same
                                                    // dictionary and its first match taken, which, with
                                                    // the count just checked as one, is the single entry
                                                    // found above.
                                                    var order1LNew = GlobalConstants.dicStgyID1LOrderDetails[Convert.ToInt64(strategyid)].dicOrder1LStgywise
                                                                      .Where(x=>x.Value.I==1).Select(x => x.Value).ToList().FirstOrDefault();
                                                    if (order1LNew != null && order1LNew.I == 1)
                                                    {


                                                        // TR values other than NSE, NFO, CDS and MCX,
                                                        // including NFx and NCX, create the order with the
                                                        // BSE exchange; the scrip lookups below still branch
                                                        // on the raw TR text.
                                                        IOrder objOrder = Functions.GetNewOrder(order1LNew.TR == "NSE" ? Pelralix.TradeTiger.Global.Exchange.NSE : order1LNew.TR == "NFO" ? Pelralix.TradeTiger.Global.Exchange.NFO : order1LNew.TR == "CDS" ? Pelralix.TradeTiger.Global.Exchange.CDS : order1LNew.TR == "MCX" ? Pelralix.TradeTiger.Global.Exchange.MCX : Pelralix.TradeTiger.Global.Exchange.BSE
                                                            , Pelralix.TradeTiger.Global.AdvOrderType.None, null, Pelralix.TradeTiger.Global.ProductType.Intraday);
                                                        // The order reference and tag come from the grid
                                                        // row, while the other order fields come from the
                                                        // stored entry.
                                                        objOrder.UniqueOrderReference = uniqueOrderReference;
                                                        objOrder.UniqueTag = uniqueTag;
                                                        //if order is not actual NSE Order then NSE segment is not supppose to set.(Strategy level Orders.)
                                                        //By Default CreateOrder Method assign NSE Exchange Name to all type of orders.
                                                        objOrder.StgyPositionID = Convert.ToInt32(order1LNew.I);
                                                        // Modify carries the order ids from B, while Cancel
                                                        // uses O.
                                                        objOrder.stragylevelOrderids = order1LNew.B;
                                                        objOrder.ScripCode = order1LNew.S;
                                                        objOrder.ScripName = order1LNew.SC;
                                                        objOrder.Quantity = Convert.ToInt32(order1LNew.QT);
                                                        // The trigger price is always zero and the status is
                                                        // reset to None, whatever the stored entry holds.
                                                        objOrder.TriggerPrice = 0;
                                                        objOrder.LimitPrice = Convert.ToDouble(order1LNew.P);
                                                        objOrder.CurrentStatus = Pelralix.TradeTiger.Global.OrderCurrentStatus.None;
                                                        // The TR text picks the scrip master:
                                                        // htBracketAllScrips for NSE and BSE, the derivative
                                                        // masters for NFO and NFx, the currency master for
                                                        // CDS and NCX, and C for anything else. A scrip code
                                                        // missing from its master passes null to the
                                                        // CommonUtility helpers.
                                                        if (order1LNew.TR == "NSE" || order1LNew.TR == "BSE")
                                                        {
                                                            BracketSettings _clmIndntfrBrcktRateNSE = GlobalConstants.htBracketAllScrips.ContainsKey(order1LNew.S) ? (BracketSettings)GlobalConstants.htBracketAllScrips[order1LNew.S] : null;
                                                            objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateNSE);
                                                            objOrder.SegmentCode = order1LNew.EE;

                                                        }
                                                        else if (order1LNew.TR == "NFO")
                                                        {
                                                            // The NFO branch takes brokerage, both expiry dates
                                                            // and the option type from the same derivative
                                                            // master entry as the scrip name.
                                                            DerScripMaster _clmIndntfrBrcktRateNFO = GlobalConstants.dtAllScripNFO.ContainsKey(order1LNew.S) ? (DerScripMaster)GlobalConstants.dtAllScripNFO[order1LNew.S] : null;
                                                            objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateNFO);
                                                            objOrder.Brokerage = CommonUtility.CalCost(_clmIndntfrBrcktRateNFO);
                                                            objOrder.WeekExpiryDate = CommonUtility.GetWeekExpiryDate(_clmIndntfrBrcktRateNFO);
                                                            objOrder.MonthExpiryDate = CommonUtility.GetMonthExpiryDate(_clmIndntfrBrcktRateNFO);
                                                            objOrder.OptionTypeValue = CommonUtility.GetOptionType(_clmIndntfrBrcktRateNFO);
                                                            objOrder.SegmentCode = order1LNew.EE;
                                                        }
                                                        else if (order1LNew.TR == "NFx")
                                                        {
                                                            // The comparison is case-sensitive, so only the
                                                            // exact text "NFx" uses dtAllScripNFX; "NFX" falls
                                                            // through to the final branch.
                                                            DerScripMaster _clmIndntfrBrcktRateNFx = GlobalConstants.dtAllScripNFX.ContainsKey(order1LNew.S) ? (DerScripMaster)GlobalConstants.dtAllScripNFX[order1LNew.S] : null;
                                                            objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateNFx);
                                                            objOrder.Brokerage = CommonUtility.CalCost(_clmIndntfrBrcktRateNFx);
                                                            objOrder.WeekExpiryDate = CommonUtility.GetWeekExpiryDate(_clmIndntfrBrcktRateNFx);
                                                            objOrder.MonthExpiryDate = CommonUtility.GetMonthExpiryDate(_clmIndntfrBrcktRateNFx);
                                                            objOrder.OptionTypeValue = CommonUtility.GetOptionType(_clmIndntfrBrcktRateNFx);
                                                            objOrder.SegmentCode = order1LNew.EE;
                                                        }
                                                        else if (order1LNew.TR == "CDS" || order1LNew.TR == "NCX")
                                                        {
                                                            // OptionTypeValue is set empty first and then
                                                            // overwritten by GetOptionType, so the helper's
                                                            // result is what the order carries.
                                                            CurrencyScripMaster _clmIndntfrBrcktRateCDS = GlobalConstants.dtAllScripCDS.ContainsKey(order1LNew.S) ? (CurrencyScripMaster)GlobalConstants.dtAllScripCDS[order1LNew.S] : null;
                                                            objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateCDS);
                                                            objOrder.Brokerage = CommonUtility.CalCost(_clmIndntfrBrcktRateCDS);
                                                            objOrder.OptionTypeValue = string.Empty;
                                                            objOrder.WeekExpiryDate = CommonUtility.GetWeekExpiryDate(_clmIndntfrBrcktRateCDS);
                                                            objOrder.MonthExpiryDate = CommonUtility.GetMonthExpiryDate(_clmIndntfrBrcktRateCDS);
                                                            objOrder.OptionTypeValue = CommonUtility.GetOptionType(_clmIndntfrBrcktRateCDS);
                                                            objOrder.SegmentCode = order1LNew.EE;
                                                        }
                                                        else
                                                        {
                                                            // MCX has no branch of its own here, so an MCX entry
                                                            // takes its key name from C and only SegmentCode
                                                            // from EE.
                                                            objOrder.KeyValue = CommonUtility.GetScripName(order1LNew.C);
                                                            objOrder.SegmentCode = order1LNew.EE;
                                                        }

                                                        if (!string.IsNullOrEmpty(order1LNew.M))
                                                        {
                                                            // A remark of the form "key=value" keeps only the
                                                            // part after the single '='; text with no '=' or
                                                            // with more than one is used whole.
                                                            if (order1LNew.M.Split('=').Length == 2)
                                                                objOrder.Remark = order1LNew.M.Split('=')[1];
                                                            else
                                                                objOrder.Remark = order1LNew.M;
                                                        }
                                                        // Any D value other than GFD becomes IOC.
                                                        objOrder.Validity = order1LNew.D == AmiBrokerConstants.OrderFlag.GFD ? OrderValidity.GFD : OrderValidity.IOC;


                                                        // Only an H equal to Order or SquareOff produces an
                                                        // order; any other value shows the "No New/Squareoff
                                                        // Order Available." warning.
                                                        if (order1LNew.H == AmiBrokerConstants.OrderType.Order || order1LNew.H == AmiBrokerConstants.OrderType.SquareOff)
                                                        {

                                                            // The order is typed NormalMarket even though
                                                            // LimitPrice was filled from P above; handlers get
                                                            // both values.
                                                            objOrder.OrderType = OrderType.NormalMarket;
                                                            // Buy and BuySquear signals become a Sell order and
                                                            // every other side becomes a Buy order, so the order
                                                            // placed is on the opposite side of the signal.
                                                            objOrder.BuySell = order1LNew.BuySell != Pelralix.TradeTiger.Global.Constants.OrderTradeType.Buy && order1LNew.BuySell != Pelralix.TradeTiger.Global.Constants.OrderTradeType.BuySquear ? BuySellType.Buy : BuySellType.Sell;
                                                            // ForcedExit, BuySquear and SellSquear mark the
                                                            // order as a square-off; its side still follows the
                                                            // rule above, so ForcedExit and SellSquear become
                                                            // Buy orders and BuySquear a Sell order.
                                                            if (order1LNew.BuySell == Pelralix.TradeTiger.Global.Constants.OrderTradeType.ForcedExit || order1LNew.BuySell == Pelralix.TradeTiger.Global.Constants.OrderTradeType.BuySquear || order1LNew.BuySell == Pelralix.TradeTiger.Global.Constants.OrderTradeType.SellSquear)
                                                            {
                                                                objOrder.IsSquareOffOrder = true;
                                                            }
                                                            // ProductType is set to Intraday again, matching
                                                            // what GetNewOrder was given.
                                                            objOrder.ProductType = ProductType.Intraday;
                                                            GlobalConstants.SheruAmiLogger.Info("Strategy Id " + strategyid + " wrong LogicalOrderID reference" + objOrder.ID);

                                                            // The order is raised with the default UserInvocked
                                                            // flag through the same event the Cancel menu uses.
                                                            ModifyCancelOrder(objOrder);
                                                        }
                                                        else
                                                        {
                                                            //No Normal Order Available.
                                                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No New/Squareoff Order Available.", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                                        }


                                                    }
                                                    else
                                                    {
                                                        //Ami Strategy Not active.
                                                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Cancel signal can be placed for active strategy only.", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                                    }
                                                }
                                                else
                                                {
                                                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Only one Active Signal is allowed. Please Cancel existing order with reference", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                                }

                                            }
                                            else
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Only one Active Signal is allowed. Please Cancel existing order with reference", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                            }
                                        }
                                        else
                                        {
                                            // Shown when the strategy id has no entry in
                                            // dicStgyID1LOrderDetails.
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Invalid Signal!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        }

                                    }
                                    else
                                    {
                                        //No new Order Available.
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No New/Squareoff Order Available!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    }
                                }
                                else
                                {
                                    //AFL signal Not Available.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Only one Active Signal is allowed. Please Cancel existing order with reference", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                }

                            }
                            else
                            {
                                //No Valid AFl signal.
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No Active AFL signal is available!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }

                        }
                        else
                        {
                            //Invalid Strategy Id Available.
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Invalid Strategy ID!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        }
                    }
                    else
                    {
                        //No valid new AFl Available.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No New AFL signal is available!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }

                }
            }
            catch (Exception generalException)
            {
                // Logged under a fixed label instead of the method name, so these entries are
                // found by "Strategy Modify Scrip".
                Utilities.ExceptionLog("Strategy Modify Scrip", this.GetType().Name, generalException);

            }

        }
        /// <summary>
        /// Wraps the public raise method so a null order raises nothing; exceptions thrown by the
        /// handlers are logged here rather than reaching the menu code.
        /// </summary>
        private void ModifyCancelOrder(IOrder order, OrderInvoke orderInvoke = OrderInvoke.UserInvocked)
        {
            try
            {
                if (order != null)
                {
                    RaiseModifyCancelOrderHandler(order, orderInvoke);
                }
            }
            catch (Exception generalException)
            {
                Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, generalException);

            }

        }

        /// <summary>
        /// Same checks and order building as Modify, but sends an order of type Cancel and needs
        /// the open signal to have order ids in O. Here the position id only has to be non-empty.
        /// </summary>
        private void mnuCancelScrip_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                int FocusRow = 0;
                if (gridControl != null)
                {
                    // Cancel reads the same cells as Modify apart from the new-order column, which
                    // it does not check.
                    FocusRow = grdView.FocusedRowHandle;
                    string strategyid = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnStrategyid));
                    string uniqueOrderReference = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnOrderRef));
                    string uniqueTag = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnTag));
                    string stragylevelOrderids = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnOrderId));                    
                    string status = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnStatus));
                    string stgypositionid = Convert.ToString(gridControl.GetCellValue(FocusRow, clmnStgyPositionId));


                    //If any New AFL signal is placed.
                    if (status == "New")
                    {
                        //If Strategy id is not empty.
                        if ((!String.IsNullOrEmpty(strategyid)))
                        {
                            // stgypositionid is never converted here, so any non-empty text
                            // passes, including "0" or text that is not a number.
                            if (String.IsNullOrEmpty(stgypositionid) == false)
                            {
                                var _OrderData = GlobalConstants.dicStgyID1LOrderDetails.ContainsKey(Convert.ToInt64(strategyid)) ?
                                            GlobalConstants.dicStgyID1LOrderDetails[Convert.ToInt64(strategyid)].dicOrder1LStgywise : null;

                                if (_OrderData != null)
                                {
                                    var orders = _OrderData.Where(x => x.Value.I == 1).Select(x => x.Value).ToList();
                                    if (orders != null && orders.Count != 0)
                                    {
                                        if (orders.Count == 1)
                                        {

                                            var order1LModify = GlobalConstants.dicStgyID1LOrderDetails[Convert.ToInt64(strategyid)].dicOrder1LStgywise.Where(x => x.Value.I == 1).Select(x => x.Value).ToList().FirstOrDefault();
                                            // The entry must have a non-null O, since Cancel sends
                                            // those order ids; a null O shows the "active strategy
                                            // only" warning.
                                            if (order1LModify != null && order1LModify.O != null)
                                            {


                                                IOrder objOrder = Functions.GetNewOrder(order1LModify.TR == "NSE" ? Pelralix.TradeTiger.Global.Exchange.NSE : order1LModify.TR == "NFO" ? Pelralix.TradeTiger.Global.Exchange.NFO : order1LModify.TR == "CDS" ? Pelralix.TradeTiger.Global.Exchange.CDS : order1LModify.TR == "MCX" ? Pelralix.TradeTiger.Global.Exchange.MCX : Pelralix.TradeTiger.Global.Exchange.BSE
                                                    , Pelralix.TradeTiger.Global.AdvOrderType.None, null, Pelralix.TradeTiger.Global.ProductType.Intraday);

                                                objOrder.UniqueOrderReference = uniqueOrderReference;
                                                objOrder.UniqueTag = uniqueTag;
                                                //if order is not actual NSE Order then NSE segment is not supppose to set.(Strategy level Orders.)
                                                //By Default CreateOrder Method assign NSE Exchange Name to all type of orders.
                                                objOrder.StgyPositionID = Convert.ToInt32(order1LModify.I);
                                                objOrder.stragylevelOrderids = order1LModify.O;
                                                objOrder.ScripCode = order1LModify.S;
                                                objOrder.ScripName = order1LModify.SC;
                                                // As in Modify, a non-numeric QT or P throws and is
                                                // logged before anything is raised.
                                                objOrder.Quantity = Convert.ToInt32(order1LModify.QT);
                                                objOrder.TriggerPrice = 0;
                                                objOrder.LimitPrice = Convert.ToDouble(order1LModify.P);
                                                objOrder.CurrentStatus = Pelralix.TradeTiger.Global.OrderCurrentStatus.None;
                                                if (order1LModify.TR == "NSE" || order1LModify.TR == "BSE")
                                                {
                                                    BracketSettings _clmIndntfrBrcktRateNSE = GlobalConstants.htBracketAllScrips.ContainsKey(order1LModify.S) ? (BracketSettings)GlobalConstants.htBracketAllScrips[order1LModify.S] : null;
                                                    objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateNSE);
                                                    // Cancel sets Segment where Modify sets SegmentCode,
                                                    // both from EE.
                                                    objOrder.Segment = order1LModify.EE;

                                                }
                                                else if (order1LModify.TR == "NFO")
                                                {
                                                    DerScripMaster _clmIndntfrBrcktRateNFO = GlobalConstants.dtAllScripNFO.ContainsKey(order1LModify.S) ? (DerScripMaster)GlobalConstants.dtAllScripNFO[order1LModify.S] : null;
                                                    objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateNFO);
                                                    objOrder.Brokerage = CommonUtility.CalCost(_clmIndntfrBrcktRateNFO);
                                                    objOrder.WeekExpiryDate = CommonUtility.GetWeekExpiryDate(_clmIndntfrBrcktRateNFO);
                                                    objOrder.MonthExpiryDate = CommonUtility.GetMonthExpiryDate(_clmIndntfrBrcktRateNFO);
                                                    objOrder.OptionTypeValue = CommonUtility.GetOptionType(_clmIndntfrBrcktRateNFO);
                                                    objOrder.Segment = order1LModify.EE;
                                                }
                                                else if (order1LModify.TR == "NFx")
                                                {
                                                    DerScripMaster _clmIndntfrBrcktRateNFx = GlobalConstants.dtAllScripNFX.ContainsKey(order1LModify.S) ? (DerScripMaster)GlobalConstants.dtAllScripNFX[order1LModify.S] : null;
                                                    objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateNFx);
                                                    objOrder.Brokerage = CommonUtility.CalCost(_clmIndntfrBrcktRateNFx);
                                                    objOrder.WeekExpiryDate = CommonUtility.GetWeekExpiryDate(_clmIndntfrBrcktRateNFx);
                                                    objOrder.MonthExpiryDate = CommonUtility.GetMonthExpiryDate(_clmIndntfrBrcktRateNFx);
                                                    objOrder.OptionTypeValue = CommonUtility.GetOptionType(_clmIndntfrBrcktRateNFx);
                                                    objOrder.Segment = order1LModify.EE;

                                                }
                                                else if (order1LModify.TR == "CDS" || order1LModify.TR == "NCX")
                                                {
                                                    // The currency branch sets no MonthExpiryDate here,
                                                    // unlike the same branch in Modify.
                                                    CurrencyScripMaster _clmIndntfrBrcktRateCDS = GlobalConstants.dtAllScripCDS.ContainsKey(order1LModify.S) ? (CurrencyScripMaster)GlobalConstants.dtAllScripCDS[order1LModify.S] : null;
                                                    objOrder.KeyValue = CommonUtility.GetScripName(_clmIndntfrBrcktRateCDS);
                                                    objOrder.Brokerage = CommonUtility.CalCost(_clmIndntfrBrcktRateCDS);
                                                    objOrder.OptionTypeValue = string.Empty;
                                                    objOrder.WeekExpiryDate = CommonUtility.GetWeekExpiryDate(_clmIndntfrBrcktRateCDS);
                                                    objOrder.OptionTypeValue = CommonUtility.GetOptionType(_clmIndntfrBrcktRateCDS);
                                                    objOrder.Segment = order1LModify.EE;

                                                }
                                                else
                                                {
                                                    // MCX and any other unmatched TR take the key name
                                                    // from C, as in Modify.
                                                    objOrder.KeyValue = CommonUtility.GetScripName(order1LModify.C);
                                                    objOrder.Segment = order1LModify.EE;
                                                }

                                                if (!string.IsNullOrEmpty(order1LModify.M))
                                                {
                                                    if (order1LModify.M.Split('=').Length == 2)
                                                        objOrder.Remark = order1LModify.M.Split('=')[1];
                                                    else
                                                        objOrder.Remark = order1LModify.M;
                                                }
                                                // Validity follows the same rule as Modify: only GFD
                                                // stays GFD, everything else becomes IOC.
                                                objOrder.Validity = order1LModify.D == AmiBrokerConstants.OrderFlag.GFD ? OrderValidity.GFD : OrderValidity.IOC;


                                                if (order1LModify.H == AmiBrokerConstants.OrderType.Order || order1LModify.H == AmiBrokerConstants.OrderType.SquareOff)
                                                {

                                                    // Cancel is marked by OrderType alone; side and
                                                    // square-off flag are derived exactly as in Modify,
                                                    // so handlers get the same fields either way.
                                                    objOrder.OrderType = OrderType.Cancel;
                                                    objOrder.BuySell = order1LModify.BuySell != Pelralix.TradeTiger.Global.Constants.OrderTradeType.Buy && order1LModify.BuySell != Pelralix.TradeTiger.Global.Constants.OrderTradeType.BuySquear ? BuySellType.Buy : BuySellType.Sell;
                                                    if (order1LModify.BuySell == Pelralix.TradeTiger.Global.Constants.OrderTradeType.ForcedExit || order1LModify.BuySell == Pelralix.TradeTiger.Global.Constants.OrderTradeType.BuySquear || order1LModify.BuySell == Pelralix.TradeTiger.Global.Constants.OrderTradeType.SellSquear)
                                                    {
                                                        objOrder.IsSquareOffOrder = true;
                                                    }
                                                    objOrder.ProductType = ProductType.Intraday;
                                                    GlobalConstants.SheruAmiLogger.Info("Strategy Id " + strategyid + " wrong LogicalOrderID reference" + objOrder.ID);

                                                    // Raised through the same OnModifyCancelOrder event
                                                    // as Modify, with the default UserInvocked flag.
                                                    ModifyCancelOrder(objOrder);
                                                }
                                                else
                                                {
                                                    //No Normal Order Available.
                                                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No New/Squareoff Order Available.", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                                }


                                            }
                                            else
                                            {
                                                //Ami Strategy Not active.
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Cancel signal can be placed for active strategy only.", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("There are multiple orders placed with same tag also not processed in Tiger!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        }
                                    }
                                    else
                                    {
                                        // Shown when no entry matches, with the same text as for
                                        // several.
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("There are multiple orders placed with same tag also not processed in Tiger!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    }
                                }
                                else
                                {
                                    // Shown when the strategy id has no entry in
                                    // dicStgyID1LOrderDetails.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Invalid Signal!", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                }
                            }
                            else
                            {
                                //AFL signal Not Available.
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("AFL signal Not Available", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                        }
                        else
                        {
                            //Invalid Strategy Id Available.
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Strategy ID Not Available", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        }
                    }
                    else
                    {
                        //No valid new AFl Available.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No Active AFL signal is available", "Warning", (CustomMessageBox.CustomMessageBox.MessageBoxButton)CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, (CustomMessageBox.CustomMessageBox.MessageBoxIcon)CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, (CustomMessageBox.CustomMessageBox.SetButtonFocus)CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }
                }
            }
            catch (Exception generalException)
            {
                // Logged under the fixed label "Strategy Cancel Scrip" rather than the method
                // name.
                Utilities.ExceptionLog("Strategy Cancel Scrip", this.GetType().Name, generalException);
            }
        }

        private void mnuDeleteScrip_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // An empty selection text asks DeleteSheruStrategy to remove each selected signal
                // by its own id.
                DeleteSheruStrategy(detailsGridControl, "");
            }
            catch (Exception generalException)
            {
                Utilities.ExceptionLog("Strategy Delete", this.GetType().Name, generalException);
            }
        }

        private void mnuDeleteScripAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // "All" asks DeleteSheruStrategy to clear the focused row's strategy history and
                // remove it with signal id 0.
                DeleteSheruStrategy(detailsGridControl, "All");
            }
            catch (Exception generalException)
            {
                Utilities.ExceptionLog("Strategy DeleteScripAll", this.GetType().Name, generalException);
            }
        }

        /// <summary>
        /// Deletes signals from the details grid. "All" clears the whole history of the focused
        /// row's strategy and removes it with signal id 0; an empty selection removes each selected
        /// signal by its own id. Rows whose signal or strategy id is empty or "0" are skipped.
        /// </summary>
        private void DeleteSheruStrategy(DevExpress.Xpf.Grid.GridControl gd, string strSelction)
        {
            try
            {
                // The lock is on the grid object passed in, so two deletes on the same grid do not
                // run together.
                lock (gd)
                {

                    int FocusRow = 0;
                    // Any grid other than detailsGridControl falls through and nothing is deleted;
                    // both menu items pass that grid.
                    if (gd == detailsGridControl)
                    {
                        string signalid;
                        string strategyid;
                        // Selection texts other than "All" and empty match neither branch and
                        // delete nothing.
                        if (strSelction == "All")
                        {
                            // Only the focused row is read in this branch; any other selected rows
                            // are ignored.
                            FocusRow = detailsGrdView.FocusedRowHandle;
                            signalid = Convert.ToString(detailsGridControl.GetCellValue(FocusRow, clmnSignalId));
                            strategyid = Convert.ToString(detailsGridControl.GetCellValue(FocusRow, clmnSignalStrategyId));

                            // To delete strategy detail view.
                            detailsGrdView.FocusedRowHandle = detailsGrdView.FocusedRowHandle;
                            // An empty or "0" strategy id skips both the clear and the removal.
                            if (!string.IsNullOrEmpty(strategyid))
                            {
                                if (Convert.ToString(strategyid) != "0")
                                {
                                    if (CAmiStgyHolder.dicStgyIDvSignalHistory.ContainsKey(Convert.ToInt64(strategyid)))
                                    {
                                        GlobalConstants.SheruAmiLogger.Info("Strategy Id" + strategyid);
                                        // History lists created in InsertRowInGrid are
                                        // BindingLists hooked to SheruAmiMonitor_ListChanged, so
                                        // clearing one raises a list reset and rebinds the details
                                        // grid.
                                        CAmiStgyHolder.dicStgyIDvSignalHistory[Convert.ToInt64(strategyid)].Clear();
                                    }

                                    // RemoveStrategy is called with signal id 0 and "All" even
                                    // when the strategy had no history list to clear.
                                    DSGlobalConstants.RemoveStrategy(0, Convert.ToInt64(strategyid), strSelction);
                                }
                            }
                        }
                        else if (string.IsNullOrEmpty(strSelction)==true)
                        {
                            // Removing signals can change the history list bound to this grid
                            // while SelectedRows is being walked.
                            foreach (GridRowInfo rowInfo in detailsGrdView.SelectedRows)
                            {
                                // Each selected row's own handle is used, so values come from that
                                // row rather than from the focused one.
                                FocusRow = rowInfo.RowHandle;
                                signalid = Convert.ToString(detailsGridControl.GetCellValue(FocusRow, clmnSignalId));
                                strategyid = Convert.ToString(detailsGridControl.GetCellValue(FocusRow, clmnSignalStrategyId));

                                // To delete strategy detail view.
                                detailsGrdView.FocusedRowHandle = FocusRow;
                                // Both ids must be non-empty and not "0"; a row failing either
                                // check is skipped and the loop goes on to the next.
                                if (!string.IsNullOrEmpty(signalid) && Convert.ToString(signalid) != "0")
                                {
                                    if (!string.IsNullOrEmpty(strategyid) && Convert.ToString(strategyid) != "0")
                                    {
                                        GlobalConstants.SheruAmiLogger.Info("Delete strategy id " + strategyid + " with signal id " + signalid);
                                        // Convert.ToInt64 throws on a non-numeric id, which ends
                                        // the whole loop with earlier rows already removed and
                                        // later ones untouched; the catch below logs it.
                                        DSGlobalConstants.RemoveStrategy(Convert.ToInt64(signalid), Convert.ToInt64(strategyid), strSelction);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                // Logged under the fixed label "Delete selected strategy" rather than the method
                // name.
                Utilities.ExceptionLog("Delete selected strategy", this.GetType().Name, generalException);
            }
        }
        #endregion
    }
}
