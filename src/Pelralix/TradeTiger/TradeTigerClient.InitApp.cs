/*
 * Wires the scanner window into the client and prepares the client's core objects at start-up. The
 * scanner is created once, and each of its events goes to a handler here. Where a price is needed,
 * the handler looks up the scrip's quote in the per-exchange feed tables of FeedServerExchanges,
 * then passes the work to MainWindow.Reference or to other client methods. Every handler catches
 * and logs its own exceptions, so a failure in one action never reaches the scanner that raised
 * the event. InitApp and InitFeedServerExchanges build the exchange tables, servers and depth
 * holder that the handlers and properties here read.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Login;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.OrderReport;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using DataGridView = System.Windows.Forms.DataGridView;
using DragEventArgs = System.Windows.DragEventArgs;
using DragEventHandler = System.Windows.DragEventHandler;
using Hashtable = System.Collections.Hashtable;
using ListView = System.Windows.Controls.ListView;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using RadioButton = System.Windows.Controls.RadioButton;
using TabControl = System.Windows.Controls.TabControl;
using HWND = System.IntPtr;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MarketDepth;
using System.Net.Sockets;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main sealed class for communicating with server and notifying UI
    /// about changes in data, and receiving feedback from UI to ensure 
    /// everything is in sync.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        #region Level Watch





        /// <summary>
        /// Creates the scanner only while the field is null, so later calls keep the first
        /// instance. Because the handlers are attached inside the same check, each handler is
        /// subscribed once rather than once per call.
        /// </summary>
        internal void CreateRohitScanner()
        {
            try
            {
                if (RohitScanner == null)
                {
                    RohitScanner = new RohitScanner();
                    RohitScanner.OnSetAsTopBarReq += new RohitScanner.OnSetAsTopBarHandler(RohitScanner_OnSetAsTopBar);
                    RohitScanner.OnOptionChain += new RohitScanner.OnOptionChainHandler(RohitScanner_OnOptionChain);
                    RohitScanner.OnMarketDepthOpen += new RohitScanner.OnMktDepthHandler(RohitScanner_OnMktDepth);
                    RohitScanner.OnViewGraph += new RohitScanner.OnViewGraphHandler(RohitScanner_OnViewGraph);
                    RohitScanner.OnAddAlert += new RohitScanner.OnAddAlertHandler(RohitScanner_OnAddAlert);
                    RohitScanner.OnHeatMap += new RohitScanner.OnHeatMapHandler(RohitScanner_OnHeatMap);
                    RohitScanner.OnAddToChartBook += new RohitScanner.OnAddToChartBookHandler(RohitScanner_OnAddToChartBook);
                }
            }
            catch (Exception ex)
            {
                // If an exception is thrown after the field is assigned, the field keeps a scanner
                // with only the handlers attached so far, and later calls will not retry because
                // the field is no longer null.
                Logger.Logger.LogWrite("Error in CreateRohitScanner in TradeTiger client", ex);
            }
        }




        /// <summary>
        /// Opens a heat map tool window for the exchange and the scanner's item list.
        /// </summary>
        private void RohitScanner_OnHeatMap(string exchange, List<MarketWatchItem> data)
        {
            try
            {
                MainWindow window = MainWindow.Reference;
                // Post-increment of the shared counter gives each request a distinct id; for
                // example, a count of 3 yields "HeatMap_3" and leaves the counter at 4.
                string requestId = "HeatMap_" + FeedServerExchanges.HeatmapCount++;
                window.CreateHeatMapToolWindow(requestId, exchange, data, 0, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("RohitScanner_OnHeatMap error:", ex);
            }
        }

        /// <summary>
        /// Finds the scrip's quote so the alert window can be prefilled with a price. qty stays
        /// empty when no quote is found, and the scrip is still set on the alert window.
        /// </summary>
        private void RohitScanner_OnAddAlert(MarketWatchItem item)
        {
            try
            {
                MarketWatchVO vo = null;
                string qty = string.Empty;
                string exchange = item.Segment;
                // A null segment skips every lookup, leaving vo null and sending the flow to the
                // request branch below.
                if (exchange != null)
                {
                    // Only these eight segment constants are matched. Any other segment falls
                    // through with vo still null, exactly as if the token were missing from its
                    // table.
                    if (exchange == Constants.ExchangeNSE_CASH)
                    {
                       bool response = FeedServerExchanges.NCExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeNSE_FO)
                    {
                       bool response = FeedServerExchanges.NFExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeBSE_CASH)
                    {
                      bool response = FeedServerExchanges.BCExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeBSE_FO)
                    {
                      bool response = FeedServerExchanges.BFExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeMCX)
                    {
                      bool response = FeedServerExchanges.MXExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeNSE_CUR)
                    {
                      bool response = FeedServerExchanges.NXExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeRBI)
                    {
                       bool response = FeedServerExchanges.RNExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeMCXSX)
                    {
                       bool response = FeedServerExchanges.RMExchange.GetSymbol(item.Token, out vo);
                    }
                }

                if (vo != null)
                {
                    // The last traded price is passed through LTPIfLessThanHoursin24Hr, and the
                    // result becomes the price text later given to the alert window.
                    float ltp = LTPIfLessThanHoursin24Hr(vo.Tick.LTP);
                    qty = ltp.ToString();
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to even. A
                    // price of 0.4 or 0.5 therefore counts as zero here and triggers the request,
                    // while 0.6 becomes 1 and does not.
                    if (Convert.ToInt32(Convert.ToDouble(qty)) == 0)
                    {
                        // With no usable price, a graph head request with the circuit quantity
                        // book code is sent for the scrip.
                        Tick tick = GraphHeadRequest(item.Segment, item.Token, Constants.RequestTranCode.CircuitQuantityBook);
                    }
                }
                else
                {
                    // The same request is made when no quote was found for the segment and token.
                    Tick tick = GraphHeadRequest(item.Segment, item.Token, Constants.RequestTranCode.CircuitQuantityBook);
                }

                // Speaks the alert text. The second call reads the speech configuration value for
                // the same text.
                VoiceHelper.SpeakText(MainWindow.Reference, "Alert Trade", null, false);
                bool status = VoiceHelper.CheckSpeechConfigValue(MainWindow.Reference, "Alert Trade", true);

                // The scrip is set before the price. If no quote was found, the price passed is an
                // empty string.
                RICAlertWindow.SetScrip(item.Segment, item.Token, item.Symbol);
                RICAlertWindow.SetPrice(qty);
            }

            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        /// <summary>
        /// Opens a graph for the scanner item, but only when both its exchange and its token are
        /// non-empty.
        /// </summary>
        private void RohitScanner_OnViewGraph(MarketWatchItem item)
        {
            try
            {
                GraphKey passKey = new Global.GraphKey();
                passKey.Exchange = item.Segment;
                passKey.Token = item.Token;
                passKey.Interval = "DAY";
                if (!string.IsNullOrEmpty(passKey.Exchange))
                {
                    if (!string.IsNullOrEmpty(passKey.Token))
                        InvokeGraph(passKey.Exchange, passKey.Token, false, false, false, false, null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScanner_OnViewGraph), ex);
            }
        }

        /// <summary>
        /// Routes the depth request through the shared MarketDepthHandler, tagged with the
        /// scanner's module value so the request's origin is recorded.
        /// </summary>
        private void RohitScanner_OnMktDepth(MarketWatchItem item)
        {
            try
            {
                MarketDepthHandler(this, item.Segment, item.Token, false, null, TTModules.RohitScanner);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScanner_OnMktDepth), ex);
            }
        }

        /// <summary>
        /// Opens the advanced option chain for the item. The price is refreshed only for the cash
        /// segment constant checked below; for other segments, item.LTP is kept as received.
        /// </summary>
        private void RohitScanner_OnOptionChain(Pelralix.TradeTiger.Global.OptionChainInfo item)
        {
            try
            {
                MarketWatchVO marketwatchVO = null;
                string exchange = item.Segment;
                if (exchange != null)
                {
                    if (exchange == Constants.ExchangeNSE_CASH)
                    {
                       bool response = FeedServerExchanges.NCExchange.GetSymbol(item.ScripCode, out marketwatchVO);

                    }
                }

                if (marketwatchVO != null)
                {
                    // Writes the refreshed price into the item itself, so the option chain window
                    // opens with it.
                    item.LTP = LTPIfLessThanHoursin24Hr(marketwatchVO.Tick.LTP);
                }
                // The window is opened whether or not a quote was found.
                MainWindow.Reference.OpenAdvanceOptionChain(item);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex.ToString());
            }
        }

        private void RohitScanner_OnSetAsTopBar(MarketWatchItem item)
        {
            try
            {
                MainWindow.Reference.SetAsTopBar(item);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScanner_OnSetAsTopBar) + ex);
            }
        }
        #endregion
        /// <summary>
        /// Forwards a trade order confirmation message to TTMessagesHandler together with the
        /// client's current scanner instance. If no scanner has been created, that argument is
        /// null.
        /// </summary>
        public void RohitScannerBusinessObjects_OnTradeOrderConfiramtion(string message)
        {
            try
            {
                TTMessagesHandler.SendMBMessage(message, TradeTigerClient.Reference.RohitScanner);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScannerBusinessObjects_OnTradeOrderConfiramtion) + ex);
            }
        }
        public bool IsFromAddStudy
        { get; set; }

     
        /// <summary>
        /// The setter is private, and InitFeedServerExchanges assigns it as its last step, so the
        /// property stays null until that method completes.
        /// </summary>
        public TradingServerExchanges TradingServerExchanges
        {
            get { return _objTradingServerExchange; }
            private set { _objTradingServerExchange = value; }
        }
        public MFHideUnHideControl MFHideUnHideWindow
        {
            get { return mfMarketWatchHideUnHideControl; }
            set { mfMarketWatchHideUnHideControl = value; }
        }
        public AdvanceMarketSummary AdvMarketSummaryWindow
        {
            get { return advanceMarketSummaryControl; }
            set { advanceMarketSummaryControl = value; }
        }
        public ScannerConditionDetWnd ScannerCondition
        {
            get { return igniteScannerConditionDetWnd; }
            set { igniteScannerConditionDetWnd = value; }
        }
        public MentorReport IgniteMentorReport
        {
            get { return _mentorRptWindow; }
            set { _mentorRptWindow = value; }
        }
        /// <summary>
        /// Returns the MentorModel.Reference instance rather than a field of this client.
        /// </summary>
        public MentorModel IgnitwMentorMeodel
        {
            get { return MentorModel.Reference; }
        }
        public CustomerInformation CustomerInfo
        {
            get { return clientObject; }
            set { clientObject = value; }
        }

        public OrderControl OrderWindow
        {
            get { return ordWindow; }
            private set { ordWindow = value; }
        }
        public OrderControlNew OrderWindowNew
        {
            get { return _orderControlNew; }
            private set { _orderControlNew = value; }
        }
        public TickerWindow TickerWindow
        {
            get { return tickWindow; }
            set { tickWindow = value; }
        }
        public ToolWindow WebBrowserWindow
        {
            get { return toolWindow; }
            set { toolWindow = value; }
        }
        public int SecFSReconnectCount
        { get; set; }
        public int SecTSReconnectCount
        { get; set; }
        public bool IsLoggedIn
        { get; set; }

        public bool IsMsgrLoggedIn
        { get; set; }

        public string TradingServerDisconnectStatus
        { get; set; }

        /// <summary>
        /// Maps a string key to the list of modules tied to it. The property is null until InitApp
        /// creates it, and its private setter means only this class can replace the dictionary.
        /// </summary>
        public ConcurrentDictionary<string, List<TTModules>> MarketDepthHolder
        { get; private set; }
        /// <summary>
        /// Exchanges are built first, then the feed server, then the depth holder, then the trading
        /// server; then the report utilities' callbacks are hooked to the client (WindowReferences) and
        /// their reports registered. A failure partway is logged and leaves the later members null.
        /// </summary>
        internal void InitApp()
        {
            // Every step runs inside one try, so the first exception stops the remaining steps.
            // Because InitFeedServerExchanges catches its own errors, a failure inside it does not
            // stop the steps after it.
            try
            {
                InitFeedServerExchanges();
                FeedServer = new FeedServer();
                MarketDepthHolder = new ConcurrentDictionary<string, List<TTModules>>();
                TradingServer = new TradingServer();
                WindowReferences();
                // Preregisters requests on the shared RequestUtilityNew instance. It runs after
                // WindowReferences, so the report callbacks are already hooked when the requests
                // are registered.
                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.ProcessAddIntoHashtablePreRequest();
                SubscribeStgyProcessEvents();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        /// <summary>
        /// Replaces the customer information and mentor report with fresh instances. This is
        /// separate from InitApp, so any earlier objects are discarded rather than reused.
        /// </summary>
        internal void InitCustomerData()
        {
            CustomerInfo = new CustomerInformation();
            IgniteMentorReport = new MentorReport();
        }
        /// <summary>
        /// Creates the feed exchange tables, then the trading server exchanges. The handlers above
        /// depend on these tables when they look up quotes by token.
        /// </summary>
        internal void InitFeedServerExchanges()
        {
            try
            {
                FeedServerExchanges = new FeedServerExchanges();
                // Each of the nine initial-check flags is set to true right after construction. If
                // an exception occurs partway, the flags after it stay at their defaults and
                // TradingServerExchanges is not assigned.
                FeedServerExchanges.NCFSInitialCheck = true;
                FeedServerExchanges.NFFSInitialCheck = true;
                FeedServerExchanges.BCFSInitialCheck = true;
                FeedServerExchanges.BFFSInitialCheck = true;
                FeedServerExchanges.MXFSInitialCheck = true;
                FeedServerExchanges.NXFSInitialCheck = true;
                FeedServerExchanges.RNFSInitialCheck = true;
                FeedServerExchanges.RMFSInitialCheck = true;
                FeedServerExchanges.CDFSInitialCheck = true;
                TradingServerExchanges = new TradingServerExchanges();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

    }
}
