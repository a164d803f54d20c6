/*
 * Checks one price alert attached to a chart drawing against the newest bar of the chart data and
 * returns text describing what fired, or an empty string when nothing did. For line tools, the
 * alert's price type picks which bar price is tested (close, high or low). Its zone condition
 * picks the test: equal to, above, below, or inside a band between the alert price and the
 * drawing's own price. Zone rectangles take a separate path keyed on the zone condition and the
 * rectangle's shape. When an alert fires with savealert set, or a line's alert expires, the item
 * is removed from the drawing's AlertItems, so a call changes the sender as well as returning
 * text. Exceptions raised inside the main body are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// senderobj is either a ZoneRectangleNew or an object cast to Chart.ITradeAlertNew, whose
        /// ToolType decides the further casts to HorizontalLineNew, ReTracementLineNew or
        /// TTTrendLineNew. objItem supplies PriceDifference and Level and is the entry removed from
        /// AlertItems. alertPrice is the threshold compared with bar prices, and savealert controls
        /// removal on a trigger but not on expiry.
        /// </summary>
        public string CheckForSaveAlertCond(Pelralix.TradeTiger.Global.AlertList objItem, object senderobj, object GraphKeys, 
        Pelralix.TradeTiger.GraphSettings.GroupAlertEntity objAddEntity, decimal alertPrice, bool savealert, 
        Pelralix.TradeTiger.Chart.GraphContainer graphContainer)
        {
            // Collects every message appended during this call; messages are joined with + and
            // have no separator. The result stays empty when no test passes, when a switch value
            // matches no case, or when an exception is caught before anything was appended.
            string AlertsContent = string.Empty;
            // This runs before the try block, so a null GraphKeys, or a string that Enum.Parse
            // cannot map to a GraphKey member, raises out of the method to the caller instead of
            // being logged. Enum.Parse with no ignoreCase argument is case-sensitive and also
            // accepts numeric text.
            Pelralix.TradeTiger.Global.GraphKey ChartGraphKeys = (Pelralix.TradeTiger.Global.GraphKey)Enum.Parse(typeof(Pelralix.TradeTiger.Global.GraphKey), GraphKeys.ToString());
            // This short label is written into most messages; the first switch below fills it on
            // the line-tool path only.
            string Condition = string.Empty;
            try 
            {
                // Only the last entry of GraphDataInfo is examined, so each call judges the alert
                // against the latest bar alone. If the sequence is empty, Last() throws
                // InvalidOperationException; the catch logs it and the method returns an empty
                // string.
                Pelralix.TradeTiger.Global.GraphDataItem graphDataItem = ((IEnumerable<Pelralix.TradeTiger.Global.GraphDataItem>)graphContainer.ChartBaseData.GraphDataInfo).Last();
                // The path is chosen by comparing the runtime type's simple name, not with an
                // is-check. Only a class named exactly ZoneRectangleNew takes the zone path; every
                // other sender is cast to Chart.ITradeAlertNew further down.
                if (senderobj.GetType().Name != "ZoneRectangleNew")
                {
                    // This switch reads Alert1PriceType without trimming, while the switch below
                    // trims it. A padded value such as " AboveZone" is therefore still evaluated
                    // below but leaves Condition empty. A null value matches no case here, then
                    // throws at Trim() below and is caught.
                    switch (objAddEntity.Alert1PriceType)
                    {
                        case "AboveZone":
                        {
                            // Mapping used for the message label: AboveZone gives Above,
                            // TouchesZoneBelow gives SnapBelow, TouchesZoneAbove gives SnapAbove,
                            // and BelowZone gives Below.
                            Condition = "Above";
                            break;
                        }

                        case "TouchesZoneBelow":
                        {
                            Condition = "SnapBelow";
                            break;
                        }

                        case "TouchesZoneAbove":
                        {
                            Condition = "SnapAbove";
                            break;
                        }

                        case "BelowZone":
                        {
                            Condition = "Below";
                            break;
                        }
                    }

                    // The trimmed price type picks the bar field under test: AboveZone tests
                    // Close, TouchesZoneBelow tests High, and TouchesZoneAbove tests Low.
                    // BelowZone has no case here, so for that price type nothing is tested and the
                    // empty string is returned.
                    switch (objAddEntity.Alert1PriceType.Trim())
                    {
                        case "AboveZone":
                        {
                            // Within the Close branch, the trimmed zone condition picks the
                            // comparison. TouchesZoneAbove needs Close equal to alertPrice,
                            // AboveZone needs it strictly above, TouchesZoneBelow needs it
                            // strictly below, and BelowZone needs it inside a band bounded by the
                            // drawing's price. Any other value does nothing.
                            switch (objAddEntity.Alert1ZoneCondition.Trim())
                            {
                                case "TouchesZoneAbove":
                                {
                                    // Exact decimal equality on the converted Close: with
                                    // alertPrice 101.25 a close of 101.25 fires, while 101.26 or
                                    // 101.24 does not.
                                    if ((decimal)graphDataItem.Close == alertPrice)
                                    {
                                        // With savealert false, the item stays in AlertItems, so
                                        // the same alert fires again on the next call whose bar
                                        // still meets the test.
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        // The text is built from the C_ALERTCONDITION prefix, the
                                        // Condition label, the close formatted to two decimals,
                                        // the zone condition converted with Convert.ToInt32 and
                                        // cast to Constants.ToolsCondition for its enum name, and
                                        // the alert price. The removal above runs first, so if
                                        // anything on this line throws, the item stays removed and
                                        // the catch returns without this message.
                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN;
                                        // The log entry repeats the same pieces but starts with a
                                        // fixed "[ALERT] " prefix instead of C_ALERTCONDITION, so
                                        // the logged text and the returned text can differ in
                                        // their opening.
                                        Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN);
                                    }

                                    break;
                                }

                                case "AboveZone":
                                {
                                    // Strictly greater: a close exactly at alertPrice does not
                                    // fire here.
                                    if ((decimal)graphDataItem.Close > alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN;
                                        Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN);
                                    }
                                    else if ((((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE || ((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.FLINE) && !((Chart.TTTrendLineNew)senderobj).IsRightExtended)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        // Reached when the close has not passed the price and the
                                        // sender is a trend or F line whose own IsRightExtended is
                                        // false. The alert is removed whatever savealert is, and
                                        // "[ALERT EXPIRED]" is appended. FLINE senders are also
                                        // cast to TTTrendLineNew to read that flag.
                                        AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                    }

                                    break;
                                }

                                case "TouchesZoneBelow":
                                {
                                    // Strictly less: a close of 99.99 fires for alertPrice 100,
                                    // while 100.00 does not.
                                    if ((decimal)graphDataItem.Close < alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        // Unlike the two cases above, this message ends with the
                                        // literal "[END]" instead of C_ALERTCONDITIONENDOFSIGN.
                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                        Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                    }
                                    else if ((((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE || ((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.FLINE) && !((Chart.TTTrendLineNew)senderobj).IsRightExtended)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        // Same expiry rule as the AboveZone case: it reads the
                                        // drawing's own IsRightExtended flag and removes the item
                                        // regardless of savealert.
                                        AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                    }

                                    break;
                                }

                                case "BelowZone":
                                {
                                    // The band's direction depends on whether PriceDifference, as
                                    // text, contains the literal "[SIGN]". With the marker, the
                                    // band runs from alertPrice up to the line price and reports
                                    // "[CROSSED]". Without it, the band runs from the line price
                                    // up to alertPrice and reports "[CROSSED BACK]". A null
                                    // PriceDifference throws here and is caught.
                                    if (objItem.PriceDifference.ToString().Contains("[SIGN]"))
                                    {
                                        // Only horizontal, retracement and trend lines are tested
                                        // in this band logic. Any other ToolType, FLINE included,
                                        // passes through all three tests and appends nothing.
                                        if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.HORIZONTALLINE)
                                        {
                                            // Both bounds are inclusive, and the line price is
                                            // rounded to two places with Math.Round's default
                                            // to-even rule. Example: line price 105.005 becomes
                                            // 105.00; with alertPrice 100, a close of 104.99
                                            // fires, while 105.004 does not. If alertPrice is
                                            // above the rounded line price, the band is empty and
                                            // nothing can fire.
                                            if ((decimal)graphDataItem.Close >= alertPrice && (decimal)graphDataItem.Close <= Math.Round((decimal)((Chart.HorizontalLineNew)senderobj).Price, 2))
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.RETRACEMENTLINE)
                                        {
                                            // The retracement bound is the level price stored in
                                            // hRTLinePrices under the item's Level. It goes
                                            // through Convert.ToDecimal and the same two-place
                                            // rounding before the inclusive band check.
                                            if ((decimal)graphDataItem.Close >= alertPrice && (decimal)graphDataItem.Close <= Math.Round(Convert.ToDecimal(((Chart.ReTracementLineNew)senderobj).hRTLinePrices[objItem.Level]), 2))
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE)
                                        {
                                            Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                            // The slope is the price change per bar between the
                                            // line's two anchors, taken as start minus end over
                                            // the absolute index gap, so it is positive when the
                                            // line falls from start to end. If StartIndex equals
                                            // EndIndex, the decimal division throws
                                            // DivideByZeroException, which the catch logs.
                                            decimal slope = ((decimal)trendLine.StartPrice - (decimal)trendLine.EndPrice) / Math.Abs((decimal)trendLine.StartIndex - (decimal)trendLine.EndIndex);
                                            // The intercept is the start price plus one slope
                                            // step, and it is added to the projection below.
                                            decimal intercept = (decimal)trendLine.StartPrice + slope;
                                            // Number of bars from the line's start index to the
                                            // current data count, used as the projection distance.
                                            decimal barCount = graphContainer.ChartBaseData.DataCount - trendLine.StartIndex;
                                            // Example: StartPrice 100, EndPrice 90, StartIndex 10
                                            // and EndIndex 20 give slope 1 and intercept 101; with
                                            // DataCount 25, barCount is 15, so lineValue is 1 × 15
                                            // + 101 = 116.00, rounded to two places.
                                            decimal lineValue = Math.Round(slope * barCount + intercept, 2);
                                            // Inclusive band from alertPrice up to the projected
                                            // line value; with the numbers above and alertPrice
                                            // 110, a close of 112 fires.
                                            if ((decimal)graphDataItem.Close >= alertPrice && (decimal)graphDataItem.Close <= lineValue)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                            else if (!GlobalChartSettings.IsTLineRightExtended)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                // Expiry here reads the global
                                                // GlobalChartSettings.IsTLineRightExtended rather
                                                // than the drawing's own flag. While that global
                                                // flag is true, a trend-line alert that does not
                                                // fire is kept.
                                                AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without the "[SIGN]" marker, each test uses the reversed
                                        // band, from the line price up to alertPrice.
                                        if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.HORIZONTALLINE)
                                        {
                                            // Example: line price 95.00 and alertPrice 100 give
                                            // the band 95.00 to 100; a close of 97 fires and is
                                            // reported with "[CROSSED BACK]".
                                            if ((decimal)graphDataItem.Close >= Math.Round((decimal)((Chart.HorizontalLineNew)senderobj).Price, 2) && (decimal)graphDataItem.Close <= alertPrice)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.RETRACEMENTLINE)
                                        {
                                            // Reversed band for the retracement level: the rounded
                                            // level price is the lower bound and alertPrice the
                                            // upper, both inclusive.
                                            if ((decimal)graphDataItem.Close >= Math.Round(Convert.ToDecimal(((Chart.ReTracementLineNew)senderobj).hRTLinePrices[objItem.Level]), 2) && (decimal)graphDataItem.Close <= alertPrice)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE)
                                        {
                                            // Same projection as in the marked branch; the
                                            // different order of barCount and intercept does not
                                            // change lineValue.
                                            Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                            decimal slope = ((decimal)trendLine.StartPrice - (decimal)trendLine.EndPrice) / Math.Abs((decimal)trendLine.StartIndex - (decimal)trendLine.EndIndex);
                                            decimal barCount = graphContainer.ChartBaseData.DataCount - trendLine.StartIndex;
                                            decimal intercept = (decimal)trendLine.StartPrice + slope;
                                            decimal lineValue = Math.Round(slope * barCount + intercept, 2);
                                            // Reversed band from the projected line value up to
                                            // alertPrice; this branch still reports "[CROSSED]",
                                            // not "[CROSSED BACK]".
                                            if ((decimal)graphDataItem.Close >= lineValue && (decimal)graphDataItem.Close <= alertPrice)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                            else if (!GlobalChartSettings.IsTLineRightExtended)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                // Same global-flag expiry as the marked branch: the
                                                // item is removed without regard to savealert.
                                                AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                            }
                                        }
                                    }

                                    // Leaves the inner zone-condition switch; the break below
                                    // leaves the price-type switch.
                                    break;
                                }
                            }

                            // Ends the Close branch; the High and Low branches that follow repeat
                            // the same four zone conditions on another bar field.
                            break;
                        }

                        // TouchesZoneBelow tests the bar's High against the same four zone
                        // conditions, and the message quotes the High formatted to two decimals.
                        case "TouchesZoneBelow":
                        {
                            switch (objAddEntity.Alert1ZoneCondition.Trim())
                            {
                                case "TouchesZoneAbove":
                                {
                                    // Exact equality on High: only a bar whose High converts to
                                    // exactly alertPrice fires.
                                    if ((decimal)graphDataItem.High == alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        // Built like the Close messages, but with the bar's High
                                        // as the quoted value.
                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN;
                                        Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN);
                                    }

                                    break;
                                }

                                case "AboveZone":
                                {
                                    // Strictly greater on High: any bar that traded above
                                    // alertPrice fires, even if it closed below it.
                                    if ((decimal)graphDataItem.High > alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN;
                                        // The logged text is AlertsContent itself, including its
                                        // C_ALERTCONDITION prefix, not a rebuilt "[ALERT] " string
                                        // as in the Close branch.
                                        Logger.Logger.Instance.Info(AlertsContent);
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE || ((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.FLINE)
                                    {
                                        Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                        // In the High and Low branches, expiry for trend and F
                                        // lines requires both global right-extension flags to be
                                        // false. The drawing's own IsRightExtended is not read,
                                        // and the item is removed regardless of savealert.
                                        if (!GlobalChartSettings.IsTLineRightExtended && !GlobalChartSettings.IsFLineRightExtended)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                        }
                                    }

                                    break;
                                }

                                case "TouchesZoneBelow":
                                {
                                    // Strictly less on High, which means the whole bar stayed
                                    // below alertPrice.
                                    if ((decimal)graphDataItem.High < alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                        // As in the AboveZone case, the log records AlertsContent
                                        // as built so far.
                                        Logger.Logger.Instance.Info(AlertsContent);
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE || ((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.FLINE)
                                    {
                                        Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                        // Same two-flag expiry rule as above.
                                        if (!GlobalChartSettings.IsTLineRightExtended && !GlobalChartSettings.IsFLineRightExtended)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                        }
                                    }

                                    break;
                                }

                                case "BelowZone":
                                {
                                    // Band tests on High, with direction again set by the "[SIGN]"
                                    // marker in PriceDifference.
                                    if (objItem.PriceDifference.ToString().Contains("[SIGN]"))
                                    {
                                        if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.HORIZONTALLINE)
                                        {
                                            // Inclusive band from alertPrice up to the horizontal
                                            // line's price rounded to two places, tested on High.
                                            if ((decimal)graphDataItem.High >= alertPrice && (decimal)graphDataItem.High <= Math.Round((decimal)((Chart.HorizontalLineNew)senderobj).Price, 2))
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.RETRACEMENTLINE)
                                        {
                                            // Only this branch compares a High rounded to two
                                            // places, by formatting with "0.00" and parsing back.
                                            // For example, a High of 101.237 is compared as
                                            // 101.24. Formatting and parsing both use the current
                                            // culture, so they agree with each other.
                                            if (Convert.ToDecimal(graphDataItem.High.ToString("0.00")) >= alertPrice && Convert.ToDecimal(graphDataItem.High.ToString("0.00")) <= Math.Round(Convert.ToDecimal(((Chart.ReTracementLineNew)senderobj).hRTLinePrices[objItem.Level]), 2))
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE)
                                        {
                                            Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                            // Same slope, intercept and projection as the Close
                                            // branch, so equal anchor indices raise
                                            // DivideByZeroException here too.
                                            decimal slope = ((decimal)trendLine.StartPrice - (decimal)trendLine.EndPrice) / Math.Abs((decimal)trendLine.StartIndex - (decimal)trendLine.EndIndex);
                                            decimal barCount = graphContainer.ChartBaseData.DataCount - trendLine.StartIndex;
                                            decimal intercept = (decimal)trendLine.StartPrice + slope;
                                            decimal lineValue = Math.Round(slope * barCount + intercept, 2);
                                            // Inclusive band from alertPrice up to the projected
                                            // line value, tested on the bar's High.
                                            if ((decimal)graphDataItem.High >= alertPrice && (decimal)graphDataItem.High <= lineValue)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                            else if (!GlobalChartSettings.IsTLineRightExtended)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                // Expiry in this band case reads only
                                                // IsTLineRightExtended, unlike the two-flag rule in
                                                // the AboveZone and TouchesZoneBelow cases of this
                                                // branch.
                                                AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.HORIZONTALLINE)
                                        {
                                            // Reversed band without the marker: High must lie
                                            // between the rounded horizontal price and alertPrice,
                                            // inclusive.
                                            if ((decimal)graphDataItem.High >= Math.Round((decimal)((Chart.HorizontalLineNew)senderobj).Price, 2) && (decimal)graphDataItem.High <= alertPrice)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.RETRACEMENTLINE)
                                        {
                                            // Reversed retracement band; here High is compared
                                            // unrounded, unlike the marked case above.
                                            if ((decimal)graphDataItem.High >= Math.Round(Convert.ToDecimal(((Chart.ReTracementLineNew)senderobj).hRTLinePrices[objItem.Level]), 2) && (decimal)graphDataItem.High <= alertPrice)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE)
                                        {
                                            Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                            // Projection repeated for the reversed trend-line
                                            // band.
                                            decimal slope = ((decimal)trendLine.StartPrice - (decimal)trendLine.EndPrice) / Math.Abs((decimal)trendLine.StartIndex - (decimal)trendLine.EndIndex);
                                            decimal intercept = (decimal)trendLine.StartPrice + slope;
                                            decimal barCount = graphContainer.ChartBaseData.DataCount - trendLine.StartIndex;
                                            decimal lineValue = Math.Round(slope * barCount + intercept, 2);
                                            // Example: projected value 116.00 and alertPrice 120;
                                            // a High of 118 fires, while 121 does not.
                                            if ((decimal)graphDataItem.High >= lineValue && (decimal)graphDataItem.High <= alertPrice)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.High.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                            else if (!GlobalChartSettings.IsTLineRightExtended)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                // Expiry for the reversed trend-line band, again
                                                // keyed only on the global trend-line flag.
                                                AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                            }
                                        }
                                    }

                                    break;
                                }
                            }

                            // Ends the High branch.
                            break;
                        }

                        // TouchesZoneAbove tests the bar's Low against the four zone conditions,
                        // and the message quotes the Low formatted to two decimals.
                        case "TouchesZoneAbove":
                        {
                            switch (objAddEntity.Alert1ZoneCondition.Trim())
                            {
                                case "TouchesZoneAbove":
                                {
                                    // Exact equality on Low.
                                    if ((decimal)graphDataItem.Low == alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN;
                                        // Logs the accumulated AlertsContent rather than a
                                        // separate "[ALERT] " line.
                                        Logger.Logger.Instance.Info(AlertsContent);
                                    }

                                    break;
                                }

                                case "AboveZone":
                                {
                                    // Strictly greater on Low, which means the whole bar stayed
                                    // above alertPrice.
                                    if ((decimal)graphDataItem.Low > alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + Constants.C_ALERTCONDITIONENDOFSIGN;
                                        Logger.Logger.Instance.Info(AlertsContent);
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE || ((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.FLINE)
                                    {
                                        Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                        // Two-flag global expiry rule, as in the High branch.
                                        if (!GlobalChartSettings.IsTLineRightExtended && !GlobalChartSettings.IsFLineRightExtended)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                        }
                                    }

                                    break;
                                }

                                case "TouchesZoneBelow":
                                {
                                    // Strictly less on Low: any bar that dipped below alertPrice
                                    // fires.
                                    if ((decimal)graphDataItem.Low < alertPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + Constants.C_ALERTCONDITIONIS + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                        Logger.Logger.Instance.Info(AlertsContent);
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE || ((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.FLINE)
                                    {
                                        Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                        // Same expiry rule as the AboveZone case of this branch.
                                        if (!GlobalChartSettings.IsTLineRightExtended && !GlobalChartSettings.IsFLineRightExtended)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                        }
                                    }

                                    break;
                                }

                                case "BelowZone":
                                {
                                    // Here the reversed cases form an else-if chain instead of a
                                    // nested else, but they test the same tool types in the same
                                    // order, so the behaviour matches the other two branches.
                                    if (objItem.PriceDifference.ToString().Contains("[SIGN]"))
                                    {
                                        if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.HORIZONTALLINE)
                                        {
                                            // Inclusive band on Low from alertPrice up to the
                                            // rounded horizontal price.
                                            if ((decimal)graphDataItem.Low >= alertPrice && (decimal)graphDataItem.Low <= Math.Round((decimal)((Chart.HorizontalLineNew)senderobj).Price, 2))
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.RETRACEMENTLINE)
                                        {
                                            // Inclusive band on Low from alertPrice up to the
                                            // rounded retracement level price for the item's
                                            // Level.
                                            if ((decimal)graphDataItem.Low >= alertPrice && (decimal)graphDataItem.Low <= Math.Round(Convert.ToDecimal(((Chart.ReTracementLineNew)senderobj).hRTLinePrices[objItem.Level]), 2))
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                        }
                                        else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE)
                                        {
                                            Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                            // Same trend-line projection, computed from the line's
                                            // anchors and the data count.
                                            decimal slope = ((decimal)trendLine.StartPrice - (decimal)trendLine.EndPrice) / Math.Abs((decimal)trendLine.StartIndex - (decimal)trendLine.EndIndex);
                                            decimal intercept = (decimal)trendLine.StartPrice + slope;
                                            decimal barCount = graphContainer.ChartBaseData.DataCount - trendLine.StartIndex;
                                            decimal lineValue = Math.Round(slope * barCount + intercept, 2);
                                            // Inclusive band on Low from alertPrice up to the
                                            // projected line value.
                                            if ((decimal)graphDataItem.Low >= alertPrice && (decimal)graphDataItem.Low <= lineValue)
                                            {
                                                if (savealert)
                                                {
                                                    ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                }

                                                AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                                Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                            }
                                            else if (!GlobalChartSettings.IsTLineRightExtended)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                                // Global trend-line flag decides expiry; the item is
                                                // removed whatever savealert is.
                                                AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                            }
                                        }
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.HORIZONTALLINE)
                                    {
                                        // Reversed band on Low when PriceDifference lacks
                                        // "[SIGN]": from the rounded horizontal price up to
                                        // alertPrice.
                                        if ((decimal)graphDataItem.Low >= Math.Round((decimal)((Chart.HorizontalLineNew)senderobj).Price, 2) && (decimal)graphDataItem.Low <= alertPrice)
                                        {
                                            if (savealert)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            }

                                            AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                            Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                        }
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.RETRACEMENTLINE)
                                    {
                                        // Reversed retracement band on Low, using the unrounded
                                        // Low.
                                        if ((decimal)graphDataItem.Low >= Math.Round(Convert.ToDecimal(((Chart.ReTracementLineNew)senderobj).hRTLinePrices[objItem.Level]), 2) && (decimal)graphDataItem.Low <= alertPrice)
                                        {
                                            if (savealert)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            }

                                            AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                            Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED BACK]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                        }
                                    }
                                    else if (((Chart.ITradeAlertNew)senderobj).ToolType == Constants.ToolType.TRENDLINE)
                                    {
                                        Chart.TTTrendLineNew trendLine = (Chart.TTTrendLineNew)senderobj;
                                        // Projection repeated for the reversed trend-line band on
                                        // Low.
                                        decimal slope = ((decimal)trendLine.StartPrice - (decimal)trendLine.EndPrice) / Math.Abs((decimal)trendLine.StartIndex - (decimal)trendLine.EndIndex);
                                        decimal intercept = (decimal)trendLine.StartPrice + slope;
                                        decimal barCount = graphContainer.ChartBaseData.DataCount - trendLine.StartIndex;
                                        decimal lineValue = Math.Round(slope * barCount + intercept, 2);
                                        // Reversed band on Low from the projected line value up to
                                        // alertPrice, still reported as "[CROSSED]".
                                        if ((decimal)graphDataItem.Low >= lineValue && (decimal)graphDataItem.Low <= alertPrice)
                                        {
                                            if (savealert)
                                            {
                                                ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            }

                                            AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                            Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Low.ToString("0.00") + "[CROSSED]" + ((Constants.ToolsCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                        }
                                        else if (!GlobalChartSettings.IsTLineRightExtended)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                            // Expiry for the reversed trend-line band on Low,
                                            // keyed only on the global trend-line flag.
                                            AlertsContent = AlertsContent + "[ALERT EXPIRED]";
                                        }
                                    }

                                    break;
                                }
                            }

                            // Ends the Low branch and with it the line-tool path.
                            break;
                        }
                    }
                }
                else
                {
                    // The cast is covered by the type-name check above.
                    Pelralix.TradeTiger.Chart.ZoneRectangleNew objZone = (Pelralix.TradeTiger.Chart.ZoneRectangleNew)senderobj;
                    // On this path the zone condition is matched untrimmed against six literal
                    // markers, and any other value does nothing. The first switch is never reached
                    // here, so Condition stays empty and the messages built below carry an empty
                    // label.
                    switch (objAddEntity.Alert1ZoneCondition)
                    {
                        // Markers 1 and 2 share one block, which first checks the zone's shape and
                        // then, for marker 2 alone, runs a further band test.
                        case "[ZONE CONDITION 1]":
                        case "[ZONE CONDITION 2]":
                        {
                            // For SQUARESHAPE, marker 2 fires when Close falls strictly below the
                            // zone's LowPrice, and marker 1 fires when Close is at or below
                            // alertPrice. Both append "[ZONE ALERT]".
                            if (objZone.ToolType == Constants.ToolType.SQUARESHAPE)
                            {
                                if (objAddEntity.Alert1ZoneCondition == "[ZONE CONDITION 2]")
                                {
                                    // Compares the raw close with the unrounded LowPrice, unlike
                                    // the rounded bound in the band test below.
                                    if (graphDataItem.Close < objZone.LowPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        // Appends a fixed marker and writes a fixed log line; no
                                        // prices are included.
                                        AlertsContent = AlertsContent + "[ZONE ALERT]";
                                        Logger.Logger.Instance.Info("Zone is breached");
                                    }
                                }
                                else if ((decimal)graphDataItem.Close <= alertPrice)
                                {
                                    if (savealert)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                    }

                                    AlertsContent = AlertsContent + "[ZONE ALERT]";
                                    Logger.Logger.Instance.Info("Zone is breached");
                                }
                            }
                            else if (objZone.ToolType == Constants.ToolType.TRIANGLEDOWNSHAPE)
                            {
                                // For TRIANGLEDOWNSHAPE the test points upward: marker 2 needs
                                // Close strictly above HighPrice, and marker 1 needs Close at or
                                // above alertPrice. Both append "[ZONE BREACHED ABOVE]".
                                if (objAddEntity.Alert1ZoneCondition == "[ZONE CONDITION 2]")
                                {
                                    if (graphDataItem.Close > objZone.HighPrice)
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        AlertsContent = AlertsContent + "[ZONE BREACHED ABOVE]";
                                        Logger.Logger.Instance.Info("[ZONE BREACHED ABOVE]");
                                    }
                                }
                                else if ((decimal)graphDataItem.Close >= alertPrice)
                                {
                                    if (savealert)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                    }

                                    AlertsContent = AlertsContent + "[ZONE BREACHED ABOVE]";
                                    Logger.Logger.Instance.Info("[ZONE BREACHED ABOVE]");
                                }
                            }

                            // Marker 2 also runs this band test against LowPrice, whatever the
                            // shape. One call can therefore append a breach marker and a band
                            // message, and remove the item twice. Example: square zone with
                            // LowPrice 100, alertPrice 99 and the "[SIGN]" marker; a close of 99.5
                            // is below 100 and inside 99 to 100.00, so both texts are appended.
                            if (objAddEntity.Alert1ZoneCondition == "[ZONE CONDITION 2]")
                            {
                                if (objItem.PriceDifference.ToString().Contains("[SIGN]"))
                                {
                                    // With "[SIGN]", the band runs from alertPrice up to LowPrice
                                    // rounded to two places, both inclusive.
                                    if ((decimal)graphDataItem.Close >= alertPrice && (decimal)graphDataItem.Close <= Math.Round((decimal)objZone.LowPrice, 2))
                                    {
                                        if (savealert)
                                        {
                                            ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                        }

                                        // The zone condition text is converted to an integer and
                                        // cast to Constants.Alert1ZoneCondition, not
                                        // ToolsCondition as on the line-tool path, to name the
                                        // condition in the message.
                                        AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.Alert1ZoneCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                        Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.Alert1ZoneCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                    }
                                }
                                else if ((decimal)graphDataItem.Close >= Math.Round((decimal)objZone.LowPrice, 2) && (decimal)graphDataItem.Close <= alertPrice)
                                {
                                    if (savealert)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                    }

                                    // Reversed band without the marker: from the rounded LowPrice
                                    // up to alertPrice, reported as "[CROSSED BACK]".
                                    AlertsContent = AlertsContent + Constants.C_ALERTCONDITION + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.Alert1ZoneCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]";
                                    Logger.Logger.Instance.Info("[ALERT] " + Condition + Constants.C_ALERTFROM + graphDataItem.Close.ToString("0.00") + "[CROSSED BACK]" + ((Constants.Alert1ZoneCondition)Convert.ToInt32(objAddEntity.Alert1ZoneCondition)).ToString() + Constants.C_ALERT_VALUE + alertPrice + "[END]");
                                }
                            }

                            // Ends the shared block for markers 1 and 2.
                            break;
                        }

                        // Markers 3 to 6 compare only against alertPrice, with strict inequalities
                        // and no band test, so a close exactly at alertPrice never fires here.
                        case "[ZONE CONDITION 3]":
                        case "[ZONE CONDITION 4]":
                        case "[ZONE CONDITION 5]":
                        case "[ZONE CONDITION 6]":
                        {
                            if (objZone.ToolType == Constants.ToolType.SQUARESHAPE)
                            {
                                // A square zone fires when Close is strictly below alertPrice.
                                if ((decimal)graphDataItem.Close < alertPrice)
                                {
                                    if (savealert)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                    }

                                    AlertsContent = AlertsContent + "[ZONE ALERT]";
                                    Logger.Logger.Instance.Info("Zone is breached");
                                }
                            }
                            else if (objZone.ToolType == Constants.ToolType.TRIANGLEDOWNSHAPE)
                            {
                                // A downward triangle zone fires when Close is strictly above
                                // alertPrice; other shapes append nothing for these markers.
                                if ((decimal)graphDataItem.Close > alertPrice)
                                {
                                    if (savealert)
                                    {
                                        ((Chart.ITradeAlertNew)senderobj).AlertItems.Remove(objItem);
                                    }

                                    AlertsContent = AlertsContent + "[ZONE BREACHED ABOVE]";
                                    Logger.Logger.Instance.Info("[ZONE BREACHED ABOVE]");
                                }
                            }

                            // Ends the zone switch; no default case exists, so an unmatched marker
                            // returns whatever was appended, which is nothing.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text after an "Error" prefix and continues. Any removals
                // already made from AlertItems stay in place, and the text appended before the
                // failure is still returned.
                Logger.Logger.Instance.Error("Error" + ex.ToString());
            }

            // The caller receives the concatenated messages; an empty string means no alert fired
            // or expired during this call.
            return AlertsContent;
        }
    }
}
