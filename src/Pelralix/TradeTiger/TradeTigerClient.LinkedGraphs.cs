using System;
using System.Collections.Generic;
using System.Linq;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void NoOfReconnectOut(SubscriptionPopUp objSubscriptionPopUp)
        {
            MainWindow.Reference.objSubscription = objSubscriptionPopUp;
            // The handler is added every time this is called. Repeat calls with the same popup add
            // it again.
            MainWindow.Reference.objSubscription.BuildQueryForSubsRequest += BuildQueryForSubsRequest;
            bool? Result = MainWindow.Reference.objSubscription.ShowPopUp();
        }

        private void CheckLastExchangeTimeValue(string publishTime, string exchangeTime)
        {
            CheckLastExchangeTimeValue(publishTime, exchangeTime, Constants.TTModules.TradeTigerClient);
        }

        /// <summary>
        /// Looks for the first Target1New alert on this chart whose ScripKey matches the chart's
        /// scrip and whose start lies in the current date or time window. Only the first three
        /// alert tool types are gathered, and among them only Target1New instances are looked at.
        /// </summary>
        private void FixAlertTradePriceAndTime(GraphContainer gi, GraphKey graphKey, int Index)
        {
            string strExistTime = string.Empty;
            List<ITool> lstAlreadyExistedAlerts = new List<ITool>();
            Target1New trgt1New = null;

            string strScripKey = GraphUtility.GetScripKey(gi);
            DateTime alertDate = GetAlertTriggeringDate(graphKey.Exchange, Index);
            strExistTime = alertDate.ToString(Constants.ChartDateFormat);

            foreach (ITool tool in gi.lstTools)
            {
                if (tool.ToolType == Constants.ToolType.Alert_1_New ||
                    tool.ToolType == Constants.ToolType.AlertPriceAboveBelow ||
                    tool.ToolType == Constants.ToolType.AlertPriceAbove
                    )
                {
                    lstAlreadyExistedAlerts.Add(tool);
                }
            }

            // OfType drops any gathered alert that is not a Target1New. This keeps the casts below
            // from throwing on other alert kinds.
            var lstTools = lstAlreadyExistedAlerts.OfType<Target1New>();
            foreach (Target1New arrow in lstTools)
            {
                if (string.Equals((arrow as Target1New).ScripKey, strScripKey))
                {
                    // The tool is looked up again by Id in the chart's live list, so the fields
                    // read below come from that list's instance.
                    trgt1New = (Target1New)gi.lstTools.FirstOrDefault(c => c.Id == arrow.Id);
                    if (GraphUtility.GetGraphType(graphKey) == Constants.GraphDataType.Basic)
                    {
                        // On a basic chart an alert counts only when its startDate string matches
                        // the triggering date exactly, with both in Constants.ChartDateFormat. Any
                        // difference in format or time part makes it a mismatch, and the loop
                        // moves on.
                        if (trgt1New.startDate != strExistTime)
                        {
                            if (gi.lstTools.Count(c => c.ToolType == arrow.toolType) > 0)
                            {
                                var index = gi.lstTools.FindIndex(delegate (ITool t) { return t.Id == arrow.Id; });
                            }
                            continue;
                        }
                    }
                    else if (GraphUtility.GetGraphType(graphKey) == Constants.GraphDataType.Tick)
                    {
                        // On a tick chart startDate is read as a number and compared against the
                        // chart's StartTime..EndTime window. An alert whose start falls outside
                        // that window is passed over, and the search goes on to the next matching
                        // alert.
                        if (Convert.ToInt64(trgt1New.startDate) < graphKey.StartDate || Convert.ToInt64(trgt1New.startDate) > graphKey.EndDate)
                        {
                            if (gi.lstTools.Count(c => c.ToolType == arrow.toolType) > 0)
                            {
                                var index = gi.lstTools.FindIndex(delegate (ITool t) { return t.Id == arrow.Id; });
                            }
                            continue;
                        }

                    }
                    // The method returns at the first alert for this scrip that fits the chart's
                    // date or time window. Any later alerts in the list are not looked at.
                    return;
                }
            }
        }

        /// <summary>
        /// A null container clears the link tool for all windows. Otherwise this chart is linked,
        /// or unlinked with its stored linked key cleared first.
        /// </summary>
        private void LinkUnlinkGraphs(GraphContainer gi, bool blnLink)
        {
            if (gi != null)
            {
                if (blnLink)
                {
                    MainWindow.Reference.UpdateToolLink(Constants.ToolType.LinkWindow, Constants.LinkGraph, null, Convert.ToString(gi.GraphKey), null, null);
                }
                else
                {
                    // The stored linked key is cleared before the main window is told, so the
                    // update does not see a stale link.
                    GraphDataRequest.ClearLinkedGraphKey(gi);
                    MainWindow.Reference.UpdateToolLink(Constants.ToolType.None, Constants.LinkGraph, null, Convert.ToString(gi.GraphKey), null, null);
                }
            }
            else
            {
                MainWindow.Reference.UpdateToolLink(Constants.ToolType.None, Constants.LinkGraph, null, null, null, null);
            }
        }

        private void ForUnlinkAllWindowEvent(GraphContainer e, bool flag)
        {
            try
            {
                // The chart that raised the event is left out of the filter. That way the chart
                // which started the unlink keeps its own link state.
                IEnumerable<GraphContainer> LinkedGraph = FeedServerExchanges.DicGraphCollection.Values.Where(LinkedScrip => LinkedScrip.IsLinkWindow == true && LinkedScrip != e);
                foreach (GraphContainer objUnLink in LinkedGraph)
                {
                    if (objUnLink != e)
                    {
                        // LastKey is cleared before the linked tools are removed. This makes the
                        // next link on this chart start from no previous key.
                        objUnLink.LastKey = string.Empty;
                        EventHandlers.HandleRemoveAllLinked(objUnLink.oToolHolder, objUnLink);
                        SetLinkrefence(objUnLink);
                    }
                }
                // This runs over every chart, not only the ones that were unlinked. Option charts
                // are reset and repainted and, when flag is set, the link colour is reapplied,
                // whatever their link state.
                foreach (var graph in FeedServerExchanges.DicGraphCollection.Values)
                {
                    // This expects the container's parent chain to be at least three levels deep.
                    // A shallower chain throws, and the catch below only logs it.
                    GraphBaseContainer graphBase = graph.Parent.Parent.Parent as GraphBaseContainer;
                    if (graph.Mode == WinFormChartConstant.Mode.Option)
                    {
                        // The option chart is reset only while the option-chart view setting
                        // equals the default view. The option panel is refreshed in either case.
                        if (string.Equals(Settings.PropertyBag.OptionChartView, Constants.OptionChartDefault))
                        {
                            graph.ResetOptionChart(true);
                        }
                        if (graphBase != null)
                        {
                            graphBase.RefreshOptionPanel();
                        }
                    }
                    if (flag && graphBase != null)
                    {
                        graphBase.SetLinkColor(Settings.PropertyBag.LinkWindowColor);
                    }
                }

            }
            catch (Exception exc)
            {
                Logger.Logger.GetLogger().LogQueue(LogHelper.CreateLogMessage("ForUnlinkAll Tools : ", Convert.ToString(exc)));
            }
        }

        private void UpdateMarketWatch(string strModifiedTime)
        {
            MarketWatchFeed.AddToMarketWatchFormat_Forex_Quotes(strModifiedTime, false);
            // Markers in the message are padded with a space for the log line only. The feed call
            // above has already used the message as it was.
            try
            {
                strModifiedTime = strModifiedTime.Replace("{~+~}", "{~+~} ");
                strModifiedTime = strModifiedTime.Replace("{<=>}", "{<=>} ");
                Logger.Logger.GetLogger().Log(LogHelper.CreateLogMessage("Insert/Update Marketwatch : ", strModifiedTime));
            }
            catch (Exception exc)
            {
                Logger.Logger.GetLogger().LogQueue(LogHelper.CreateLogMessage("Error when update MW strModifiedTime : ", Convert.ToString(exc)));
            }
        }

        private void MarketWatchUpdateEvent(string strModifiedTime)
        {
            MarketWatchFeed.AddToMarketWatchFormat_Forex_Quotes(strModifiedTime, false);
        }

        private void MarketWatchQuoteUpdateEvent(string strModifiedTime)
        {
            MarketWatchFeed.AddToMarketWatchFormat_Forex_Quotes(strModifiedTime, false);
        }

        /// <summary>
        /// Pushes the latest tick for a linked key onto the chart, repaints its tools and updates
        /// market depth by the active link mode. A tick is applied only when both exchange and
        /// token match the chart's own key, so a tick for another scrip never moves this chart.
        /// </summary>
        private void ForLinkedGraphEvent(object obj, GraphKey key)
        {
            try
            {
                GraphContainer gi = obj as GraphContainer;
                if (gi == null) { return; }
                bool isWarmLoaded = false;
                // A chart that is being loaded or is paused gets the tick as a warm load, not as a
                // live update.
                if (gi.IsLoadChartContainer || gi.IsPaused)
                {
                    isWarmLoaded = true;
                }
                Tick tick = GetTick(key.Exchange, key.Token);
                if (tick != null)
                {
                    if (string.Equals(Convert.ToString(tick.Exchange), gi.GraphKey.Exchange))
                    {
                        if (string.Equals(tick.Token, gi.GraphKey.Token))
                        {
                            UpdateGraphPrice(gi, tick, isWarmLoaded);
                        }
                    }
                }
                else
                {
                    // With no tick cached yet, the scrip is registered with the market-watch feed,
                    // so later ticks can reach the chart.
                    FeedServerExchanges roi = FeedServerExchanges;
                    MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                    objMarketWatchItem.Exchange = key.Exchange;
                    objMarketWatchItem.ExchangeToken = key.Token;
                    bool result = MarketWatchManager.UpdateGraphMessage(roi, objMarketWatchItem, true, Constants.TTModules.TradeTigerClient);
                }
                if (gi.IsLoadChartContainer || gi.IsPaused)
                {
                    isWarmLoaded = true;
                }
                System.Drawing.Graphics context = gi.CreateGraphics();
                bool isCandle = false;
                // Style 'L' is the one that gets the candle flag when the tools are drawn.
                if (gi.ChartStyle == 'L')
                {
                    isCandle = true;
                }
                CanvasUtil.DrawTools(gi.GetTag(Constants.GC_toolHolderTag), context, isCandle);
                // Linking by exchange takes priority over linking by scrip. When both flags are
                // set, only the exchange branch runs.
                if (Pelralix.TradeTiger.Global.Constants.isEnabledGraphLinkByExchange)
                {
                    MarketDepthUtility.RaiseMarketDepthEvent(MarketDepthUtility.SetRowColor(key.Exchange, key.Token, false));
                }
                else if (Pelralix.TradeTiger.Global.Constants.isEnabledGraphLinkByScrip)
                {
                    MarketDepthEventArgs griditems = MarketDepthUtility.SetRowColor(key.Exchange, key.Token, false);
                    MainWindow.Reference.UpdateLinkedGraphsByScripCode(key.Exchange, key.Token);
                }
                // The no-data flag is set first and then re-checked. CheckForNoData can then clear
                // it once the chart holds data.
                gi.SetNoData(true);
                gi.CheckForNoData();
                SetLinkrefence(gi);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLogger().LogException(ex);
            }
        }

        private void SetLatestPrice(GraphKey key)
        {
            Tick tick = GetTick(key.Exchange, key.Token);
            if (tick == null)
            {
                return;
            }
            if (tick.IsBidAsk)
            {
                // The quote event is raised only for bid/ask ticks where the last, best buy and
                // best sell prices are all above zero. A zero or missing side sends nothing.
                if (tick.LastTradePrice > 0f && tick.BidPrice1 > 0f && tick.OfferPrice1 > 0f)
                {
                    EventsRaisers.Instance.RaiseSquaresFullQuoteEvent(Constants.GraphDataType.Full, tick.Exchange, tick.Token, tick.BidQty1, tick.OfferQty1);
                }
            }
        }

        private void SetOrderWindowStatus(GraphContainer gi, OrderInfo orderInfo)
        {
            orderInfo.TTModule = EnumUtil.GetTTModule(orderInfo.eOrderWindow);
            if (orderInfo.isValidOrdertype())
            {
                InvokeTradeWindow(orderInfo, true);
            }
        }

        private void Order_AddBracket(GraphContainer gi, OrderServices.IOrder order)
        {
            Order(order, null, OrderInvoke.Fresh, 0);
        }

        private void OnIndicatorEvent(Indicators.IStudy target, GraphKey key)
        {
            try
            {
                Tick tick = GetScripTick(key.Exchange, key.Token);
                ToolWindowHandler.ShowIndicatorSetting(LastFocusChart, target, tick);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLogger().LogQueue(Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Fills a group alert from the alert entry and opens the modify-alert window for the drawn
        /// tool's type. It returns false if a check fails, the window reports an error, or anything
        /// throws. Tool types not listed leave the error empty, so they return true.
        /// </summary>
        private bool ValidateToleranceRange(Pelralix.TradeTiger.Global.AlertList ae, object alertTools, object e, decimal gtv, bool isSetAlertProp, GraphContainer lfc)
        {
            try
            {
                GroupAlertEntity gAEntity = new GroupAlertEntity();
                string ArbError = string.Empty;

                gAEntity.UserId = Pelralix.TradeTiger.Global.Utility.UserId;
                gAEntity.ClientCode = Pelralix.TradeTiger.Global.Utility.ClientCode;
                gAEntity.IsEnableAlert = "1";
                gAEntity.ClientCode = Pelralix.TradeTiger.Global.Utility.ClientCode;
                // Constants.ExchangeTime has to parse as a date. If it does not, Convert throws
                // and the method returns false.
                gAEntity.Date = Convert.ToDateTime(Constants.ExchangeTime).ToString(Constants.ChartDateFormat);
                gAEntity.BarWidthType = Constants.Time;
                gAEntity.Scode = ae.ScripCode.ToString();
                gAEntity.Timeframe = ae.TimeFrame.ToString();
                gAEntity.AlertPrice = ae.AlertPrice.ToString();
                gAEntity.TimeFrameType = "";
                gAEntity.GraphInterval = "";
                gAEntity.ScripName = ae.ScripName;
                gAEntity.AlertType = Constants.AlertTypeChart;
                gAEntity.TTExchange = "";
                gAEntity.Exchange = ae.Exchange;
                gAEntity.TTSegment = ae.Segment;
                gAEntity.CreatedDate = Convert.ToDateTime(ae.CreatedOn).ToString(Constants.ChartDateFormat);
                // The key is rebuilt from e's string form, so e must render as a valid graph key.
                GraphKey graphKey = GraphUtility.CreateGraphKey(Convert.ToString(e));
                // alertTools must be an Indicator. Each case then casts it to its concrete tool
                // type, and a mismatch throws into the catch.
                switch (((Pelralix.TradeTiger.Chart.Indicator)alertTools).toolType)
                {
                    case Constants.ToolType.ReTracementLine:
                        // The rejection applies only when the line price is below the chart's
                        // minimum tick and the chart is a tick chart with a positive bar width.
                        // Below-tick prices on other charts still go on to the window.
                        if (Convert.ToDouble(((ReTracementLineNew)alertTools).ReTracementPrice) < Helper.GetMinTickFromChart(graphKey.Exchange, 30, false))
                        {
                            if (GraphUtility.GetGraphType(graphKey) == Constants.GraphDataType.Tick && graphKey.BarWidth > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult id = CustomMessageBox.CustomMessageBox.Show("No ticks are available for selecting this option");
                                return false;
                            }
                        }
                        // The tolerance value is rounded to two places before it is passed on. For
                        // example, 101.456 becomes 101.46.
                        ArbError = SetModifyAlertWindow(ae, alertTools, e, gAEntity, Math.Round(gtv, 2), false, lfc);
                        break;

                    case Constants.ToolType.TTTrendLine:
                    case Constants.ToolType.TTTrendLineAlert:
                        if (Convert.ToDouble(((TTTrendLineNew)alertTools).TTTrendPrice) < Helper.GetMinTickFromChart(graphKey.Exchange, 30, false))
                        {
                            if (GraphUtility.GetGraphType(graphKey) == Constants.GraphDataType.Tick && graphKey.BarWidth > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult id = CustomMessageBox.CustomMessageBox.Show("No ticks are available for selecting this option");
                                return false;
                            }
                        }
                        ArbError = SetModifyAlertWindow(ae, alertTools, e, gAEntity, Math.Round(gtv, 2), false, lfc);
                        break;

                    case Constants.ToolType.PriceTimePersist:
                        ArbError = SetModifyAlertWindow(ae, alertTools, e, gAEntity, Math.Round(gtv, 2), false, lfc);
                        break;

                    case Constants.ToolType.TimeVolumePeristence:
                    case Constants.ToolType.TickPersist:
                        // For the persistence tools the window opens only when isSetAlertProp is
                        // true. Otherwise nothing is checked, and the method returns true.
                        if (isSetAlertProp)
                        {
                            ArbError = SetModifyAlertWindow(ae, alertTools, e, gAEntity, Math.Round(gtv, 2), false, lfc);
                        }
                        break;
                }

                // Any non-empty message coming back from the window counts as a failure. It is
                // shown to the user and the alert is rejected.
                if (!string.Equals(ArbError, string.Empty))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show(ArbError);
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                Logger.Logger.GetLogger().LogQueue(LogHelper.CreateLogMessage("Error ValidateToleranceRange : ", Convert.ToString(exc)));
                return false;
            }
        }

        private void UpdateLatestPriceOnimages(string strModifiedTime)
        {
            try
            {
                Logger.Logger.GetLogger().Log(LogHelper.CreateLogMessage("UpdateLatestPriceOnimages :  ", strModifiedTime));
                MarketWatchFeed.AddToMarketWatchFormat_Forex_Quotes(strModifiedTime, false);
            }
            catch (Exception exc)
            {
                Logger.Logger.GetLogger().LogQueue(LogHelper.CreateLogMessage("Error in UpdateLatestPriceOnimages : ", Convert.ToString(exc)));

            }

        }

        private void BuildBasicGraph(string SelectedExchange, string StrScripCode, int TimeInterval, WinFormChartConstant.Mode mode)
        {
            // Modes other than Default, Bond and HeikenAshi build nothing.
            if (mode == WinFormChartConstant.Mode.Default)
            {
                BuildBasicGraph(SelectedExchange, StrScripCode, TimeInterval, Constants.eAccessModule.MarketWatch);
            }
            else if (mode == WinFormChartConstant.Mode.Bond)
            {
                LoadNCDGraph(SelectedExchange, StrScripCode, TimeInterval);
            }
            else if (mode == WinFormChartConstant.Mode.HeikenAshi)
            {
                BuildBasicGraph(SelectedExchange, StrScripCode, TimeInterval, Constants.eAccessModule.HeikenAshiChart);
            }
        }

        private void PrepareIgniteTuple(Tuple<IgniteHitList, Constants.TradeRequestTranCode> combinedtupleData)
        {
            MainWindow.Reference.SendIgniteRequestForWindowShare(Constants.IGNITE + Constants.RequstSeperator, Tuple.Create(combinedtupleData.Item1, combinedtupleData.Item2));
        }

        private void ProceedPostTradeTabClick(Tuple<bool, string, string> proceedRequest, Constants.eAccessModule accessModule)
        {
            MainWindow.Reference.ProceedPostApiResult(Constants.POSTAPIResult + Constants.RequstSeperator, proceedRequest, accessModule);
        }

        /// <summary>
        /// Market depth is recoloured only when the depth link type is by scrip. The screener log
        /// image is redrawn in every case.
        /// </summary>
        private void ResetMarketDepth(GraphKey gk)
        {
            if (string.Equals(Settings.PropertyBag.MarketDepthLinkType, Constants.LinkByScrip))
            {
                Logger.Logger.GetLogger().Log(LogHelper.CreateLogMessage("ResetMarketDepth : ", Convert.ToString(gk)));
                MarketDepthUtility.RaiseMarketDepthEvent(MarketDepthUtility.SetRowColor(gk.Exchange, gk.Token, false));
            }
            MarketManager.DrawScreenerLogImage();
        }

        private void CloseConnectionForUnLinkScrip(GraphKey gk)
        {
            // The linked-graph update runs only while more than one chart is open. With a single
            // chart there is nothing else to relink.
            if (FeedServerExchanges.DicGraphCollection.Count > 1)
            {
                MainWindow.Reference.UpdateLinkedGraphsByScripCode(gk.Exchange, gk.Token);
            }
        }

        private void InvokeOrderWindow(OrderInfo orderInfo)
        {
            if (orderInfo.isValidOrdertype())
            {
                InvokeTradeWindow(orderInfo, true);
            }
        }

        /// <summary>
        /// Works like the linked-graph refresh but applies the tick to the container's active
        /// chart, always as a live update. A null key, a null container or a non-GraphContainer
        /// active chart leaves the price as it is.
        /// </summary>
        private void UpdatePriceOnImage(object obj, GraphKey key)
        {
            try
            {
                if (key == null) { return; }
                GraphBaseContainer graphBase = obj as GraphBaseContainer;
                if (graphBase == null) { return; }
                GraphContainer gi = graphBase.ActiveChart as GraphContainer;
                Tick objTick = GetTick(key.Exchange, key.Token);
                if (objTick != null)
                {
                    if (gi != null)
                    {
                        if (string.Equals(Convert.ToString(objTick.Exchange), gi.GraphKey.Exchange))
                        {
                            if (string.Equals(objTick.Token, gi.GraphKey.Token))
                            {
                                UpdateGraphPrice(gi, objTick, false);
                            }
                        }
                    }
                }
                else
                {
                    FeedServerExchanges roi = FeedServerExchanges;
                    MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                    objMarketWatchItem.Exchange = key.Exchange;
                    objMarketWatchItem.ExchangeToken = key.Token;
                    bool result = MarketWatchManager.UpdateGraphMessage(roi, objMarketWatchItem, true, Constants.TTModules.TradeTigerClient);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLogger().LogException(ex);
            }
        }

        /// <summary>
        /// Counts the open charts on the same exchange and token as gk. iScripCount also requires
        /// the same graph data type.
        /// </summary>
        private void SortLinkedGraphs(GraphKey gk, GraphKey tgtKey, GraphContainer ge)
        {
            try
            {
                int iExchCount = 0, iScripCount = 0;
                foreach (var item in FeedServerExchanges.DicGraphCollection)
                {
                    if (string.Equals(item.Value.GraphKey.Token, gk.Token))
                    {
                        if (string.Equals(item.Value.GraphKey.Exchange, gk.Exchange))
                        {
                            ++iExchCount;//iExchCount count for marketwatch changes  
                        }
                    }
                    if (string.Equals(item.Value.GraphKey.Token, gk.Token))
                    {
                        if (string.Equals(item.Value.GraphKey.Exchange, gk.Exchange))
                        {
                            if (GraphUtility.GetGraphType(item.Value.GraphKey) == GraphUtility.GetGraphType(gk))
                            {
                                ++iScripCount;
                            }
                        }
                    }
                }
                // An exchange count of exactly one means this is the only chart on the scrip. The
                // feed entry is then updated with false, where the other calls pass true, and the
                // chart view is reset.
                if (iExchCount == 1)
                {
                    FeedServerExchanges roi = FeedServerExchanges;
                    MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                    objMarketWatchItem.Exchange = gk.Exchange;
                    objMarketWatchItem.ExchangeToken = gk.Token;
                    bool result = MarketWatchManager.UpdateGraphMessage(roi, objMarketWatchItem, false, Constants.TTModules.TradeTigerClient);
                    EventsRaisers.Instance.RaiseResetGraphView(gk);
                }
                // When another chart of the same type shares the scrip, its link tools are cleared
                // and the depth subscription for tgtKey is removed. The tools linked to the target
                // key are then attached to ge.
                if (iScripCount > 0)
                {
                    EventHandlerManager.GetInstance().RemoveAllLinkToolsInCollection(ge, gk, false, null);
                    RemoveScripFromMarketdepthSubscribe(tgtKey);
                    ge.SetLinkedTools(EventHandlerManager.GetInstance().GetLinkedTools(ge, tgtKey));
                }


            }
            catch (Exception ex)
            {
                Logger.Logger.GetLogger().LogQueue(LogHelper.CreateLogMessage("Error in SortLinkedGraphs : ", Convert.ToString(ex)));
            }
        }

        private void OptionCallTransaction(Tuple<XltOptCall, Constants.TradeRequestTranCode> combinedtupleData)
        {
            MainWindow.Reference.CallAPIForWindowShare(Constants.OptioncallMessageQueue + Constants.RequstSeperator, combinedtupleData);
        }
    }
}
