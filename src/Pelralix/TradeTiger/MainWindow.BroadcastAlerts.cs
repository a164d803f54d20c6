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
    }
}
