using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Every scanner window event is routed here, so this must run before the window is shown.
        /// Calling it again creates a new window, and the handlers stay attached to the old one.
        /// </summary>
        public void InitializeScannerWndw()
        {
            ScannerCondition = new ScannerConditionDetWnd();
            ScannerCondition.OnScanListRequest += ScannerCondition_OnScanListRequest;
            ScannerCondition.OnScanRegisterRequest += ScannerCondition_OnScanRegisterRequest;
            ScannerCondition.OnScanRunRequest += ScannerCondition_OnScanRunRequest;
            ScannerCondition.OnScanDeleteRequest += ScannerCondition_OnScanDeleteRequest;
            ScannerCondition.OnAddScrip += TradeTigerClient_OnAddScrip;
            ScannerCondition.OnPriceAlertOpen += mnuPriceAlert_Click;
            ScannerCondition.OnMarketWatchAction += ScannerCondition_OnMarketWatchAction;
            ScannerCondition.OnMarketWatchActionNew += ScannerCondition_OnMarketWatchActionNew;
            ScannerCondition.OnMarketDepthOpen += MarketDepthOpenFromScanner;
            ScannerCondition.OnChartOpen += ViewCharthOpenFromScanner;
            ScannerCondition.OnOptionChain += ScannerCondition_OnOptionChain;
            ScannerCondition.OnSubscribeScanner += IgniteScaner_OnSubscriptionRequest;
            ScannerCondition.OnScanHeatMapClick += IgnitHeatMap_OnHeatMapClick;
        }

        /// <summary>
        /// save the scan
        /// </summary>
        /// <param name="ScanName"></param>
        /// <param name="ScanDescription"></param>
        /// <param name="ScanQuery"></param>
        /// <param name="FilterQuery"></param>
        private void ScannerCondition_OnScanRegisterRequest(string ScanName, string ScanDescription, string ScanQuery, string FilterQuery, global::Pelralix.TradeTiger.Global.Constants.ScanUserType scanuserType, Constants.IgniteScannerTimeFrame scanTimeFrame = Constants.IgniteScannerTimeFrame.FIFTEEN_MINUTE)
        {
            // The request is one delimited string. The server reads its fields by position, so the
            // order of the appends and separators must not change.
            StringBuilder objLoginBuilder = new StringBuilder();
            try
            {
                string strTimeSeries = string.Empty;
                string strTimeSeriesUnit = string.Empty;
                string strTimeSeriesType = string.Empty;

                ManageTimeFrameTimeSeriesType(scanTimeFrame, ref strTimeSeries, ref strTimeSeriesUnit, ref strTimeSeriesType);

                objLoginBuilder.Append(Constants.CustomerLogin);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.SessionID);
                objLoginBuilder.Append(Constants.COMMA);

                // The first code is 3027 when the user is Ignite-live or has the ALGO engine
                // module, and 3059 otherwise.
                objLoginBuilder.Append(UserInfo.IsIgniteLive || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine) ? 3027 : 3059);
                objLoginBuilder.Append(Constants.COMMA);

                // This second code checks only IsIgniteLive, unlike the line above.
                int tranCode = UserInfo.IsIgniteLive ? 3027 : 3059;
                // This concatenates an int with a string, so 3027 followed by the row separator is
                // appended as text, not added.
                objLoginBuilder.Append(tranCode + Constants.ROWSEPERATOR);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.NEW_ORDER_ID_LABEL);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append("9441");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.ClientCode);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(1);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.LoginId);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(Constants.ExchangeTime.ToString("26294"));
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(FilterQuery);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanName);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                // The three time-series parts from ManageTimeFrameTimeSeriesType are joined by a
                // fixed literal, in the order series, unit, type.
                objLoginBuilder.Append(strTimeSeries);
                objLoginBuilder.Append("1418");
                objLoginBuilder.Append(strTimeSeriesUnit);
                objLoginBuilder.Append("1418");
                objLoginBuilder.Append(strTimeSeriesType);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanDescription);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanQuery);
                // The scan user type is appended only for users who are neither Ignite-live nor on
                // the ALGO engine, so the field count differs between the two kinds of user.
                if (!UserInfo.IsIgniteLive && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine))
                {
                    objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                    objLoginBuilder.Append((int)scanuserType);
                    objLoginBuilder.Append(Constants.COMMA);
                }
                objLoginBuilder.Append("13993");

                // The request is sent without waiting for a reply. Any failure to build or send it
                // is only logged, and the caller gets no signal.
                TradingServer.SendToPrimary(objLoginBuilder.ToString(), false);
            }
            catch (Exception exp)
            {
                FileLogger.Instance.Error("       ScannerCondition_OnScanRegisterRequest : ", exp);
            }
        }

        /// <summary>
        /// Turns a time frame into the three parts of the time-series field. Each part is reset to
        /// empty first, so NONE or an unknown value sends three empty parts and never stale values
        /// from the caller.
        /// </summary>
        private static void ManageTimeFrameTimeSeriesType(Constants.IgniteScannerTimeFrame scanTimeFrame, ref string strTimeSeries, ref string strTimeSeriesUnit, ref string strTimeSeriesType)
        {
            try
            {
                strTimeSeries = string.Empty;
                strTimeSeriesUnit = string.Empty;
                strTimeSeriesType = string.Empty;

                switch (scanTimeFrame)
                {
                    case Constants.IgniteScannerTimeFrame.ONE_MINUTE:
                    case Constants.IgniteScannerTimeFrame.FIVE_MINUTE:
                    case Constants.IgniteScannerTimeFrame.FIFTEEN_MINUTE:
                        // The minute frames use the first letter of the enum name as the unit, so
                        // ONE_MINUTE gives "O". Renaming these enum members changes what is sent.
                        strTimeSeries = "0";
                        strTimeSeriesUnit = scanTimeFrame.ToString().Substring(0, 1);
                        strTimeSeriesType = "0";
                        break;

                    case Constants.IgniteScannerTimeFrame.INTRADAY:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "d";
                        strTimeSeriesType = "0";
                        break;
                    case Constants.IgniteScannerTimeFrame.DAILY:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "D";
                        strTimeSeriesType = "0";
                        break;
                    case Constants.IgniteScannerTimeFrame.WEEKLY:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "W";
                        strTimeSeriesType = "0";
                        break;
                    case Constants.IgniteScannerTimeFrame.QUARTELY:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "Q";
                        strTimeSeriesType = "0";
                        break;
                    case Constants.IgniteScannerTimeFrame.ANNUALLY:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "Y";
                        strTimeSeriesType = "0";
                        break;
                    case Constants.IgniteScannerTimeFrame.HALFYEARLY:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "H";
                        strTimeSeriesType = "0";
                        break;
                    case Constants.IgniteScannerTimeFrame.FOREVER:
                        strTimeSeries = "1";
                        strTimeSeriesUnit = "F";
                        strTimeSeriesType = "0";
                        break;
                    // NONE leaves all three parts empty, and the request still goes out with empty
                    // parts between the separators.
                    case Constants.IgniteScannerTimeFrame.NONE:
                    default:
                        return;
                }
            }
            catch (Exception ex)
            {
                FileLogger.Instance.Error("       ManageTimeFrameTimeSeriesType : ", ex);
            }

        }

        /// <summary>
        /// HeatmapCount is post-incremented, so the current count is used in this name and the next
        /// heat map gets a new one.
        /// </summary>
        private void IgnitHeatMap_OnHeatMapClick(string StrHeatMapTitle, List<MarketWatchItem> marketWatchItemList)
        {
            MainWindow mainWindow = MainWindow.Reference;
            string stockGroupName = "HeatMap" + FeedServerExchanges.HeatmapCount++;
            mainWindow.CreateHeatMapToolWindow(stockGroupName, StrHeatMapTitle, marketWatchItemList, 0, null);
        }

        /// <summary>
        /// The popup is stored on the main window so that BuildQueryForSubsRequest can be reached
        /// from it. ShowDialog blocks until the popup closes.
        /// </summary>
        private void IgniteScaner_OnSubscriptionRequest(object sender, EventArgs e)
        {
            MainWindow.Reference.objSubscription = new SubscriptionPopUp(SubscriptionMessage.ScannerMsg, SubscriptionMessage.SubscribeContent, 28, true);
            MainWindow.Reference.objSubscription.OnSubscriptionReq += BuildQueryForSubsRequest;
            bool? dialogResult = MainWindow.Reference.objSubscription.ShowDialog();
        }

        private void TradeTigerClient_OnAddScrip(List<MarketWatchItem> selectedScrip, string stockGroupName)
        {
            // A market watch is shown by group name only when a name is given. The scrips are
            // added in either case.
            if (!string.IsNullOrEmpty(stockGroupName))
            {
                MainWindow.Reference.CreateBlankMarketWatchWindow(stockGroupName, true);
            }

            FeedServerExchanges.AddScrip(selectedScrip, true, Constants.TTModules.IgniteScanner);
        }

        public void MarketDepthOpenFromScanner(MarketWatchItem mkt)
        {
            // Selecting nothing in the scanner can raise this event with null, and that is
            // ignored.
            if (mkt == null)
                return;
            InvokeMarketDepth(mkt.Exchange,
                mkt.ScripCode, false, null, Constants.TTModules.IgniteScanner);
        }

        public void ScannerCondition_OnMarketWatchAction(OrderInfo orderInfo)
        {
            // Completed orders go on only when MTF is allowed for them. Orders in any other status
            // always go on.
            if (orderInfo.Status == Constants.NewOrderStatus.Completed && !ApplicationSettings.IsMTFAllowed(orderInfo))
                return;

            ShowBulkOrderWindow(orderInfo, true);
        }

        public void ScannerCondition_OnMarketWatchActionNew(IOrder orderInfo)
        {
            PopulateOrder(orderInfo);
        }

        public void ScannerCondition_OnOptionChain(OptionChainInfo optionChainInfo)
        {
            MarketWatchVO oVO = null;
            // The token is looked up only when No is "9441" and the key exists in the table.
            // Otherwise the token in optionChainInfo is kept as it is.
            if (optionChainInfo.No != null && optionChainInfo.No.Equals("9441"))
            {
                FeedServerExchanges.NCExchange.GetSymbol(optionChainInfo.ScripCode, out oVO);
            }
            if (oVO != null)
                optionChainInfo.ScripCode = Convert.ToString(oVO.Tick.Token);

            OpenOptionChain(optionChainInfo);
        }

        /// <summary>
        /// Opens a chart for a scanner row. It reuses a chart that shares the scanner's link color,
        /// or else creates a new one.
        /// </summary>
        public void ViewCharthOpenFromScanner(MarketWatchItem mkt, GraphKey gr, string invokfrom, List<MarketWatchItem> lst)
        {
            try
            {
                // The method returns only when both symbol and exchange are empty. Either one
                // alone is enough to go on.
                if (String.IsNullOrEmpty(gr.Symbol) && String.IsNullOrEmpty(gr.Exchange)) return;

                int blnMainGraphExists = 0;
                bool sAddGraphToTG = false;
                foreach (GraphContainer childGraphContainer in FeedServerExchanges.DicGraphCollection.Values)
                {
                    GraphBaseContainer childGraphBaseContainer = null;
                    // The graph containers are Windows Forms controls, so reading their Parent
                    // chain must be marshaled to their own thread when needed.
                    if (childGraphContainer.InvokeRequired)
                    {
                        childGraphContainer.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                        {
                            childGraphBaseContainer = childGraphContainer.Parent.Parent.Parent as GraphBaseContainer;
                        }));
                    }
                    else
                    {
                        childGraphBaseContainer = childGraphContainer.Parent.Parent.Parent as GraphBaseContainer;
                    }

                    // Only the first chart with the scanner's link color is used, because the loop
                    // breaks at it. That chart becomes RecentlyOpenedGraph.
                    if (childGraphBaseContainer != null && childGraphBaseContainer.LinkColor == ScannerCondition.LinkColor)
                    {
                        var currentGraph = childGraphContainer.HostWindow as ActiproSoftware.Windows.Controls.Docking.ToolWindow;
                        if (currentGraph != null) Constants.RecentlyOpenedGraph = currentGraph.Name;
                        try
                        {
                            // If the name is not a key in the collection, the indexer throws. This
                            // is logged, and the chart is still counted as found.
                            LastFocusChart = FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                        }
                        catch (Exception ex)
                        {
                            FileLogger.Instance.Error("       ViewCharthOpenFromScanner : " + ex);
                        }

                        blnMainGraphExists++;
                        break;
                    }
                }

                if (FeedServerExchanges.DicGraphCollection.Count == 0 || blnMainGraphExists == 0)
                {
                    sAddGraphToTG = true;
                }
                else
                {
                    sAddGraphToTG = false;
                }

                // An empty invokfrom or "fromOption" never adds a new graph to the workspace,
                // unless the check below overrides it.
                if (string.IsNullOrEmpty(invokfrom) || invokfrom == "fromOption")
                {
                    sAddGraphToTG = false;
                }


                // With no charts open, adding is forced on again, whatever invokfrom was.
                if (FeedServerExchanges.DicGraphCollection.Count == 0)
                {
                    sAddGraphToTG = true;
                }
                // A chart that already exists is reused under RecentlyOpenedGraph. Otherwise a new
                // title is taken from the TWGraph counter, e.g. Graph5 and then the counter
                // becomes 6.
                if (!String.IsNullOrEmpty(Constants.RecentlyOpenedGraph) && !sAddGraphToTG)
                {
                    InvokeGraph(gr.Exchange, gr.Symbol, sAddGraphToTG, Constants.RecentlyOpenedGraph, gr, null, false, false, false, invokfrom, false, false, lst);
                }
                else
                {
                    string title = "Graph" + Constants.TWGraph++;
                    InvokeGraph(gr.Exchange, gr.Symbol, sAddGraphToTG, title, gr, null, false, false, false, invokfrom, false, false, lst);
                }
            }
            catch (Exception ex)
            {
                FileLogger.Instance.Error("       ViewCharthOpenFromScanner : " + ex);
            }
        }

        /// <summary>
        /// Sends a delete request for a saved scan. The value 2 below is appended where the
        /// register request puts 1.
        /// </summary>
        private void ScannerCondition_OnScanDeleteRequest(string scanID, string scanName, string platForm, Constants.ScanUserType scanuserType)
        {
            StringBuilder objLoginBuilder = new StringBuilder();
            try
            {
                objLoginBuilder.Append(Constants.CustomerLogin);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.SessionID);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(UserInfo.IsIgniteLive || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine) ? 3027 : 3059);
                objLoginBuilder.Append(Constants.COMMA);

                // As in the time-frame register overload, this code checks only IsIgniteLive.
                int tranCode = UserInfo.IsIgniteLive ? 3027 : 3059;
                objLoginBuilder.Append(tranCode + Constants.ROWSEPERATOR);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.NEW_ORDER_ID_LABEL);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append("9441");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.ClientCode);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(2);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                // ExchangeTime is appended with default formatting here, while the register
                // requests pass a format string.
                objLoginBuilder.Append(Constants.ExchangeTime);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(scanID);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(scanName);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(platForm);
                // The user type is added only for users who are neither Ignite-live nor on the
                // ALGO engine, matching the register requests.
                if (!UserInfo.IsIgniteLive && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine))
                {
                    objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                    objLoginBuilder.Append((int)scanuserType);
                    objLoginBuilder.Append(Constants.COMMA);
                }
                objLoginBuilder.Append("13993");

                TradingServer.SendToPrimary(objLoginBuilder.ToString(), false);
            }
            catch (Exception exp)
            {
                FileLogger.Instance.Error("       ScannerCondition_OnScanDeleteRequest : ", exp);
            }
        }

        /// <summary>
        /// Runs a saved scan. The code is always 3028 here, whatever the user's modules are.
        /// </summary>
        public void ScannerCondition_OnScanRunRequest(string scanID, string scanName, string tradeType)
        {
            StringBuilder objLoginBuilder = new StringBuilder();
            try
            {
                objLoginBuilder.Append(Constants.CustomerLogin);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.SessionID);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(3028);
                objLoginBuilder.Append(Constants.COMMA);

                int tranCode = 3028;
                objLoginBuilder.Append(tranCode + Constants.ROWSEPERATOR);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.NEW_ORDER_ID_LABEL);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append("9441");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(UserInfo.ClientCode);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(scanID);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(scanName);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(tradeType);

                // For users who are neither Ignite-live nor on the ALGO engine, a constant 1 is
                // appended in place of a user type.
                if (!UserInfo.IsIgniteLive && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine))
                {
                    objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                    objLoginBuilder.Append(1);
                    objLoginBuilder.Append(Constants.COMMA);
                }
                objLoginBuilder.Append("13993");

                // The scan id and name are logged before sending, so a run that fails during the
                // send is still traceable.
                FileLogger.Instance.Debug("26782" + scanID + "26889" + scanName);
                TradingServer.SendToPrimary(objLoginBuilder.ToString(), false);
            }
            catch (Exception exp)
            {
                FileLogger.Instance.Error("       ScannerCondition_OnScanRunRequest : ", exp);
            }
        }
    }
}
