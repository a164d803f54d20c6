using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Turns a broadcast alert into an order. Exceptions are logged and not rethrown, so a bad
        /// alert never reaches the event source.
        /// </summary>
        private void BroadCastAlert(object sender, string alertData, string alertKey)
        {
            try
            {
                Tick tick = DataLoader.GetAlertTick(Constants.SessionID, alertData, alertKey, Constants.RequestTranCode.AlertMessage);
                // Only ticks with a positive SplAlertDateTime become orders. A zero or negative
                // value drops the alert silently.
                if (tick.SplAlertDateTime > 0f)
                {
                    wndAlertWindow.CreateOrder(tick);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("Alert Subscription:Error:BroadCastAlert()" + ex.ToString());
            }
        }

        private void NotificationToWin2Graph(string graphKeyText, string alertData)
        {
            try
            {
                GraphKey graphKey = ApplicationHelper.GetGraphKey(graphKeyText);
                if (string.IsNullOrEmpty(graphKey.Exchange) && string.IsNullOrEmpty(graphKey.ScripCode))
                {
                    return;
                }

                // The alert payload is split on '$'. Fields 15 and 16 are read further down as the
                // track mode and the Ignite id, so the payload needs at least 17 fields whenever
                // those paths run.
                string[] fields = alertData.Split('$');
                if (fields.Length > 12)
                {
                    if (fields[0].Equals(":856"))
                    {
                        if (fields[0].Equals("143"))
                        {
                            string TrackMode = fields[15];
                            if (TrackMode.Equals(WinFormChartConstant.Mode.Ignite.ToString()))
                            {
                                // FirstOrDefault gives null when no Ignite call matches the id.
                                // The exception that follows is caught and logged, and no chart
                                // opens.
                                IgniteCall instance = DataLoader.GetInstance(Constants.SessionID).GetIgniteCalls(Convert.ToInt32(fields[16])).FirstOrDefault();
                                if (instance.CallEnabled == 1)
                                    return;
                            }
                            else if (TrackMode.Equals(WinFormChartConstant.Mode.IgniteHits.ToString()))
                            {
                                // When no hit list exists for this id, the alert is dropped and no
                                // chart opens.
                                IgniteHitList instance = DataLoader.GetInstance(Constants.SessionID).GetIgniteHitList(Convert.ToInt32(fields[16]));
                                if (instance == null)
                                    return;
                            }
                        }
                    }
                }

                // Holding Ctrl while the alert arrives forces a new chart instead of reusing the
                // most recent one.
                bool Ctrl = ModifierKeys.Control == Keyboard.Modifiers;
                string key = string.Empty;
                GraphContainer graphContainer = null;
                // A new key is built when Ctrl is held or no chart has been opened yet. Otherwise
                // the alert point is added to the most recently opened chart.
                if (Ctrl || Constants.RecentlyOpenedGraph == null || Constants.RecentlyOpenedGraph == string.Empty)
                {
                    // The post-increment moves the counter on for every new chart. For example,
                    // TWGraph 4 gives the key "graph4" and leaves the counter at 5.
                    key = "graph" + Constants.TWGraph++;
                }
                else
                {
                    key = Constants.RecentlyOpenedGraph;
                    // The indexer throws KeyNotFoundException if the recent key is no longer in
                    // the collection. The general handler below catches and logs it.
                    graphContainer = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key];
                    graphContainer.OnAddPoint(graphKey);
                }

                // The chart is loaded in OHLC mode. The switch below changes the mode only for the
                // listed track modes.
                CommonFunctions.LoadChartsNData(Constants.SessionID, graphKey.Exchange, graphKey.ScripCode, Ctrl, key, graphKey, null, false, true, false, WinFormChartConstant.Mode.OHLC.ToString(), false, false, null, false);

                // Only payloads whose first field is "0" or "2" get a mode switch and Ignite
                // overlays. All other alerts stop at the plain chart.
                if ("0".Equals(alertData.Split('$')[0]) || "2".Equals(alertData.Split('$')[0]))
                {
                    // The container is looked up again because, on the new-chart path, it exists
                    // only after LoadChartsNData has run.
                    graphContainer = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key];
                    // Track modes not listed here leave the chart in the OHLC mode set by
                    // LoadChartsNData.
                    switch (alertData.Split('$')[15])
                    {
                        case "Ignite":
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].ChangeMode(WinFormChartConstant.Mode.Ignite);
                            break;

                        case "IgniteHits":
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].ChangeMode(WinFormChartConstant.Mode.IgniteHits);
                            break;

                        case "TickAvgWeighted":
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].ChangeMode(WinFormChartConstant.Mode.TickAvgWeighted);
                            break;

                        case "VolatilityCandle":
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].ChangeMode(WinFormChartConstant.Mode.VolatilityCandle);
                            break;
                    }
                    // The base container sits three levels up the parent chain. The as-cast gives
                    // null for any other layout, and then overlays and the refresh are skipped.
                    GraphBaseContainer baseContainer = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].Parent.Parent.Parent as GraphBaseContainer;
                    if (baseContainer != null)
                    {
                        if (alertData.Split('$')[15] == "Ignite")
                        {
                            // GetIgniteCall may return nothing for an unknown id. Reading Signal
                            // would then throw, and the outer handler would log it.
                            IgniteCall call = DataLoader.GetInstance(Constants.SessionID).GetIgniteCall(Convert.ToInt32(alertData.Split('$')[16]));
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].IgniteSignal = call.Signal;
                            baseContainer.ShowIgniteCall(graphContainer, call, true);
                            baseContainer.SetChartAlert(call, graphContainer, Constants.eAccessModule.Ignite);
                        }
                        else if (alertData.Split('$')[15] == "IgniteHits")
                        {
                            IgniteHitList IgniteHits = DataLoader.GetInstance(Constants.SessionID).GetIgniteHitList(Convert.ToInt32(alertData.Split('$')[16]));
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[key].IgniteSignal = IgniteHits.Signal;
                            graphContainer.ShowIgniteHits(IgniteHits, true);
                            baseContainer.SetChartAlert(IgniteHits, graphContainer, Constants.eAccessModule.Ignite);
                        }
                        // The refresh comes after the mode change and the overlays so the redraw
                        // includes them.
                        baseContainer.RefreshGraph();
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                Logger.Logger.Instance.F("MainWindow:Error:" + ex.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("MainWindow:ATC Alert Subscription:Error: NotificationToWin2Graph(): " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the alert confirmation request as a CDATA block followed by the EXC/XT segments,
        /// with Maxdate last and closed by '$'. If an exception is thrown, the partly built string
        /// is still returned.
        /// </summary>
        public string BuildAlert2GraphConfirmationRequest(string Maxdate)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("<CD><![CDATA[ACK" + "$");
                sb.Append(Constants.SessionID + "$");
                sb.Append(3031 + "$");
                sb.Append(3031 + "ffffffff" + "$");
                sb.Append("Y ]]>" + "$");
                sb.Append("</CD>" + "<EXC>");
                sb.Append(Constants.TradeTigerUserID + "<XT>");
                sb.Append(9 + "<XT>");
                sb.Append(Constants.ExchangeType + "<XT>");
                sb.Append(Maxdate + "$" + "</XT>");

                // The request itself is not logged, only Maxdate.
                Logger.Logger.Instance.D("Alert Subscription/Confirmation Request Maxdate : " + Maxdate);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.A("Alert Confirmation Info :", ex);
            }

            return sb.ToString();
        }

        private void RibTradeAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenUserAlertWindow();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F(ex.Message + "\n" + ex.StackTrace);
            }
        }

        private void OpenUserAlertWindow()
        {
            TabActive(Constants.WindowName.UserAlertWindow);
            this.OpenWindow(Constants.WindowName.UserAlertWindow);
        }

        /// <summary>
        /// When alertOrder is given, a fresh order is built from its fields, and only the order
        /// book data comes from the order argument. So order must be non-null on this path as well.
        /// </summary>
        private void OrderConfirmationAlertPopup(OrderInfo order, AlertOrderInfo alertOrder)
        {
            try
            {
                OrderInfo orderInfo = null;
                if (alertOrder != null)
                {
                    OrderData orderData = ApplicationHelper.CreateOrderData(this, alertOrder.NetworkTime, alertOrder.ScripText, alertOrder.ScripCode, alertOrder.Exchange, alertOrder.Instrument, alertOrder.TransactionType, "0", "0");
                    orderInfo = ApplicationHelper.CreateOrderInfo(DataLoader.GetInstance(Constants.SessionID), orderData, null);
                    ApplicationHelper.ApplyOrderBookData(orderInfo, order.OrderBookData);
                }
                else
                {
                    orderInfo = order;
                }

                // The last argument is true on both paths, so alert-built and passed-in orders go
                // through the same placement call.
                OrderPlacer.PlaceOrder(Constants.SessionID, orderInfo, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("BroadCast:Error:[OrderConfirmationAlertPopup()] :" + ex.ToString());
            }
        }

        /// <summary>
        /// The alertOrder argument is not used in this overload. A null Item1 means no order is
        /// generated and nothing is logged.
        /// </summary>
        private void OrderConfirmationAlertPopup(Tuple<OrderServices.IOrder, Tick> alertTrade, AlertOrderInfo alertOrder)
        {
            try
            {
                if (alertTrade.Item1 != null)
                {
                    OrderControlHelper.GenerateOrder(Constants.SessionID, alertTrade.Item1, null, OrderInvoke.Tick, 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("BroadCast:Error:[OrderConfirmationAlertPopup()] :" + ex.ToString());
            }
        }

        private void rmiControlTraders_Click(object sender, RoutedEventArgs e)
        {
            ControlTraders();
        }

        /// <summary>
        /// Opens the plan dialog modally. Analysis runs only after an OK close, meaning
        /// DialogResult is true; cancel or a null result skips it.
        /// </summary>
        public void OpenPlan(string plaType, string userPlan)
        {
            try
            {
                hl = new RiskPositionAnalyzer();
                hl.Owner = this;
                hl.riskPosAnalyzer.OpenValue(plaType, userPlan);
                hl.ShowDialog();
                bool? result = hl.DialogResult;
                if (result.HasValue && result == true)
                {
                    IgniteToolHelper.AnalyzeRiskPosition(this);
                    // FirstOrDefault can hand null to AnalyzePosition when no position in the plan
                    // has the dialog's RiskPositionID.
                    if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(hl.riskPosAnalyzer.planName))
                        IgniteToolHelper.AnalyzePosition(Constants.SessionID, CmdIgnite.GetInstance().DicIgniteValues[hl.riskPosAnalyzer.planName].FirstOrDefault(m => m.RiskPositionID == hl.riskPosAnalyzer.iRiskPosID));
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, so the stack trace is lost for failures here.
                Logger.Logger.Instance.F("MainWindow:Settings:Error:[OpenPlan] :" + ex.Message);
            }
        }

        public void OpenControlledPlane()
        {
            try
            {
                // With no risk positions the dialog is never shown. Otherwise only the first
                // position is loaded.
                if (ScripData.Instance().IgniteRiskPosition.Count <= 0)
                    return;

                hl = new RiskPositionAnalyzer();
                hl.Owner = this;
                hl.Title = "Ignite Pro Plan";
                hl.riskPosAnalyzer.LoadRiskPosition(ScripData.Instance().IgniteRiskPosition[0]);
                hl.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("MainWindow:OpenControlledPlane:Error:[OpenPlan] :" + ex.Message);
            }
        }

        /// <summary>
        /// The menu is rebuilt every time the dropdown opens, so plans added elsewhere show up
        /// without a restart.
        /// </summary>
        private void rmbPositionSizePlanner_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                LoadPlanMenu();
                IgniteToolHelper.AnalyzeRiskPosition(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("MainWindow:Op:Error:[openplan] :" + ex.Message);
            }
        }

        /// <summary>
        /// This repeats the dropdown handler, so a plain click refreshes the same plan list.
        /// </summary>
        private void rmbPositionSizePlanner_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadPlanMenu();
                IgniteToolHelper.AnalyzeRiskPosition(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("MainWindow:Op:Error:[openplan] :" + ex.Message);
            }
        }

        private void rbATC_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkATC, "", WebLinks.OpenNewWindow);
        }

        private void rbAdviseLine_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAdviseLine, "", WebLinks.OpenNewWindow);
        }

        private void rbDailnTrade_Click(object sender, RoutedEventArgs e)
        {
            // Commodity builds open their own link, and every other app id opens the default one.
            // The same split is used by the regulatory links below.
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkDailnTradeComm, "", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkDailnTrade, "", WebLinks.OpenNewWindow);
        }

        /// <summary>
        /// The check marks mirror the current chart: YL marks crosshair and XL marks tracker. A
        /// null RecentlyOpenedGraph makes the dictionary throw ArgumentNullException, which is not
        /// caught here.
        /// </summary>
        private void mousePointer_DropDownOpened(object sender, EventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].isCrossHair)
            {
                YL.IsChecked = true;
                XL.IsChecked = false;
            }
            else
            {
                XL.IsChecked = true;
                YL.IsChecked = false;
            }
        }

        /// <summary>
        /// The tracker and crosshair are mutually exclusive, so each handler checks one item and
        /// clears the other.
        /// </summary>
        private void mnuTracker_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.SetTrack(TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph], WebLinks.OpenNewWindow, null);

            XL.IsChecked = true;
            YL.IsChecked = false;
        }

        private void mnuCrossHair_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.SetCrosshair(TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph], WebLinks.OpenNewWindow, null);

            YL.IsChecked = true;
            XL.IsChecked = false;
        }

        /// <summary>
        /// The flag is toggled first, then the candles are redrawn and the periodicity reapplied so
        /// the line appears or disappears at once.
        /// </summary>
        private void btnPreviousCloseLine_Click(object sender, RoutedEventArgs e)
        {
            GraphContainer graph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
            graph.SetPreviousCloseLine(!graph.IsPreviousCloseLine);
            graph.SetCandleSticks();
            CommonFunctions.SetPeriodicity(graph, graph, WebLinks.OpenNewWindow);
        }

        /// <summary>
        /// These are the same three steps as the previous-close toggle, applied to the tick average
        /// line.
        /// </summary>
        private void btnTickAvgLine_Click(object sender, RoutedEventArgs e)
        {
            GraphContainer graph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
            graph.IsTickAvgLine = !graph.IsTickAvgLine;
            graph.SetCandleSticks();
            CommonFunctions.SetPeriodicity(graph, graph, WebLinks.OpenNewWindow);
        }

        /// <summary>
        /// The existing mentor screen is closed before it is reopened, so the window always starts
        /// fresh under the same name.
        /// </summary>
        private void btnMentorScreen_Click(object sender, RoutedEventArgs e)
        {
            CloseWindow(CommonFunctions.GetWindowName("", Constants.WindowName.MentorScreenWindow, ""));
            this.OpenWindow(CommonFunctions.GetWindowName("", Constants.WindowName.MentorScreenWindow, ""));
        }

        private void DaringDerivative_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkDaringDerivative, "Daring Trader", String.Empty);
        }

        private void IgniteProPlusCommodity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WebLinks.OpenWebLink(this, DAWApplicationHelper.GetIgniteProPlusCommodityUrl(), "Ignite Pro+ - COMMODITY", String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.A(ex);
            }
        }

        private void IgniteProPlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WebLinks.OpenWebLink(this, DAWApplicationHelper.GetIgniteProPlusUrl(), "Ignite Pro+", String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.A(ex);
            }
        }

        private void ToolsIgniteHitListUpdate_Click(object sender, RoutedEventArgs e)
        {
            GenerateIgniteHits(this, Constants.WindowName.IgniteBroadCastWindow);
        }

        /// <summary>
        /// These tab handlers are bound but take no action on click.
        /// </summary>
        private void rbtabMyActivity_Click(object sender, RoutedEventArgs e)
        {
        }

        private void rbtabAlertWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void rbtabAtcAlertSrnSetting_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RBI_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkedRBI, "RBI - Reserve Bank of India", WebLinks.OpenNewWindow);
        }

        private void CDSL_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkedCDSL, "Central Depository Services Private Limited", WebLinks.OpenNewWindow);
        }

        private void PreSession_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPreOpenSession, "NSE - Pre Open Market Session", WebLinks.OpenNewWindow);
        }

        private void SebiMandate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkSebiPOAChangesComm, "Link to sebi mandate for margin trading and the facility for inclusion of Power of Attorney (PoA)", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkSebiMandatePOAChanges, "Link to sebi mandate for margin trading and the facility for inclusion of Power of Attorney (PoA)", WebLinks.OpenNewWindow);
        }

        private void MergedInOut_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkMergerPayInOut, "NSE - Files of merged scripts for Payout/Payin of Securities", WebLinks.OpenNewWindow);
        }

        private void SubmissionDocs_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkSubimpDocsComm, "Submission of Certain documents in electronic form regulations - amendment", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkSubimpDocs, "Submission of Certain documents in electronic form regulations - amendment", WebLinks.OpenNewWindow);
        }

        private void DaysSqrOff_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.Link5DaySqrOff, "Procedure to be put in place till the implementation of no intra-day squaring off", WebLinks.OpenNewWindow);
        }

        private void ChnageProfile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkChangeInProfileComm, "Link of Change in Profile", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkChangeinProfile, "Link of Change in Profile", WebLinks.OpenNewWindow);
        }

        private void BrokerageStructure_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkNewBrokerage, "Brokerage Structure", WebLinks.OpenNewWindow);
        }

        private void TradableScrips_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkLstOfTradableScrips, "List of Tradable Scrips with Peak Margin", WebLinks.OpenNewWindow);
        }

        private void SettlementCycle_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAuctionSettlementCycle, "Auction and Settlement Cycle", WebLinks.OpenNewWindow);
        }

        private void DigiContractNotes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkMandateDigiContractNotesComm, "Mandate for Digital Contract Notes", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkMandateDigiContractNotes, "Mandate for Digital Contract Notes", WebLinks.OpenNewWindow);
        }

        private void PenaltyInsufficientMargin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPenaltyInsuffMargin, "Penalty on Client for Insufficient Margin", WebLinks.OpenNewWindow);
        }

        private void ResFundMovements_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkRestricMargin, "Restriction of Margin Withdrawal, Commodity and Foreign Exchange", WebLinks.OpenNewWindow);
        }

        private void CircularPeriodicCall_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkCircularOnPeriodicCallAuction, "Circular on Periodic Call Auction", WebLinks.OpenNewWindow);
        }

        private void McxSx_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkMcxSx, "MCX-SX Limited", WebLinks.OpenNewWindow);
        }

        private void RBCustomerAnalytics_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                WebLinks.OpenWebLink(this, ApplicationHelper.GetCustomerAnalyticsUrl(new string[] { Constants.TradeTigerUserID }), "Customer Analytics", WebLinks.OpenSecure);
                // The analytics status is written to the console only and is not logged.
                Console.WriteLine(ApplicationHelper.GetCustomerAnalyticsStatus());
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("MainWindow:Trade Tiger User Analytics:Menu Item Click:Error: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// A SessionID below 1 means there is no live session, so the maintenance error is shown
        /// instead of the settings.
        /// </summary>
        private void SOrderSettings_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (Constants.SessionID < 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = MessageBoxCustom.Show(Constants.OMSErrorPopupLabel, Constants.OMSErrorMaintanancePopupMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else
                {
                    OrderSettings ordSettings = new OrderSettings();
                    // The settings are seeded from whichever order control is active. If that
                    // control or its input is absent, the OrderSettings defaults remain.
                    if (Constants.IsNewOrderControl)
                    {
                        if (NewOrderWindow.GetInstance(Constants.SessionID) != null)
                        {
                            if (NewOrderWindow.GetInstance(Constants.SessionID).eOrderInput != null)
                            {
                                ordSettings.ApplyPriceChangeTick = NewOrderWindow.GetInstance(Constants.SessionID).eOrderInput.PriceChangeTickSelected;
                                ordSettings.AllowedPriceChangeTickCount = NewOrderWindow.GetInstance(Constants.SessionID).eOrderInput.AllowedPriceChangeTickCount;
                            }
                        }
                    }
                    else
                    {
                        if (OrderWindow.GetInstance(Constants.SessionID) != null)
                        {
                            ordSettings.ApplyPriceChangeTick = OrderWindow.GetInstance(Constants.SessionID).ApplyPriceChangeTick;
                            ordSettings.AllowedPriceChangeTickCount = OrderWindow.GetInstance(Constants.SessionID).AllowedPriceChangeTickCount;
                        }
                    }

                    // The OK button starts disabled.
                    ordSettings.OKBtnEnable = false;
                    ordSettings.Owner = this;

                    // This is modal with this window as owner, so the main window stays blocked
                    // until the settings close.
                    ordSettings.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F(ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}
