/*
 * Builds chart zone tools from Ignite zone records and fills order details from the tools already
 * drawn on this chart. GetIgniteHLToolLists empties the shared lstTools and refills it through the
 * hit-list overload of GetToolFromIgniteData. It then gathers the matching trade alerts from
 * LatestToolHolder and hands both lists to TimeSeriesBinding for drawing. Each tool that is built
 * increments GraphToolIndex, which also forms the tag of tools that have no background color.
 * FetchOrderInfo reads buy, sell and target-2 Fibonacci tools from lstTools to fill stop-loss and
 * target prices. CheckAdvanceOrderForSpecialUser allows or blocks advanced orders by user type and
 * shows a message box when it blocks one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite;
using OrderType = Pelralix.TradeTiger.Global.Constants.OrderType;
using OrderTradeType = Pelralix.TradeTiger.Global.Constants.OrderTradeType;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Turns one zone-detail record into a ZoneRectangleNew. A record with action 2 gives null,
        /// so no tool is made for it. If any step throws, the error is logged and the tool built so
        /// far is returned, which is the default instance when the constructor call did not finish.
        /// </summary>
        private ITool GetToolFromIgniteData(IgniteDSZoneDetail son)
        {
            if (son.action == 2)
            {
                return null;
            }
            // Created before the try block so the catch handler can return a non-null tool even
            // when construction fails part way.
            ZoneRectangleNew htool = new ZoneRectangleNew();
            try
            {
                string tagValue = string.Empty;
                // With a background color, the tag joins the decimal digits of the three numbers;
                // for example background 255, border 0 and action 1 give "25501". Without one, the
                // tag is IgniteDrawingFormat followed by GraphToolIndex, read before this method
                // increments it.
                if (son.backgroundColor != 0)
                {
                    tagValue = son.backgroundColor + "" + son.borderColor + "" + son.action;
                }
                else
                {
                    tagValue = Constants.IgniteDrawingFormat + GraphToolIndex;
                }

                string bar1DateTime;
                string bar1DateValue;
                int bar1Position;

                string bar2DateTime;
                string bar2DateValue;
                int bar2Position;

                string[] zoneDsSplitChar;
                string zone_ds_itemHighLow;
                string zone_Ds_itemLow;
                string zone_Ds_itemHigh;

                // The time is moved to local time and formatted with DateTimeFormatCustomNew for
                // the bar lookup. The date value is taken from the Date of the unconverted time.
                bar1DateTime = son.bar1time.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew);
                bar1DateValue = son.bar1time.Date.ToString();
                bar1Position = GetBarPosition(bar1DateTime.Trim(), bar1DateValue);

                bar2DateTime = son.bar2time.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew);
                bar2DateValue = son.bar2time.Date.ToString();
                bar2Position = GetBarPosition(bar2DateTime.Trim(), bar1DateValue);

                // The helper returns the high and low as text joined by '-'. The split result is
                // reused by both branches below.
                zone_ds_itemHighLow = Utility.ZrecGetZoneDmHiLowChangeLog(son.zone_dm_value);
                zoneDsSplitChar = zone_ds_itemHighLow.Split(new[] { '-' });

                zone_Ds_itemHigh = string.Empty;
                zone_Ds_itemLow = string.Empty;
                // The pair is taken apart only when the text has a dash and more than one
                // character. For example, "H-L" gives high "H" and low "L", and "H-" gives an
                // empty low. A lone "-" falls to the else branch.
                if (zone_ds_itemHighLow.Length > 1 && zone_ds_itemHighLow.Contains("-"))
                {
                    zone_Ds_itemHigh = zoneDsSplitChar.ElementAt(0);
                    zone_Ds_itemLow = zoneDsSplitChar.ElementAt(1);
                }
                else
                {
                    // A text that matches a DailyIntervals enum name fills both high and low. Any
                    // other text without a dash becomes the high, and the low is set to NA.
                    zone_Ds_itemHigh = Enum.GetNames(typeof(Constants.DailyIntervals)).Contains(zone_ds_itemHighLow) ? zone_ds_itemHighLow : zoneDsSplitChar.ElementAt(0);
                    zone_Ds_itemLow = Enum.GetNames(typeof(Constants.DailyIntervals)).Contains(zone_ds_itemHighLow) ? zone_ds_itemHighLow : Constants.NA;
                }

                // An exact match on alert_on selects the running high-low settings, and the tool
                // is named from RunningHighLowToolIndex + 1. Any other value uses the zone
                // settings and ZoneToolIndex + 1. Neither index is changed here.
                if (son.alert_on == Constants.TradeAlertRunningHighLowCapital)
                {
                    // Convert.ToInt64 parses the formatted exchange time, so
                    // DateTimeFormatCustomNew must give digits only. Otherwise a FormatException
                    // is caught below. The price difference is rounded to a whole number, so 105.6
                    // and 100.2 give 5.
                    htool = new ZoneRectangleNew(tagValue, Convert.ToInt64(Constants.ExchangeTime.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew)), zone_Ds_itemLow, Constants.IgniteDrawingFormat + (RunningHighLowToolIndex + 1), ZoneToolSettings.Current.RunningHighLowBorderWidth, ZoneToolSettings.Current.RunningHighLowOpacity, ZoneToolSettings.Current.RunningHighLowColor, true, bar1Position, bar2Position, son.mvalue1, son.mvalue2, Constants.Tool, zone_Ds_itemHigh, zone_Ds_itemLow, Math.Round(son.mvalue1 - son.mvalue2), Math.Round(GetBarValue(bar1Position) - GetBarValue(bar2Position)), bar1DateValue, bar2DateValue, bar1DateTime, bar2DateTime, ZoneToolSettings.Current.RunningHighLowShowHigh, ZoneToolSettings.Current.RunningHighLowShowLow, ZoneToolSettings.Current.RunningHighLowShowDifference, ZoneToolSettings.Current.RunningHighLowShowBarDifference, ZoneToolSettings.Current.RunningHighLowShowDates, ZoneToolSettings.Current.RunningHighLowExtendLeft, ZoneToolSettings.Current.RunningHighLowExtendRight, false, ZoneToolSettings.Current.RunningHighLowLocked, bar1Position, bar2Position, son.mvalue1, son.mvalue2, bar1DateTime, bar2DateTime, bar1DateValue, bar2DateValue, GraphInstance.ToString(), false, Constants.NA, Constants.NA, true);
                    // Alerts starts with the tool's own Id. The checks after the branches then add
                    // the chart interval without creating duplicates.
                    htool.Alerts = new List<string> { htool.Id };
                    htool.ToolType = Constants.ZoneRectangleNew;
                    // GraphToolIndex goes up only after the constructor returns, so a failed
                    // construction leaves it unchanged.
                    GraphToolIndex = GraphToolIndex + 1;
                }
                else
                {
                    htool = new ZoneRectangleNew(tagValue, Convert.ToInt64(Constants.ExchangeTime.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew)), GraphKey.Interval, Constants.IgniteDrawingFormat + (ZoneToolIndex + 1), ZoneToolSettings.Current.ZoneBorderWidth, ZoneToolSettings.Current.ZoneOpacity, ZoneToolSettings.Current.ZoneColor, true, bar1Position, bar2Position, son.mvalue1, son.mvalue2, Constants.Tool, zone_Ds_itemHigh, zone_Ds_itemLow, Math.Round(son.mvalue1 - son.mvalue2), Math.Round(GetBarValue(bar1Position) - GetBarValue(bar2Position)), bar1DateValue, bar2DateValue, bar1DateTime, bar2DateTime, ZoneToolSettings.Current.ZoneShowHigh, ZoneToolSettings.Current.ZoneShowLow, ZoneToolSettings.Current.ZoneShowDifference, ZoneToolSettings.Current.ZoneShowBarDifference, ZoneToolSettings.Current.ZoneShowDates, ZoneToolSettings.Current.ZoneExtendLeft, ZoneToolSettings.Current.ZoneExtendRight, false, ZoneToolSettings.Current.ZoneLocked, bar1Position, bar2Position, son.mvalue1, son.mvalue2, bar1DateTime, bar2DateTime, bar1DateValue, bar2DateValue, GraphInstance.ToString(), false, Constants.NA, Constants.NA, true);
                    htool.Alerts = new List<string> { htool.Id };
                    htool.ToolType = Constants.ZoneRectangleNew;
                    GraphToolIndex = GraphToolIndex + 1;
                }

                // Each entry is added only if it is absent, so Alerts holds the chart interval and
                // the tool Id at most once each.
                if (!htool.Alerts.Contains(GraphKey.Interval))
                {
                    htool.Alerts.Add(GraphKey.Interval);
                }
                if (!htool.Alerts.Contains(htool.Id))
                {
                    htool.Alerts.Add(htool.Id);
                }

                return htool;
            }
            catch (Exception ex)
            {
                // Logs at Info level and returns whatever htool holds at that moment. The caller
                // cannot tell this apart from a successful build.
                LogClient.Info(GeneralEvents.Reference, this, Constants.SomeThingWrong + ex.ToLogStr());
                return htool;
            }
        }

        /// <summary>
        /// Rebuilds lstTools from an Ignite hit list and draws it along with this chart's trade
        /// alerts. With a null list, lstTools is left as it was and is returned unchanged.
        /// </summary>
        public List<ITool> GetIgniteHLToolLists(IgniteHitList igHL)
        {
            try
            {
                if (igHL != null)
                {
                    // Clearing removes every earlier tool, including the Fibonacci tools that
                    // FetchOrderInfo reads, before the hit list is converted.
                    lstTools.Clear();
                    // Details are reached by index through ElementAt. Null results, from hits with
                    // action 2, are left out of the list.
                    for (int i = 0; i < igHL.hitListDetails.Count(); i++)
                    {
                        var tool = GetToolFromIgniteData(igHL.hitListDetails.ElementAt(i));
                        if (tool != null)
                            lstTools.Add(tool);
                    }

                    List<ITradeAlertNew> liNewTradeAlert = new List<ITradeAlertNew>();

                    try
                    {
                        // Existing indicator drawings for this graph key are cleared before the
                        // alerts are gathered and drawn again.
                        TimeSeriesBinding.TimeSeriesCleanDrawingIndicators(_graphKey, this);
                        if (LatestToolHolder.liTool != null)
                        {
                            // For each held alert, its AlertList is scanned until the first entry
                            // whose TradeAlert matches. The alert is then added once, and the
                            // break moves on to the next alert.
                            foreach (var tradealert in LatestToolHolder.liTool)
                            {
                                foreach (var almDetails in tradealert.AlertList)
                                {
                                    if (almDetails.TradeAlert != null)
                                    {
                                        // This is the graph key of the alert entry, not of this
                                        // chart. The chart's own key is read through GraphKey.
                                        var tradeAlert = almDetails.TradeAlert.GraphKey;

                                        if (!tradealert.ShowLTP)
                                        {
                                            // Without ShowLTP, the symbol must match the chart and
                                            // the interval must match the entry's interval. The
                                            // instance id must also match this chart instance.
                                            if (GraphKey.Symbol == tradeAlert.Symbol && tradealert.Interval == tradeAlert.Interval && tradealert.InstanceId == GraphInstance.ToString())
                                            {
                                                liNewTradeAlert.Add(tradealert);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // With ShowLTP, the chart interval need only be one of
                                            // the alert's Intervals. The break stops after the
                                            // first matching entry, so the alert is added only
                                            // once.
                                            if (GraphKey.Symbol == tradeAlert.Symbol)
                                                if (tradealert.Intervals.Contains(GraphKey.Interval))
                                                    if (tradealert.InstanceId == GraphInstance.ToString())
                                                    {
                                                        liNewTradeAlert.Add(tradealert);
                                                        break;
                                                    }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        // Both handlers log the same message and do not rethrow. Any alerts
                        // gathered before the failure are still drawn below.
                        LogClient.Info(GeneralEvents.Reference, this, ErrMsg.ExMsg("Adding trade alerts drawings", ex.GetType(), Constants.ErrorMsg, ex.ToLogStr()));
                    }
                    catch (Exception ex)
                    {
                        LogClient.Info(GeneralEvents.Reference, this, ErrMsg.ExMsg("Adding trade alerts drawings", ex.GetType(), Constants.ErrorMsg, ex.ToLogStr()));
                    }
                    // Runs even after an alert-gathering failure, using the rebuilt tools and
                    // whatever alerts were collected.
                    TimeSeriesBinding.TimeSeriesDrawAlertInstance(this, lstTools, liNewTradeAlert);
                }
            }
            catch (Exception ex)
            {
                // An exception during conversion leaves lstTools partly filled. That partial list
                // is still returned.
                LogClient.Info(GeneralEvents.Reference, this, Constants.SomeThingWrong + ex.ToLogStr());

            }
            // Returns the lstTools field itself, not a copy. A later rebuild that clears it also
            // changes what the caller holds.
            return lstTools;
        }


        /// <summary>
        /// Turns one hit-list detail into a ZoneRectangleNew, in the same way as the zone-detail
        /// overload. The differences are that a type string is passed to the constructor, alert_on
        /// is matched as a substring, and the price difference keeps four decimals. Action 2 gives
        /// null, and an exception returns the tool built so far.
        /// </summary>
        private ITool GetToolFromIgniteData(IgniteHitListDetail hit)
        {
            if (hit.action == 2)
            {
                return null;
            }
            ZoneRectangleNew htool = new ZoneRectangleNew();
            try
            {
                string tagValue = string.Empty;

                if (hit.backgroundColor != 0)
                {
                    // Same tag rule as the other overload: joined color and action digits, or
                    // IgniteDrawingFormat plus the current GraphToolIndex.
                    tagValue = hit.backgroundColor + "" + hit.borderColor + "" + hit.action;
                }
                else
                {
                    tagValue = Constants.IgniteDrawingFormat + GraphToolIndex;
                }

                var zone_dm_value = Utility.ZrecGetZoneDmHiLowChangeLog(hit.zone_dm_value);
                string zone_ds_itemHigh = string.Empty;
                string zone_ds_itemLow = string.Empty;
                string type = string.Empty;

                // The type passed to the constructor is the low part when the text splits, and the
                // whole text otherwise. For example, "H-L" gives type "L", while "X" gives high
                // "X", low NA and type "X".
                if (zone_dm_value.Length > 1 && zone_dm_value.Contains("-"))
                {
                    zone_ds_itemHigh = zone_dm_value.Split(new[] { '-' }).ElementAt(0);
                    zone_ds_itemLow = zone_dm_value.Split(new[] { '-' }).ElementAt(1);
                    type = zone_ds_itemLow;
                }
                else
                {
                    zone_ds_itemHigh = zone_dm_value.Split(new[] { '-' }).ElementAt(0);
                    zone_ds_itemLow = Constants.NA;
                    type = zone_ds_itemHigh;
                }

                string bar1DateTime;
                string bar1DateValue;
                int bar1Position;

                bar1DateTime = hit.bar1time.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew);
                bar1DateValue = hit.bar1time.Date.ToString();
                bar1Position = GetBarPosition(bar1DateTime.Trim(), bar1DateValue);

                string bar2DateTime;
                string bar2DateValue;
                int bar2Position;

                bar2DateTime = hit.bar2time.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew);
                bar2DateValue = hit.bar2time.Date.ToString();
                bar2Position = GetBarPosition(bar2DateTime.Trim(), bar1DateValue);

                // A substring match, so any alert_on text that contains the running high-low
                // constant selects the running high-low settings.
                if (hit.alert_on.Contains(Constants.TradeAlertRunningHighLowCapital))
                {
                    // The zone prices are cast to float. Their difference is rounded to four
                    // decimals, so 101.23456 minus 100.1 gives 1.1346, while the bar-value
                    // difference is rounded to a whole number.
                    htool = new ZoneRectangleNew(tagValue, Convert.ToInt64(Constants.ExchangeTime.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew)), type, Constants.IgniteDrawingFormat + (RunningHighLowToolIndex + 1), ZoneToolSettings.Current.RunningHighLowBorderWidth, ZoneToolSettings.Current.RunningHighLowOpacity, ZoneToolSettings.Current.RunningHighLowColor, true, bar1Position, bar2Position, (float)hit.mvalue1, (float)hit.mvalue2, Constants.Tool, zone_ds_itemHigh, zone_ds_itemLow, (float)Utility.RoundOfUptoFourDecimal(hit.mvalue1 - hit.mvalue2), Math.Round(GetBarValue(bar1Position) - GetBarValue(bar2Position)), bar1DateValue, bar2DateValue, bar1DateTime, bar2DateTime, ZoneToolSettings.Current.RunningHighLowShowHigh, ZoneToolSettings.Current.RunningHighLowShowLow, ZoneToolSettings.Current.RunningHighLowShowDifference, ZoneToolSettings.Current.RunningHighLowShowBarDifference, ZoneToolSettings.Current.RunningHighLowShowDates, ZoneToolSettings.Current.RunningHighLowExtendLeft, ZoneToolSettings.Current.RunningHighLowExtendRight, false, ZoneToolSettings.Current.RunningHighLowLocked, bar1Position, bar2Position, (float)hit.mvalue1, (float)hit.mvalue2, bar1DateTime, bar2DateTime, bar1DateValue, bar2DateValue, GraphInstance.ToString(), false, Constants.NA, Constants.NA, true);
                    GraphToolIndex = GraphToolIndex + 1;
                }
                else
                {
                    htool = new ZoneRectangleNew(tagValue, Convert.ToInt64(Constants.ExchangeTime.ToLocalTime().ToString(StaticConstants.DateTimeFormatCustomNew)), type, Constants.IgniteDrawingFormat + (ZoneToolIndex + 1), ZoneToolSettings.Current.ZoneBorderWidth, ZoneToolSettings.Current.ZoneOpacity, ZoneToolSettings.Current.ZoneColor, true, bar1Position, bar2Position, (float)hit.mvalue1, (float)hit.mvalue2, Constants.Tool, zone_ds_itemHigh, zone_ds_itemLow, (float)Utility.RoundOfUptoFourDecimal(hit.mvalue1 - hit.mvalue2), Math.Round(GetBarValue(bar1Position) - GetBarValue(bar2Position)), bar1DateValue, bar2DateValue, bar1DateTime, bar2DateTime, ZoneToolSettings.Current.ZoneShowHigh, ZoneToolSettings.Current.ZoneShowLow, ZoneToolSettings.Current.ZoneShowDifference, ZoneToolSettings.Current.ZoneShowBarDifference, ZoneToolSettings.Current.ZoneShowDates, ZoneToolSettings.Current.ZoneExtendLeft, ZoneToolSettings.Current.ZoneExtendRight, false, ZoneToolSettings.Current.ZoneLocked, bar1Position, bar2Position, (float)hit.mvalue1, (float)hit.mvalue2, bar1DateTime, bar2DateTime, bar1DateValue, bar2DateValue, GraphInstance.ToString(), false, Constants.NA, Constants.NA, true);
                    GraphToolIndex = GraphToolIndex + 1;
                }
                // Set after either branch. Alerts here is not seeded with the Id, so the two
                // checks below add the interval and then the Id, each only if absent.
                htool.ToolType = Constants.ZoneRectangleNew;
                if (!htool.Alerts.Contains(GraphKey.Interval))
                {
                    htool.Alerts.Add(GraphKey.Interval);
                }
                if (!htool.Alerts.Contains(htool.Id))
                {
                    htool.Alerts.Add(htool.Id);
                }
                return htool;
            }
            catch (Exception ex)
            {
                // Logs the failure and returns htool. This may be the default instance when the
                // constructor or time parsing threw.
                LogClient.Info(GeneralEvents.Reference, this, Constants.SomeThingWrong + ex.ToLogStr());
                return htool;
            }
        }

        /// <summary>
        /// Returns true when the current user may place an advanced order. User None is refused
        /// without a message. Users not listed in the switch are always allowed. The properties
        /// text is put at the start of the refusal message. Any exception is logged and treated as
        /// a refusal.
        /// </summary>
        private static bool CheckAdvanceOrderForSpecialUser(string properties)
        {
            try
            {
                switch (HelperCommon.CurrUser)
                {
                    case Constants.User.None:
                        return false;
                    // Disctrade is refused only when advance orders are disabled in the persisted
                    // user data and the order window product is not a normal product according to
                    // settings.
                    case Constants.User.Disctrade:
                        if (!UserPersistanceData.GetUserPersistance().IsAdvanceOrderEnabled
                            && HelperCommon.IsNotNrmlProdBasedOnSettings(HelperCommon.GetProdInOrderWindowValue()))
                        {
                            // The box offers only OK, so its result does not affect the outcome,
                            // which is always false here.
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result =
                                HelperCommon.CustomMessageBox(
                                    properties + " " + Strings.AdvancedOrderIsOnlyAvailableForEQ,
                                    Strings.PelraLixLimited, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                        break;
                    case Constants.User.Active:
                        // Active users are checked against HelperCommon.OrderWindowProduct, while
                        // the other user types read the product through GetProdInOrderWindowValue.
                        if (HelperCommon.IsNotNrmlProdBasedOnSettings(HelperCommon.OrderWindowProduct))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result =
                                HelperCommon.CustomMessageBox(
                                    properties + " " + Strings.AdvancedOrdersNotAllowed,
                                    Strings.PelraLixLimited, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                        break;
                    // Freedom is refused on the product check alone, with no check of the
                    // persisted advance-order setting.
                    case Constants.User.Freedom:
                        if (HelperCommon.IsNotNrmlProdBasedOnSettings(HelperCommon.GetProdInOrderWindowValue()))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result =
                                HelperCommon.CustomMessageBox(
                                    properties + " " + Strings.AdvancedOrderIsOnlyAvailableForEQ,
                                    Strings.PelraLixLimited, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogClient.Info(GeneralEvents.Reference, null, ErrMsg.ExMsg("Error CheckAdvanceOrderForSpecialUser: ", ex.GetType(), Constants.ErrorMsg, ex.ToFormattedString()));
                return false;
            }
        }

        /// <summary>
        /// Builds the order details for a trade type from this chart's data and Fibonacci tools.
        /// Fields are filled only for the listed trade types and only while this control has focus;
        /// otherwise an empty OrderInfo is returned. Any exception, for example from an empty time
        /// series or a failed cast, is logged and gives null, so callers must handle both results.
        /// </summary>
        public OrderInfo FetchOrderInfo(OrderType orderType, OrderTradeType orderTradeType)
        {
            try
            {
                // Both paths use "G29", which prints up to 29 significant digits with no trailing
                // zeros, so 120.50 prints as "120.5".
                string currencyFormat = "G29";
                if (iscurrency)
                {
                    currencyFormat = "G29";
                }
                OrderInfo orderInfo = new OrderInfo();
                switch (orderTradeType)
                {
                    case OrderTradeType.Buy:
                    case OrderTradeType.Sell:
                    case OrderTradeType.Cover:
                    case OrderTradeType.Exit:
                    case OrderTradeType.ClosePosition:
                    case OrderTradeType.ReversePosition:
                    case OrderTradeType.CancelOrder:
                        if (this.HasFocus)
                        {

                            Target1New buyTool = null;
                            Target1New sellTool = null;
                            Target1New target2tool = null;

                            orderInfo.SelectedInterval = StaticConstants.ConvertMinuteValuesToString(this.GraphKey);
                            orderInfo.Symbol = this.GraphKey.Symbol;
                            orderInfo.ScriptCode = this.ScriptCode;
                            orderInfo.Exchange = Constants.GetExchangeAsPerAppName(orderInfo.Exchange);
                            orderInfo.OrderType = orderType;
                            orderInfo.OrderTradeType = orderTradeType;
                            // Last() throws on an empty running series, which sends control to the
                            // catch and makes the method return null.
                            orderInfo.LastPrice = LocalRunningTimeSeriesData.GetTimeSeriesAsList(GraphTimeSeriessManager.GetGraphCalcIdentifer(this.GraphCalcKey)).Last().Close.ToString();
                            orderInfo.Max = this.GraphBarMaxPrice.ToString();
                            orderInfo.Min = this.GraphBarMinPrice.ToString();

                            // Only the first tool of each Fibonacci type is used. The cast to
                            // Target1New throws if that tool is another type, and the method then
                            // returns null.
                            if (lstTools.Count(tool => tool.Type.Equals(StaticConstants.BuyFibonacci)) > 0)
                            {
                                buyTool =
                                    (Target1New)lstTools.FirstOrDefault(
                                        ks => ks.Type.Equals(StaticConstants.BuyFibonacci));
                            }

                            if (lstTools.Count(tool => tool.Type.Equals(StaticConstants.SellFibonacci)) > 0)
                            {
                                sellTool =
                                    (Target1New)
                                    lstTools.FirstOrDefault(ks => ks.Type.Equals(StaticConstants.SellFibonacci));
                            }

                            if (lstTools.Count(tool => tool.Type.Equals(StaticConstants.FibonacciTarget2)) > 0)
                            {
                                target2tool = (Target1New)lstTools.FirstOrDefault(ks => ks.Type.Equals(StaticConstants.FibonacciTarget2));
                            }

                            // With a sell tool, its value is always the stop-loss trigger, and the
                            // other tools decide the target and limit. For example, with buy 120,
                            // sell 95 and target-2 140 on a Sell order: Target1 is NA, Target2 is
                            // "140", the limit is "120" and the trigger is "95".
                            if (sellTool != null)
                            {
                                if ((buyTool == null) && (target2tool == null))
                                {
                                    orderInfo.StopLossTriggerPrice = sellTool.Value.ToString(currencyFormat);
                                    orderInfo.Target1 = Constants.NA;
                                    orderInfo.StopLossLimitPrice = Constants.NA;
                                }
                                // With buy and sell tools only, a Buy order takes the buy value as
                                // Target1. Every other trade type uses it as the stop-loss limit
                                // price.
                                if ((buyTool != null) && (target2tool == null))
                                {
                                    if (orderTradeType == OrderTradeType.Buy)
                                    {
                                        orderInfo.Target1 = buyTool.Value.ToString(currencyFormat);
                                        orderInfo.StopLossLimitPrice = Constants.NA;
                                    }
                                    else
                                    {
                                        orderInfo.Target1 = Constants.NA;
                                        orderInfo.StopLossLimitPrice = buyTool.Value.ToString(currencyFormat);
                                    }
                                    orderInfo.StopLossTriggerPrice = sellTool.Value.ToString(currencyFormat);
                                }
                                // With sell and target-2 tools only, Target2 is set and Target1 is
                                // NA. The stop-loss limit price is left unset.
                                if ((target2tool != null) && (buyTool == null))
                                {
                                    orderInfo.StopLossTriggerPrice = sellTool.Value.ToString(currencyFormat);
                                    orderInfo.Target1 = Constants.NA;
                                    orderInfo.Target2 = target2tool.Value.ToString(currencyFormat);
                                }

                                if ((buyTool != null) && (sellTool != null) && (target2tool != null))
                                {
                                    // With all three tools, Buy and Cover use the buy value as
                                    // Target1. Every other trade type marks Target1 NA and uses
                                    // the buy value as the stop-loss limit.
                                    if (orderTradeType == OrderTradeType.Buy || orderTradeType == OrderTradeType.Cover)
                                    {
                                        orderInfo.Target1 = buyTool.Value.ToString(currencyFormat);
                                        orderInfo.Target2 = target2tool.Value.ToString(currencyFormat);
                                        orderInfo.StopLossTriggerPrice = sellTool.Value.ToString(currencyFormat);
                                    }
                                    else
                                    {
                                        orderInfo.Target1 = Constants.NA;
                                        orderInfo.Target2 = target2tool.Value.ToString(currencyFormat);
                                        orderInfo.StopLossLimitPrice = buyTool.Value.ToString(currencyFormat);
                                        orderInfo.StopLossTriggerPrice = sellTool.Value.ToString(currencyFormat);
                                    }
                                }
                            }

                            // With no Fibonacci tool, the stop-loss comes from GetSLForRR, which
                            // receives the partly filled orderInfo. A buy or target-2 tool with no
                            // sell tool sets no price in either block.
                            if (target2tool == null && sellTool == null && buyTool == null)
                            {
                                orderInfo.StopLossTriggerPrice = Convert.ToString(GetSLForRR(orderInfo));
                                orderInfo.Target1 = Constants.NA;
                                orderInfo.StopLossLimitPrice = Constants.NA;
                            }

                            // Runs after the tool-based values, so its results override them.
                            // Cover and ClosePosition reset every price to NA and recompute the
                            // stop-loss when their flag is off. Buy, Sell and Exit only recompute
                            // the stop-loss when their flag is on, keeping the targets.
                            // ReversePosition and CancelOrder are left as set above.
                            switch (orderTradeType)
                            {
                                case OrderTradeType.Cover:
                                    if (!CoverOrderEnabled)
                                    {
                                        orderInfo.StopLossTriggerPrice = Convert.ToString(GetSLForRR(orderInfo));
                                        orderInfo.Target1 = Constants.NA;
                                        orderInfo.StopLossLimitPrice = Constants.NA;
                                        orderInfo.Target2 = Constants.NA;
                                    }
                                    break;
                                case OrderTradeType.ClosePosition:
                                    // ClosePosition depends on BuyOrderEnabled, not on a flag of
                                    // its own.
                                    if (!BuyOrderEnabled)
                                    {
                                        orderInfo.StopLossTriggerPrice = Convert.ToString(GetSLForRR(orderInfo));
                                        orderInfo.Target1 = Constants.NA;
                                        orderInfo.StopLossLimitPrice = Constants.NA;
                                        orderInfo.Target2 = Constants.NA;
                                    }
                                    break;
                                case OrderTradeType.Buy:
                                    if (BuyOrderEnabled)
                                    {
                                        orderInfo.StopLossTriggerPrice = Convert.ToString(GetSLForRR(orderInfo));
                                    }
                                    break;
                                case OrderTradeType.Sell:
                                case OrderTradeType.Exit:
                                    // Sell and Exit depend on CoverOrderEnabled. When it is on,
                                    // only the stop-loss trigger is replaced; targets and limit
                                    // stay as the tools set them.
                                    if (CoverOrderEnabled)
                                    {
                                        orderInfo.StopLossTriggerPrice = Convert.ToString(GetSLForRR(orderInfo));
                                    }
                                    break;
                            }
                        }
                        break;
                }
                return orderInfo;
            }
            catch (Exception ex)
            {
                // Logs and returns null rather than a partly filled OrderInfo.
                LogClient.Info(GeneralEvents.Reference, this, "FetchOrderInfo Crash" + ex.ToLogStr());
                return null;
            }
        }
    }
}
