/*
 * Merges alert-bearing chart tools received from a server into the tools already loaded for a
 * chart, drawing the ones that are new. FetchSerializeAlertTools walks the incoming list once and
 * compares each item against toolList, first by ScripCd and then by a per-type key. An existing
 * match may be given the incoming alerts; a missing one is drawn on the GraphContainer, added to
 * toolList and numbered from the container's ChartCount. Zone tools also trigger rebuilding of a
 * range tool from target tools and removal of zones for other exchanges from the container's
 * lstTools.
 */
using Pelralix.TradeTiger.Ignite;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    #region LatestToolHolder
    public partial class LatestToolHolder : List<ITool>
    {
        /// <summary>
        /// Each item in liTool ends in one of three ways: it is ignored, its alerts are handed to
        /// an existing tool of the same kind, or it is drawn and added to toolList. ChartCount is
        /// read to build each new tool's info tag and then raised by one. Drawn range tools go only
        /// into oGraphContainer.lstTools, not toolList. Items are handled in list order, so a tool
        /// added for one item can match a later item.
        /// </summary>
        public static void FetchSerializeAlertTools(GraphContainer oGraphContainer, List<ITool> toolList, List<ITradeAlertNew> liTool)
        {
            #region Add HortiLinealert from Server
            // Any exception ends the whole loop. Items handled before it stay drawn and added, and
            // the rest of liTool is not processed. The exception is only logged.
            try
            {
                // Passed unchanged to every DrawTool call in this method, so each tool drawn here
                // is drawn as a server-loaded tool.
                bool isFromServer = true;
                foreach (ITradeAlertNew trade in liTool)
                {
                    // Rebuilt from toolList on every pass, so it reflects whatever earlier passes
                    // added. Only tools of the same ScripCd are candidates for matching.
                    List<ITradeAlertNew> tradeAlertList = toolList.OfType<ITradeAlertNew>().Where(x => x.ScripCd == trade.ScripCd).ToList();
                    // The bar size and unit come from the first alert's Symbol, so an item whose
                    // Alerts is null or empty throws here and ends the loop through the catch.
                    GraphKey trKey = GraphKey.Parse(trade.Alerts[0].Symbol);
                    // A tool whose bar size or unit differs from the chart is skipped; the tools
                    // after it are still loaded.
                    if (oGraphContainer.GetGraphKey().BarSize != trKey.BarSize || oGraphContainer.GetGraphKey().BarUnit != trKey.BarUnit)
                        continue;
                    // When no UserId arrived, UserId takes the bar unit and AlertId takes the bar
                    // size. That AlertId is then the key the line and target cases match on, and
                    // zones are matched against the same two chart values further down.
                    if (string.IsNullOrEmpty(trade.UserId))
                    {
                        trade.UserId = trKey.BarUnit;
                        trade.AlertId = trKey.BarSize;
                    }
                    // A continue inside this switch moves on to the next item in liTool. A break
                    // only leaves the switch. Tool types with no case here are ignored.
                    switch (trade.ToolType)
                    {
                        #region Price Alert
                        case Constants.ToolType.pricealert:
                            // This direct cast throws if a pricealert item is not a
                            // HorizontalLineNew, and the catch then stops the remaining items.
                            HorizontalLineNew pricealert = (HorizontalLineNew)trade;
                            if (pricealert != null)
                            {
                                // An existing price line counts as the same tool when both AlertId
                                // and ClientID are equal.
                                List<HorizontalLineNew> plist = tradeAlertList.OfType<HorizontalLineNew>().Where(x => x.AlertId == pricealert.AlertId && x.ClientID == pricealert.ClientID).ToList();
                                if (plist != null)
                                {
                                    if (plist.Count > 0)
                                    {
                                        HorizontalLineNew price = plist.FirstOrDefault();

                                        // Merging happens only when the existing tool has alerts
                                        // and their count differs from the incoming count. If the
                                        // existing tool has 2 alerts and the item has 3, all 3
                                        // incoming alerts are passed on, not just the extra one.
                                        // Equal counts are treated as already in sync, and the
                                        // item is skipped.
                                        if (price.Alerts == null || price.Alerts.Count == trade.Alerts.Count)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            // The alerts are loaded into the existing tool, and
                                            // the incoming item is not drawn or added.
                                            foreach (AlertList oAlert in trade.Alerts)
                                            {
                                                price.LoadPriceAlertFromServer(oAlert);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The tag is built from the counter before it is raised.
                                        // With ChartCount at 3 the tool is tagged "priceAlert3"
                                        // and the counter becomes 4, so every tool drawn here gets
                                        // its own suffix.
                                        trade.info = "priceAlert" + oGraphContainer.ChartCount;
                                        oGraphContainer.DrawTool(trade, isFromServer);
                                        toolList.AddTool(trade);
                                        oGraphContainer.ChartCount += 1;
                                    }
                                }
                            }
                            break;
                        #endregion
                        #region RetraceMent Line
                        case Constants.ToolType.retracementline:
                            // Unlike the other line tools, a retracement matches on the symbol's
                            // exchange code alone. Any retracement of the same ScripCd on that
                            // exchange counts as the existing tool, whatever its AlertId or
                            // ClientID.
                            List<ReTracementLineNew> retraceList = tradeAlertList.OfType<ReTracementLineNew>().Where(x => x.Symbol.ExchangeCode == trade.Symbol.ExchangeCode).ToList();

                            if (retraceList != null)
                            {
                                if (retraceList.Count > 0)
                                {
                                    ReTracementLineNew retList = retraceList.FirstOrDefault();

                                    // Uses the same merge rule as price lines: skip when the
                                    // existing alerts are null or equal in count, otherwise load
                                    // every incoming alert.
                                    if (retList.Alerts == null || retList.Alerts.Count == trade.Alerts.Count)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        foreach (AlertList oAlert in trade.Alerts)
                                        {
                                            retList.LoadRetraceMentAlertFromServer(oAlert);
                                        }
                                    }
                                }
                                else
                                {
                                    // New retracements share the "priceAlert" tag prefix with
                                    // every other line and zone tool.
                                    trade.info = "priceAlert" + oGraphContainer.ChartCount;
                                    oGraphContainer.DrawTool(trade, isFromServer);
                                    toolList.AddTool(trade);
                                    oGraphContainer.ChartCount += 1;
                                }
                            }
                            break;
                        #endregion // RetrceMent Line
                        #region Fib Extension
                        case Constants.ToolType.FibonacciExtension:
                            // A Fibonacci extension matches on AlertId and ClientID, like price
                            // lines and trend lines.
                            List<FibonacciExtensionLineNew> listFibList = tradeAlertList.OfType<FibonacciExtensionLineNew>().Where(x => x.AlertId == trade.AlertId && x.ClientID == trade.ClientID).ToList();

                            if (listFibList != null)
                            {
                                if (listFibList.Count > 0)
                                {
                                    FibonacciExtensionLineNew fibonaciList = listFibList.FirstOrDefault();

                                    if (fibonaciList.Alerts == null || fibonaciList.Alerts.Count == trade.Alerts.Count)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        foreach (AlertList oAlert in trade.Alerts)
                                        {
                                            fibonaciList.LoadFibonaciAlertFromServer(oAlert);
                                        }
                                    }
                                }
                                else
                                {
                                    trade.info = "priceAlert" + oGraphContainer.ChartCount;
                                    oGraphContainer.DrawTool(trade, isFromServer);
                                    toolList.AddTool(trade);
                                    oGraphContainer.ChartCount += 1;
                                }
                            }
                            break;
                        #endregion // Fib Extension
                        #region Trendline Alert
                        case Constants.ToolType.trendline:
                        case Constants.ToolType.timebasedtrendline:
                            // Plain and time-based trend lines share one case, so a stored trend
                            // line of either kind can match an incoming one of either kind.
                            List<TTTrendLineNew> listtrendlineList = tradeAlertList.OfType<TTTrendLineNew>().Where(x => x.AlertId == trade.AlertId && x.ClientID == trade.ClientID).ToList();
                            if (listtrendlineList != null)
                            {
                                if (listtrendlineList.Count > 0)
                                {
                                    TTTrendLineNew trendLineListNew = listtrendlineList.FirstOrDefault();

                                    if (trendLineListNew.Alerts == null || trendLineListNew.Alerts.Count == trade.Alerts.Count)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        foreach (AlertList oAlert in trade.Alerts)
                                        {
                                            trendLineListNew.LoadTrendLineAlertFromServer(oAlert);
                                        }
                                    }
                                }
                                else
                                {
                                    trade.info = "priceAlert" + oGraphContainer.ChartCount;
                                    oGraphContainer.DrawTool(trade, isFromServer);
                                    toolList.AddTool(trade);
                                    oGraphContainer.ChartCount += 1;
                                }
                            }
                            break;
                        #endregion // Trendline Alert
                        #region Zone Rectangle Alert
                        case Constants.ToolType.zonerectanglealert:
                        case Constants.ToolType.zonerectangle:
                            {
                                // Zones have no id match. An existing zone must agree on start
                                // date, end date, high price and low price. Its UserId and AlertId
                                // must equal the chart's bar unit and size, and its Symbol must
                                // equal the selected exchange.
                                List<ZoneRectangleNew> zoneAlertList = new List<ZoneRectangleNew>();
                                foreach (ZoneRectangleNew zn in tradeAlertList.OfType<ZoneRectangleNew>())
                                {
                                    // The dates are compared as text: the existing zone's
                                    // StartDate and EndDate go through ToString, and the incoming
                                    // item's values are used as they are.
                                    if (zn.StartDate.ToString() == ((ZoneRectangleNew)trade).StartDate)
                                    {
                                        if (zn.EndDate.ToString() == ((ZoneRectangleNew)trade).EndDate)
                                        {
                                            // Prices are rounded to two places before the text
                                            // comparison, so 101.234 and 101.2349 both become
                                            // 101.23 and match. Math.Round rounds exact midpoints
                                            // to the even digit by default.
                                            if (Math.Round(Convert.ToDouble(zn.HighPrice), 2).ToString() == Math.Round(Convert.ToDouble(((ZoneRectangleNew)trade).HighPrice), 2).ToString())
                                            {
                                                if (Math.Round(Convert.ToDouble(zn.LowPrice), 2).ToString() == Math.Round(Convert.ToDouble(((ZoneRectangleNew)trade).LowPrice), 2).ToString())
                                                {
                                                    if (zn.UserId == oGraphContainer.GetGraphKey().BarUnit)
                                                    {
                                                        if (zn.AlertId == oGraphContainer.GetGraphKey().BarSize)
                                                        {
                                                            if (zn.Symbol == oGraphContainer.SelectedExchange.ToString())
                                                            {
                                                                zoneAlertList.Add(zn);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (zoneAlertList != null)
                                {
                                    if (zoneAlertList.Count > 0)
                                    {
                                        ZoneRectangleNew zoneConAlert = zoneAlertList.FirstOrDefault();

                                        // If a matching zone has null alerts or the same alert
                                        // count, nothing is merged or drawn. Unlike the line cases
                                        // there is no continue, so the range and cleanup steps
                                        // below still run.
                                        if (zoneConAlert.Alerts != null && zoneConAlert.Alerts.Count != trade.Alerts.Count)
                                        {
                                            foreach (AlertList oZoneAlert in trade.Alerts)
                                            {
                                                // Cfield2 is a '$'-separated record, and field 15
                                                // must name the selected exchange for the alert to
                                                // be used. A record with fewer than 16 fields throws
                                                // here and ends the loop.
                                                if (oZoneAlert.Cfield2.Split('$')[15] != null)
                                                {
                                                    if (oZoneAlert.Cfield2.Split('$')[15] == oGraphContainer.SelectedExchange.ToString())
                                                    {
                                                        // The numeric condition decides the notification
                                                        // text and the alert value type. A condition that no
                                                        // case lists keeps its existing Notification and
                                                        // ValueType but is still loaded and drawn below.
                                                        switch (oZoneAlert.Conditions)
                                                        {
                                                            case (int)Constants.Alert1ZoneCondition.Inside:
                                                            case (int)Constants.Alert1ZoneCondition.Outside:
                                                            case (int)Constants.Alert1ZoneCondition.Crossing:
                                                                oZoneAlert.Notification = ((Constants.Alert1ZoneCondition)Convert.ToInt32(oZoneAlert.Conditions)).GetDescription();
                                                                oZoneAlert.ValueType = Constants.ZAlertType.RangeAlert.GetDescription();
                                                                break;
                                                            case (int)Constants.Alert2ZoneCondition.GreaterThan:
                                                            case (int)Constants.Alert2ZoneCondition.GreaterThanOrEqualTo:
                                                            case (int)Constants.Alert2ZoneCondition.LessThan:
                                                            case (int)Constants.Alert2ZoneCondition.LessThanOrEqualsTo:
                                                            case (int)Constants.Alert2ZoneCondition.EqualTo:
                                                                oZoneAlert.Notification = ((Constants.Alert2ZoneCondition)Convert.ToInt32(oZoneAlert.Conditions)).GetDescription();
                                                                oZoneAlert.ValueType = Constants.ZAlertType.SingleAlert.GetDescription();
                                                                break;
                                                            case (int)Constants.Alert3ZoneCondition.Entry1Percentage:
                                                            case (int)Constants.Alert3ZoneCondition.Entry2Percentage:
                                                            case (int)Constants.Alert3ZoneCondition.Entry3Percentage:
                                                                oZoneAlert.Notification = ((Constants.Alert3ZoneCondition)Convert.ToInt32(oZoneAlert.Conditions)).GetDescription();
                                                                oZoneAlert.ValueType = Constants.ZAlertType.PercentageAlert.GetDescription();
                                                                // Only for a zonerectanglealert tool, condition 9
                                                                // has "opposite" replaced by "less" in its
                                                                // description text.
                                                                if (zoneConAlert.ToolType == Constants.ToolType.zonerectanglealert && oZoneAlert.Conditions == 9)
                                                                {
                                                                    oZoneAlert.Notification = oZoneAlert.Notification.Replace("opposite", "less");
                                                                }
                                                                break;
                                                            case (int)Constants.ZBreakOut.Breakout:
                                                                oZoneAlert.Notification = ((Constants.ZBreakOut)Convert.ToInt32(oZoneAlert.Conditions)).GetDescription();
                                                                oZoneAlert.ValueType = Constants.ZAlertType.Breakout.GetDescription();
                                                                break;
                                                        }
                                                        // Each alert whose exchange matches is both added to
                                                        // the existing zone and drawn as a separate zone
                                                        // condition alert.
                                                        zoneConAlert.LoadZoneConditionAlertFromServer(oZoneAlert);
                                                        DrawZoneConditionAlert(oGraphContainer, oZoneAlert);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A zone with no match is drawn only when its XSymbol
                                        // names the selected exchange. Otherwise it is dropped
                                        // without being added.
                                        if (trade.XSymbol == oGraphContainer.SelectedExchange.ToString())
                                        {
                                            // oZone is the same object as trade, so the info tag
                                            // is set on the incoming item itself.
                                            ITradeAlertNew oZone = trade;
                                            oZone.info = "priceAlert" + oGraphContainer.ChartCount;
                                            oGraphContainer.DrawTool(oZone, isFromServer);
                                            toolList.AddTool(oZone);
                                            oGraphContainer.ChartCount += 1;
                                        }
                                    }
                                }
                                // Runs after every zone tool, whether it was merged, drawn or
                                // skipped: when text or target tools exist, a high or low target is
                                // held and no range tool is drawn yet, a range tool is built from
                                // the high and low targets.
                                if (oGraphContainer.lstTools.Count(x2 => x2.ToolType == Constants.ToolType.textvalue) > 0 || oGraphContainer.lstTools.Count(x2 => x2.ToolType == Constants.ToolType.target) > 0)
                                {
                                    // This step is skipped entirely while a range tool already
                                    // exists in lstTools. It also needs at least one Target1New of
                                    // type targethigh or targetlow.
                                    if (oGraphContainer.lstTools.Count(x2 => x2.ToolType == Constants.ToolType.range) == 0 && oGraphContainer.lstTools.OfType<Target1New>().Any(x2 => x2.ToolType == Constants.ToolType.targethigh || x2.ToolType == Constants.ToolType.targetlow))
                                    {
                                        float low = 0;
                                        float high = 0;
                                        float range = 0;
                                        int frequency = 0;
                                        bool hasHigh = false;
                                        bool hasLow = false;
                                        string filter = string.Empty;
                                        string position = string.Empty;
                                        string exchange = string.Empty;
                                        // Filter, position, exchange and frequency are overwritten
                                        // by every high or low target, so the last such target in
                                        // lstTools supplies them. If several high targets exist,
                                        // the price of the last one is used.
                                        foreach (Target1New oTarget in oGraphContainer.lstTools.OfType<Target1New>())
                                        {
                                            // A high target's price is kept in the variable named
                                            // range.
                                            if (oTarget.ToolType == Constants.ToolType.targethigh)
                                            {
                                                range = oTarget.Low;
                                                hasHigh = true;
                                                filter = oTarget.Filter;
                                                position = oTarget.Position;
                                                exchange = oTarget.Exchange;
                                                frequency = oTarget.Frequency;
                                            }
                                            // A low target's price is kept in the variable named
                                            // high.
                                            if (oTarget.ToolType == Constants.ToolType.targetlow)
                                            {
                                                high = oTarget.Low;
                                                hasLow = true;
                                                filter = oTarget.Filter;
                                                position = oTarget.Position;
                                                exchange = oTarget.Exchange;
                                                frequency = oTarget.Frequency;
                                            }
                                        }
                                        // The range tool sits at the midpoint of the two targets:
                                        // a high target at 120 and a low target at 100 give (100 +
                                        // 120) / 2 = 110. With only one target the range tool sits
                                        // at that target's price.
                                        low = (hasHigh && hasLow) ? (high + range) / 2 : (hasHigh ? range : high);
                                        string message = "textValue" + filter;
                                        // The tool's date is the exchange date written as
                                        // day-month-year text and parsed back, so any time of day
                                        // is dropped. The computed price is passed in both price
                                        // positions, and the colours come from DefaultPrefs.
                                        Target1New _rangeTools = new Target1New(message, Convert.ToDateTime(Constants.ExchangeTime.Date.ToString("dd-MMM-yyyy")), filter, null, false, true, low, frequency, low, "Price", exchange, position, true, Constants.ToolType.range, DefaultPrefs.Instance.RangeFillColor, DefaultPrefs.Instance.RangeLineColor, DefaultPrefs.Instance.RangeFontColor, DefaultPrefs.Instance.RangeFontBackColor);
                                        _rangeTools.info = "range";
                                        if (oGraphContainer.lstTools.Count(x2 => x2.ToolType == Constants.ToolType.range) == 0)
                                        {
                                            oGraphContainer.lstTools.AddTool(_rangeTools);
                                        }
                                        // The range tool is drawn and counted but never added to
                                        // toolList. Its info tag is the fixed text "range", not a
                                        // numbered tag.
                                        oGraphContainer.DrawTool(_rangeTools, isFromServer);
                                        oGraphContainer.ChartCount += 1;
                                    }
                                }

                                // ToList takes a copy first, so removing zones does not alter the
                                // sequence being walked. Every zone whose Symbol differs from the
                                // selected exchange is removed from lstTools, including zones
                                // loaded before this call.
                                foreach (ZoneRectangleNew oZone in oGraphContainer.lstTools.OfType<ZoneRectangleNew>().ToList())
                                {
                                    if (oZone.Symbol != oGraphContainer.SelectedExchange.ToString())
                                    {
                                        bool isZoneDeleted = oGraphContainer.lstTools.RemoveToolMain(oZone);
                                    }
                                }
                                break;
                            }
                        #endregion // Zone Rectangle Alert
                        #region Target1
                        case Constants.ToolType.range:
                            // An item typed as range that is not a Target1New is ignored. The same
                            // holds for the high and low target cases below.
                            if ((trade is Target1New) == true)
                            {
                                // A target counts as existing when AlertId and ClientID match, and
                                // then the item is skipped through break, not continue.
                                List<Target1New> targetList = tradeAlertList.OfType<Target1New>().Where(x => x.AlertId == trade.AlertId && x.ClientID == trade.ClientID).ToList();
                                if (targetList != null)
                                {
                                    if (targetList.Count > 0)
                                        break;
                                }
                                // Target tags use ClientID instead of ChartCount, so two targets
                                // with the same ClientID get the same tag. The counter is still
                                // raised.
                                trade.info = "textValue" + trade.ClientID;
                                oGraphContainer.DrawTool(trade, isFromServer);
                                toolList.AddTool(trade);
                                oGraphContainer.ChartCount += 1;
                            }
                            break;
                        #endregion // Target1
                        #region TargetHigh
                        case Constants.ToolType.targethigh:
                            if ((trade is Target1New) == true)
                            {
                                List<Target1New> targetHighList = tradeAlertList.OfType<Target1New>().Where(x => x.AlertId == trade.AlertId && x.ClientID == trade.ClientID).ToList();
                                if (targetHighList != null)
                                {
                                    if (targetHighList.Count > 0)
                                        break;
                                }
                                // A new high target is tagged "targetHigh" plus its ClientID,
                                // drawn, added to toolList and counted. It does not build a range
                                // tool here, since that happens only in the zone case.
                                trade.info = "targetHigh" + trade.ClientID;
                                oGraphContainer.DrawTool(trade, isFromServer);
                                toolList.AddTool(trade);
                                oGraphContainer.ChartCount += 1;
                            }
                            break;
                        #endregion // TargetHigh
                        #region TargetLow
                        case Constants.ToolType.targetlow:
                            if ((trade is Target1New) == true)
                            {
                                List<Target1New> targetLowList = tradeAlertList.OfType<Target1New>().Where(x => x.AlertId == trade.AlertId && x.ClientID == trade.ClientID).ToList();
                                if (targetLowList != null)
                                {
                                    if (targetLowList.Count > 0)
                                        break;
                                }
                                // A new low target is tagged "targetLow" plus its ClientID, and is
                                // handled just like the high target.
                                trade.info = "targetLow" + trade.ClientID;
                                oGraphContainer.DrawTool(trade, isFromServer);
                                toolList.AddTool(trade);
                                oGraphContainer.ChartCount += 1;
                            }
                            break;
                            #endregion // TargetLow
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry carries the method name and the full exception text, and no
                // exception leaves this method.
                GeneralEvents.Reference.OnDiagnosticAgentUpdate(null, "LatestToolHolder.FetchSerializeAlertTools : " + ex.ToString());
            }
            #endregion
        }
    }
    #endregion
}
