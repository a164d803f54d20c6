using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Text;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

using ActiproSoftware.Windows.Controls.Docking;
using System.Windows.Input;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Microsoft.Win32.SafeHandles;
using System.Windows.Threading;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Order;
using System.Net.NetworkInformation;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Data;
using System.Linq.Expressions;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// This mehod is for Convert Scrip to MarketWatch File
        /// </summary>
        private void ConvertScripsToMarketWatch(string path, string exch)
        {
            try
            {
                StringBuilder WatchName = new StringBuilder();

                // When hm is empty, only the prompt in the else branch is shown and no exchange is
                // looked up.
                if (hm.Count > 0)
                {
                    FeedExchange Exchange = null;

                    // An exchange string outside these cases leaves Exchange null. No watch list
                    // is then found and no message is shown.
                    switch (exch)
                    {
                        case Constants.Exchanges.NSE:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.NCExchange;
                            break;
                        case Constants.Exchanges.NFO:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.NFExchange;
                            break;
                        case Constants.Exchanges.BSE:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.BCExchange;
                            break;
                        case Constants.Exchanges.BFO:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.BFExchange;
                            break;
                        case Exchanges.MX:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.MXExchange;
                            break;
                        case Exchanges.NCD:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.RNExchange;
                            break;
                        case Exchanges.NDX:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.NXExchange;
                            break;
                        case Constants.Exchanges.MCX:
                            Exchange = TradeTigerClient.Reference.FeedServerExchanges.RMExchange;
                            break;
                    }

                    List<string> lstWatch = null;
                    StringBuilder fileName = new StringBuilder();

                    if (Exchange != null)
                    {
                        // path is used as the key into the exchange's scrip-to-watch-list map. A
                        // scrip that is in no watch list produces no message.
                        if (Exchange.ScripInMarketWatch.ContainsKey(path))
                        {
                            lstWatch = Exchange.ScripInMarketWatch[path];
                        }
                    }

                    if (lstWatch != null)
                    {
                        foreach (string name in lstWatch)
                        {
                            WatchName.Append(name).Append(",");
                        }
                    }

                    string data = WatchName.ToString();

                    if (!string.IsNullOrEmpty(data))
                    {
                        // The trailing comma added above leaves an empty final entry. It goes
                        // through the same key comparison as the names.
                        string[] FileNames = data.Split(new char[] { ',' });

                        // Captions come out in the order of DicMarketWatchCollection, not in the
                        // order of the scrip's list.
                        foreach (KeyValuePair<string, MarketWatchControl> eachMarketWatch in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection)
                        {
                            foreach (string Name in FileNames)
                            {
                                if (eachMarketWatch.Key == Name.Trim())
                                {
                                    // The caption is shown rather than the key used for matching.
                                    fileName.Append(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Name.Trim()].Caption).Append(",");
                                }
                            }
                        }

                        // The collected captions are shown to the user; the result of the box is
                        // not used.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(fileName.Replace(',', '.', fileName.Length - 2, 1).ToString(), "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);
                    }
                }
                else
                {
                    // An empty hm is reported to the user instead of being treated as an error.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Add ToolWindow Content", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only, and no message reaches the user.
                Logger.Logger.LogError(this, "Convert Scrip To MarketWatch File Error" + ex);
            }
        }
        #region ///Update Real Time Data
        /// <summary>
        /// This function is used for updating data realtime
        /// </summary>
        private void UpdateToGraph()
        {
            try
            {
                List<Dictionary<string, List<Constants.TTModules>>> eachlist = new List<Dictionary<string, List<Constants.TTModules>>>();

                // These are copies of each exchange's subscription dictionary, so the loop below
                // walks a fixed snapshot. Entries added to the live dictionaries afterwards are
                // not seen until the next call.
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.NCExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.BCExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.BFExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.NFExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.RNExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.MXExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.RMExchange.SubscriptionModules));
                eachlist.Add(new Dictionary<string, List<Constants.TTModules>>(TradeTigerClient.Reference.FeedServerExchanges.NXExchange.SubscriptionModules));

                // hj receives the subscription snapshot before the tick data gathered below.
                hj.Start(eachlist);

                Tick smallTickPacket = null;

                Dictionary<string, Tick> ScripInGraph = new Dictionary<string, Tick>();

                for (int GraphCount = 0; GraphCount < eachlist.Count; GraphCount++)
                {

                    if (eachlist[GraphCount].Keys.Count > 0)
                    {
                        foreach (string eachScrip in eachlist[GraphCount].Keys)
                        {
                            // Each subscription key holds a two-character exchange code followed
                            // by the scrip code; for example "AB1234" splits into "AB" and "1234".
                            // A key shorter than two characters throws here, and the whole update
                            // ends in the catch below.
                            string exCode = eachScrip.Substring(0, 2);

                            string scripCode = eachScrip.Substring(2, eachScrip.Length - 2);

                            smallTickPacket = TradeTigerClient.Reference.GetScripeData(exCode, scripCode);

                            // Add throws if the same key turns up in two exchanges' lists. The
                            // graph update is then abandoned and only logged.
                            ScripInGraph.Add(eachScrip, smallTickPacket);
                        }
                    }
                }

                hj.UpdateScripOnGraph(ScripInGraph);

                Dictionary<string, string> Indicator_SubscriptionModules = new Dictionary<string, string>();

                foreach (KeyValuePair<GraphKey, ChartBuffer> eachGraphKey in TradeTigerClient.Reference.FeedServerExchanges.GetGraphKeys())
                {
                    // Keys are compared by their string form, so when two GraphKeys render the
                    // same text, only the first one is kept.
                    if (!Indicator_SubscriptionModules.ContainsKey(eachGraphKey.Key.ToString()))
                    {
                        // Expressions[0] needs at least one expression per chart buffer. The value
                        // has the form "Name@count", e.g. "EMA@3" for three expressions whose
                        // first is named EMA.
                        Indicator_SubscriptionModules.Add(eachGraphKey.Key.ToString(), eachGraphKey.Value.Expressions[0].Expression.Name + "@" + eachGraphKey.Value.Expressions.Count());
                    }
                }

                Dictionary<string, string> graphsubscriptionModules = new Dictionary<string, string>();

                foreach (KeyValuePair<GraphKey, List<object>> eachgrd in TradeTigerClient.Reference.FeedServerExchanges.GetDrawingpadKeys())
                {
                    if (!graphsubscriptionModules.ContainsKey(eachgrd.Key.ToString()))
                    {
                        // The count of drawing objects is stored as text, e.g. "4".
                        graphsubscriptionModules.Add(eachgrd.Key.ToString(), eachgrd.Value.Count().ToString());
                    }
                }


                Dictionary<string, int> StrategyScrip = new Dictionary<string, int>();

                foreach (KeyValuePair<GraphKey, List<string>> Strategykey in TradeTigerClient.Reference.GetStategyKeys())
                {
                    // As above, the first strategy key for a given text form wins. The value is
                    // the number of strategies on that key.
                    if (!StrategyScrip.ContainsKey(Strategykey.Key.ToString()))
                    {
                        StrategyScrip.Add(Strategykey.Key.ToString(), Strategykey.Value.Count);
                    }
                }

                // hj gets indicator, drawing and strategy counts together in a single call.
                hj.UpdateGraphInfo(Indicator_SubscriptionModules, graphsubscriptionModules, StrategyScrip);
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(this, exp);
            }

        }

        #endregion

        #region ConnectFeed
        /// <summary>
        /// An exCode outside these cases connects nothing. Every branch depends on
        /// BackNForwardReference being a TradeTigerClient whose FeedServer is a
        /// FeedServerExchanges; otherwise the cast gives null and the call throws.
        /// </summary>
        private void ConnectFeed(Constants.ExCode exCode, Constants.QueueType queueType, bool IsIndex)
        {
            switch (exCode)
            {
                case Constants.ExCode.nsecm:
                    TradeTigerClient feedRefer = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges exchangeCM = feedRefer.FeedServer as FeedServerExchanges;
                    // queueType and IsIndex are passed unchanged to the chosen exchange's
                    // TickerHost.
                    exchangeCM.NCExchange.TickerHost(queueType, IsIndex);
                    break;
                case Constants.ExCode.bsecm:
                    TradeTigerClient feedsReference = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges exchangeBCM = feedsReference.FeedServer as FeedServerExchanges;
                    exchangeBCM.BCExchange.TickerHost(queueType, IsIndex);
                    break;
                case Constants.ExCode.nsefo:
                    TradeTigerClient feedServer = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges exchange = feedServer.FeedServer as FeedServerExchanges;
                    exchange.NFExchange.TickerHost(queueType, IsIndex);
                    break;
                case Constants.ExCode.mcxsx:
                    TradeTigerClient feedRefer3 = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges mexchange = feedRefer3.FeedServer as FeedServerExchanges;
                    mexchange.MXExchange.TickerHost(queueType, IsIndex);
                    break;
                case Constants.ExCode.ndx:
                    TradeTigerClient feedRefer2 = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges nexchange = feedRefer2.FeedServer as FeedServerExchanges;
                    nexchange.NXExchange.TickerHost(queueType, IsIndex);
                    break;
                case Constants.ExCode.mcx:
                    TradeTigerClient feedRefer4 = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges mexchange1 = feedRefer4.FeedServer as FeedServerExchanges;
                    mexchange1.RMExchange.TickerHost(queueType, IsIndex);
                    break;
                case Constants.ExCode.ncdex:
                    TradeTigerClient feedRefer5 = TradeTigerClient.BackNForwardReference as TradeTigerClient;
                    FeedServerExchanges mexchange2 = feedRefer5.FeedServer as FeedServerExchanges;
                    mexchange2.MFExchange.TickerHost(queueType, IsIndex);
                    break;
            }
        }
        #endregion

        public void UpdateReportCaption()
        {
            try
            {
                Constants.User user = CommonFunctions.GetLoggedInUser();
                // Users other than SB, CL5 and SS5 keep their existing report titles.
                switch (user)
                {
                    case Constants.User.SB:
                        // Each report window may be null, so titles are set only on the windows
                        // that exist.
                        if (ToolWndCashReport != null)
                            ToolWndCashReport.Title = "Reports";
                        if (ToolWndFNOReport != null)
                            ToolWndFNOReport.Title = "FO Reports";
                        if (ToolWndMFReport != null)
                            ToolWndMFReport.Title = "MF Reports";
                        // SB opens the new reports whenever the IsNewReport flag is set.
                        if (Constants.IsNewReport)
                            IntializeNewReport();
                        break;
                    case Constants.User.CL5:
                    case Constants.User.SS5:
                        if (ToolWndCashReport != null)
                            ToolWndCashReport.Title = "Reports";
                        if (ToolWndFNOReport != null)
                            ToolWndFNOReport.Title = "FO Reports";
                        if (ToolWndMFReport != null)
                            ToolWndMFReport.Title = "MF Reports";
                        // CL5 and SS5 share the titles, but only SS5 also opens the new reports.
                        if (Constants.IsNewReport && CommonFunctions.GetLoggedInUser() == Constants.User.SS5)
                            IntializeNewReport();
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(this, "Error in UpdateReportCaption " + ex.ToString());
            }
        }

        private void IntializeNewReport()
        {
            try
            {
                // Every report is opened against the same client property object, with null as the
                // last argument.
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.OrderReport, ToolWndCashOrderReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.NetPositionReport, ToolWndCashNetPosReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.DPSlipReport, ToolWndCashDPSRReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.CashObligationReport, ToolWndCashObligationReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.ShareObligationReport, ToolWndShareObligationReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.IntraDayTrustLimitReport, ToolWndIntradayLmtReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.SRDetailsReport, ToolWndSRDetailsReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.DPDetailsReport, ToolWndDPDetailsRepoert, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.AllCashDetailRepot, ToolWndEMFDetailsReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.EmfReport, ToolWndEMFDetailsReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.UnSettledPosReport, ToolWndUnsettledPosReport, null);
                Search_Answers.InitiateOpenTolReport(TradeTigerClient.Reference, ReportsName.LimitSummaryReport, ToolWndLimitSmtReport, null);
                // The all-cash window is titled only after the reports above have been opened, and
                // only if that window exists.
                if (ToolWndAllCashReport != null)
                    ToolWndAllCashReport.Title = "Reports";
            }
            catch (Exception ex)
            {
                // A failure part-way leaves the reports opened before it in place.
                Logger.Logger.LogError(this, "Error in IntializeNewReport " + ex.ToString());
            }
        }
    }
}
