/*
 * Rebuilds chart drawing tools from saved alerts for one instrument and links each alert to the
 * tool it belongs to. RetrieveSerilaizedAlerts empties the shared liTool list and collects the
 * entries of AlertList.SerializedAlerts whose ROW_NUM matches the exchange segment and symbol of
 * graphKey. For each collected alert with a ToolType, it splits the '$'-separated ToolType and
 * ROW_NUM strings. It then either reuses a tool already in liTool with the same tool type and
 * alert name, or builds a new one from the alert's saved styling or from GlobalChartSettings
 * defaults. New tools get bar positions from the container's date and point lookups, visible and
 * created period lists, and a name or PropertyID that the container does not already hold; the
 * alert is then linked to the chosen tool. Finally the container's oToolHolder is refreshed if it
 * holds any tools, and exceptions raised inside the main block are reported through EventsManager
 * instead of being passed to the caller.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using static Pelralix.TradeTiger.Global.Constants;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public partial class LatestToolHolder : List<ITool>
    {
        /// <summary>
        /// Static entry point with no return value; its effects are the rebuilt liTool list, the
        /// LinkAlert calls, an advanced oGraphContainer.graphPropertyIndex, and edits to some alert
        /// objects (LabelStyle, Period). graphKey decides which alerts are collected.
        /// oGraphContainer supplies a second key check plus the date, point and bar lookups, the
        /// per-kind counters and oToolHolder used for naming and refresh. The two keys are compared
        /// separately, so they need to describe the same instrument for any tool to be built.
        /// </summary>
        public static void RetrieveSerilaizedAlerts(GraphKey graphKey, GraphContainer oGraphContainer)
        {
            // Declared outside the loop so the shared LinkAlert step after the switch can read
            // whatever the matched case produced; it is reset to null for every alert before the
            // switch.
            ITradeAlertNew toolItem = null;
            // Holds only the alerts for this instrument. Its order follows SerializedAlerts, and
            // its first entry is used again for the final refresh check.
            List<AlertList> SerializedFiveDayAlerts = new List<AlertList>();
            // Runs before the try block, so a failure here is not caught below. Clearing first
            // means the reuse lookups further down only see tools built during this call, never
            // those from an earlier call.
            liTool.Clear();
            try
            {
                List<ITradeAlertNew> objectList;
                // An index loop over the global SerializedAlerts collection. Null entries and
                // entries without ROW_NUM are skipped, so neither can reach the split below.
                for (int itAlart = 0; itAlart < AlertList.SerializedAlerts.Count; itAlart++)
                {
                    AlertList al = AlertList.SerializedAlerts[itAlart];
                    if (al != null)
                    {
                        if (al.ROW_NUM != null)
                        {
                            // ROW_NUM is read as '$'-separated fields: field 0 must equal the
                            // exchange segment and field 1 the symbol. For example "SEG$SYM$x$5"
                            // matches a key with segment "SEG" and symbol "SYM". A ROW_NUM with no
                            // '$' whose whole text equals the segment makes the field 1 read throw
                            // IndexOutOfRangeException, which the final catch reports, ending the
                            // method.
                            if (al.ROW_NUM.Split('$')[0] == graphKey.ExchangeSegment)
                            {
                                if (al.ROW_NUM.Split('$')[1] == graphKey.Symbol)
                                {
                                    SerializedFiveDayAlerts.Add(al);
                                }
                            }
                        }
                    }

                }

                // With no matching alerts nothing is built or refreshed, and liTool is left empty
                // after the clear above.
                if (SerializedFiveDayAlerts.Count > 0)
                {
                    // The first collected alert is kept aside. After all alerts have been
                    // processed, its ROW_NUM is compared with the container key to decide whether
                    // to refresh oToolHolder.
                    AlertList AlertListItem = SerializedFiveDayAlerts[0];

                    // Each iteration works on one alert. The switch either adds a new tool to
                    // liTool or picks up one built earlier in this loop, so alerts that share an
                    // alert name end up on one tool.
                    foreach (AlertList item in SerializedFiveDayAlerts)
                    {
                        if (item != null)
                        {
                            // Alerts without a ToolType are passed over entirely: no tool is built
                            // and nothing is linked to them.
                            if (item.ToolType != null)
                            {
                                // The alert's own key is checked again, this time against the
                                // container's key instead of graphKey.
                                GraphKey alertKey = GraphKey.GetGraphKey(item.ROW_NUM);
                                // A mismatch returns from the whole method at once. Remaining
                                // alerts are not processed and the oToolHolder refresh at the end
                                // is skipped, but tools already added to liTool stay there.
                                if (oGraphContainer.GraphKey.Symbol != alertKey.Symbol || oGraphContainer.GraphKey.ExchangeSegment != alertKey.ExchangeSegment)
                                {
                                    return;
                                }
                                // ToolType fields are also split on '$'. Field 0 is the tool kind
                                // and field 2 the alert name used for reuse; the other indexes
                                // read below differ by case. ROW_NUM field 2 is compared with
                                // "-10000" in several cases, and field 3 is used as the period for
                                // tools built from defaults.
                                string[] alertDetails = item.ToolType.Split('$');
                                string[] rowDetails = item.ROW_NUM.Split('$');
                                // Enum.Parse throws ArgumentException when field 0 is not a
                                // ToolType name. The ArgumentException handler at the bottom
                                // catches it, so one such alert stops processing of every alert
                                // after it.
                                ToolType objType = (ToolType)Enum.Parse(typeof(ToolType), alertDetails[0]);
                                // Narrows liTool to tools of this kind. Each case then looks
                                // inside this subset for a tool with the same AlertName.
                                objectList = liTool.Where(x => x.ToolType == objType).ToList();
                                // Cleared per alert, so a case that ends without choosing a tool
                                // cannot carry the previous alert's tool into LinkAlert.
                                toolItem = null;
                                switch (objType)
                                {
                                    // A horizontal line is built only when no line of this kind in
                                    // liTool has the alert name from field 2; otherwise the
                                    // existing one is reused.
                                    case ToolType.HorizontalLine:
                                        List<HorizontalLineNew> horizontalList = objectList.OfType<HorizontalLineNew>().Where(x => x.AlertName == alertDetails[2]).ToList();
                                        if (horizontalList.Count == 0)
                                        {
                                            // Only this case has its own try. A bad price or a
                                            // missing CreationDate is logged with a HorizontalLine
                                            // tag, toolItem is nulled so nothing is linked, and
                                            // the loop continues with the next alert.
                                            try
                                            {
                                                // LinePrice is converted once here for the
                                                // saved-styling branch. The defaults branch converts
                                                // it again on its own.
                                                float itemPrice = Convert.ToSingle(item.LinePrice);
                                                // A non-null Period together with a non-zero
                                                // LineWidth is taken to mean the alert carries its
                                                // own drawing settings. That branch copies every
                                                // value from the alert and skips the naming and
                                                // period adjustments below.
                                                if (item.Period != null && item.LineWidth != 0)
                                                {
                                                    toolItem = new HorizontalLineNew(item.AlertName, item.AlertId, item.Period, item.AlertText, item.IsVisibleOnAllPeriods, item.VisibilityMode, item.VisiblePeriods, item.IsActive, itemPrice, item.LabelStyle, item.LineColor, GlobalChartSettings.ShowSelectedObjectName, item.LineStyle, item.LineWidth);
                                                }
                                                else
                                                {
                                                    // The defaults branch takes its name from ToolType
                                                    // field 2 and its period from ROW_NUM field 3. The
                                                    // id is the CreationDate formatted as yyyyMMddHHmmss
                                                    // and read as a 14-digit Int64; a null CreationDate
                                                    // throws InvalidOperationException from Value, which
                                                    // the inner catch handles.
                                                    toolItem = new HorizontalLineNew(alertDetails[2], Convert.ToInt64(item.CreationDate.Value.ToString("yyyyMMddHHmmss")), rowDetails[3], item.AlertText, GlobalChartSettings.ChartSettingValues.HorizontalLineVisibleOnAllPeriods, GlobalChartSettings.ChartSettingValues.HorizontalLineVisibilityMode, GlobalChartSettings.ChartSettingValues.HorizontalLineVisiblePeriods, true, Convert.ToSingle(item.LinePrice), "", GlobalChartSettings.ChartSettingValues.HorizontalLineColor, GlobalChartSettings.ChartSettingValues.HorizontalLineShowName, GlobalChartSettings.ChartSettingValues.HorizontalLineStyle, GlobalChartSettings.ChartSettingValues.HorizontalLineWidth);

                                                    toolItem.ObjectName = "Horizontal Line " + (oGraphContainer.HorizontalLineCount + 1).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                    int lineNumber = oGraphContainer.HorizontalLineCount;
                                                    // While oToolHolder already holds the name, numbers
                                                    // are tried starting from the count itself and
                                                    // rising. Tracing a count of 2: the first retry uses
                                                    // 2 and moves lineNumber to 3, the next uses 3 and
                                                    // the next 4, so the loop ends on the first free
                                                    // number found.
                                                    while (oGraphContainer.oToolHolder.Count(x => x.ObjectName == toolItem.ObjectName) > 0)
                                                    {
                                                        toolItem.ObjectName = "Horizontal Line " + (lineNumber++).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                    }

                                                    // When VisibilityMode is "100", HigherPeriods is
                                                    // filled from GetHigherPeriods for the tool's own
                                                    // period, in a fresh list.
                                                    if (toolItem.VisibilityMode == "100")
                                                    {
                                                        toolItem.HigherPeriods = new List<string>(GetHigherPeriods(toolItem.Period));
                                                    }
                                                    // Three-way rule for visible periods. With no list
                                                    // on the tool but a global list, the global list is
                                                    // copied and the tool's period added. With neither,
                                                    // the list holds only the chart's period. With an
                                                    // existing list, the chart's period is added if it
                                                    // is absent.
                                                    if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.HorizontalLineVisiblePeriods != null)
                                                    {
                                                        toolItem.VisiblePeriods = new List<string>(GlobalChartSettings.ChartSettingValues.HorizontalLineVisiblePeriods);
                                                        if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                        {
                                                            toolItem.VisiblePeriods.Add(toolItem.Period);
                                                        }
                                                    }
                                                    else if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.HorizontalLineVisiblePeriods == null)
                                                    {
                                                        toolItem.VisiblePeriods = new List<string>();
                                                        toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                    }
                                                    else if (toolItem.VisiblePeriods != null)
                                                    {
                                                        if (!toolItem.VisiblePeriods.Contains(oGraphContainer.GraphKey.Period))
                                                        {
                                                            toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                        }
                                                    }
                                                    // Records the chart's current period as one the tool
                                                    // was created on, adding it at most once.
                                                    if (!toolItem.CreatedPeriods.Contains(oGraphContainer.GraphKey.Period.ToString()))
                                                    {
                                                        toolItem.CreatedPeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                    }
                                                }
                                                // Reached by both constructor branches. Adding the
                                                // tool to liTool is what lets later alerts with the
                                                // same name find and reuse it.
                                                liTool.Add(toolItem);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged failures here do not rethrow, so the outer
                                                // handlers never see them and the loop carries on.
                                                EventsManager.RaiseErrorEvent(GeneralEvents.Reference, null, "ERROR IN: LatestToolHolder.RetrieveSerilaizedAlerts HorizontalLine ==> \r\n " + ex.ToString());
                                                toolItem = null;
                                            }

                                        }
                                        else
                                        {
                                            // An existing line with this alert name is reused; the
                                            // new alert is linked to it at the end of the loop
                                            // body.
                                            if (horizontalList != null)
                                            {
                                                toolItem = horizontalList.FirstOrDefault();
                                            }
                                        }

                                        break;
                                    // A retracement is matched by alert name the same way. Its
                                    // anchors come from ToolType fields 5–7 (start date, time
                                    // digits, price) and fields 8–10 (end date, time digits,
                                    // price).
                                    case ToolType.ReTracementLine:
                                        List<ReTracementLineNew> fListReTracements = objectList.OfType<ReTracementLineNew>().Where(x => x.AlertName == alertDetails[2]).ToList();
                                        if (fListReTracements.Count() == 0)
                                        {
                                            string lStart = "";
                                            // Time digits become hh:mm:ss. Five digits gain a
                                            // leading zero, so "93015" becomes "09:30:15", and six
                                            // digits are split in place, so "153000" becomes
                                            // "15:30:00". "0" or blank leaves the time empty,
                                            // while other lengths reach Substring and throw
                                            // ArgumentOutOfRangeException, which the outer
                                            // ArgumentException handler catches.
                                            if (alertDetails[6] != "0")
                                            {
                                                if (alertDetails[6].Trim().Length != 0)
                                                {
                                                    if (alertDetails[6].Length == 5)
                                                    {
                                                        lStart = "0" + alertDetails[6].Substring(0, 1) + ":" + alertDetails[6].Substring(1, 2) + ":" + alertDetails[6].Substring(3, 2);
                                                    }
                                                    else
                                                    {
                                                        lStart = alertDetails[6].Substring(0, 2) + ":" + alertDetails[6].Substring(2, 2) + ":" + alertDetails[6].Substring(4, 2);
                                                    }
                                                }
                                            }

                                            // The end time follows the same conversion rules as
                                            // the start time, using field 9.
                                            string lEnd = "";
                                            if (alertDetails[9] != "0")
                                            {
                                                if (alertDetails[9].Trim().Length != 0)
                                                {
                                                    if (alertDetails[9].Length == 5)
                                                    {
                                                        lEnd = "0" + alertDetails[9].Substring(0, 1) + ":" + alertDetails[9].Substring(1, 2) + ":" + alertDetails[9].Substring(3, 2);
                                                    }
                                                    else
                                                    {
                                                        lEnd = alertDetails[9].Substring(0, 2) + ":" + alertDetails[9].Substring(2, 2) + ":" + alertDetails[9].Substring(4, 2);
                                                    }
                                                }
                                            }

                                            // Bar indices come from the container's date lookup,
                                            // with the date fields read as Int32 and the converted
                                            // times passed as text. These indices become the
                                            // retracement's start and end positions.
                                            int start = oGraphContainer.GetBarIndexForDate(Convert.ToInt32(alertDetails[5]), lStart);
                                            int end = oGraphContainer.GetBarIndexForDate(Convert.ToInt32(alertDetails[8]), lEnd);

                                            // Same choice as for horizontal lines: an alert with
                                            // its own Period and LineWidth keeps its saved
                                            // settings, while extend, level colours, percentages
                                            // and show-prices always come from
                                            // GlobalChartSettings.
                                            if (item.Period != null && item.LineWidth != 0)
                                            {
                                                toolItem = new ReTracementLineNew(item.AlertName, item.AlertId, item.Period, item.AlertText, item.IsVisibleOnAllPeriods, item.VisibilityMode, item.VisiblePeriods, item.IsActive, start, Convert.ToSingle(alertDetails[7]), end, Convert.ToSingle(alertDetails[10]), GlobalChartSettings.ChartSettingValues.RetracementExtendLines, item.LabelStyle, item.LineColor, GlobalChartSettings.ChartSettingValues.RetracementLevelColors, GlobalChartSettings.ChartSettingValues.ExtremePercentValues, GlobalChartSettings.ChartSettingValues.RetracementShowPrices, true, item.LineStyle, item.LineWidth, alertDetails[5], alertDetails[8], lStart, lEnd, GlobalChartSettings.ShowSelectedObjectName);
                                            }
                                            else
                                            {
                                                // In the defaults branch, name and period come from
                                                // ToolType field 2 and ROW_NUM field 3. The id is
                                                // built from CreationDate as for horizontal lines,
                                                // but with no inner try, so a null CreationDate ends
                                                // the method through the outer catch.
                                                toolItem = new ReTracementLineNew(alertDetails[2], Convert.ToInt64(item.CreationDate.Value.ToString("yyyyMMddHHmmss")), rowDetails[3], item.AlertText, GlobalChartSettings.ChartSettingValues.RetracementVisibleOnAllPeriods, GlobalChartSettings.ChartSettingValues.RetracementVisibilityMode, GlobalChartSettings.ChartSettingValues.RetracementVisiblePeriods, true, start, Convert.ToSingle(alertDetails[7]), end, Convert.ToSingle(alertDetails[10]), GlobalChartSettings.ChartSettingValues.RetracementExtendLines, "", GlobalChartSettings.ChartSettingValues.RetracementLineColor, GlobalChartSettings.ChartSettingValues.RetracementLevelColors, GlobalChartSettings.ChartSettingValues.ExtremePercentValues, GlobalChartSettings.ChartSettingValues.RetracementShowPrices, true, GlobalChartSettings.ChartSettingValues.RetracementLineStyle, GlobalChartSettings.ChartSettingValues.RetracementLineWidth, alertDetails[5], alertDetails[8], lStart, lEnd, GlobalChartSettings.chartSettingValues.RetracementShowName);

                                                if (toolItem.VisibilityMode == "100")
                                                {
                                                    toolItem.HigherPeriods = new List<string>(GetHigherPeriods(toolItem.Period));
                                                }
                                                if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.RetracementVisiblePeriods != null)
                                                {
                                                    toolItem.VisiblePeriods = new List<string>(GlobalChartSettings.ChartSettingValues.RetracementVisiblePeriods);
                                                    if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(toolItem.Period);
                                                    }
                                                }
                                                else if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.RetracementVisiblePeriods == null)
                                                {
                                                    toolItem.VisiblePeriods = new List<string>();
                                                    toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                }
                                                else if (toolItem.VisiblePeriods != null)
                                                {
                                                    if (!toolItem.VisiblePeriods.Contains(oGraphContainer.GraphKey.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                    }
                                                }
                                                if (!toolItem.CreatedPeriods.Contains(oGraphContainer.GraphKey.Period.ToString()))
                                                {
                                                    toolItem.CreatedPeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                }

                                                // Naming uses RetracementCount and the same retry
                                                // loop as horizontal lines. Here the name is set
                                                // after the period lists rather than before, which
                                                // makes no difference because the two steps do not
                                                // depend on each other.
                                                toolItem.ObjectName = "Retracement " + (oGraphContainer.RetracementCount + 1).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                int lineNumber = oGraphContainer.RetracementCount;
                                                while (oGraphContainer.oToolHolder.Count(x => x.ObjectName == toolItem.ObjectName) > 0)
                                                {
                                                    toolItem.ObjectName = "Retracement " + (lineNumber++).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                }
                                            }

                                            // Maps each configured percentage to the price text
                                            // for that level. The finished map is assigned to the
                                            // tool's hRTLinePrices.
                                            Dictionary<float, string> lRTLinesPrices = new Dictionary<float, string>();

                                            float price;
                                            float end1;
                                            // Points for the start and end dates are only compared
                                            // with each other, to pick the direction of the
                                            // levels; tick charts pass an empty time to the
                                            // lookup.
                                            if (oGraphContainer.GraphKey.GraphDataType != GraphDataType.TickChart)
                                            {
                                                price = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[5]), lStart);
                                                end1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[8]), lEnd);
                                            }
                                            else
                                            {
                                                price = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[5]), "");
                                                end1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[8]), "");
                                            }

                                            // v is the absolute price range between the two
                                            // anchors, from fields 7 and 10.
                                            float v = Math.Abs((float)Convert.ToDouble(alertDetails[7]) - (float)Convert.ToDouble(alertDetails[10]));
                                            foreach (float itValue in GlobalChartSettings.ChartSettingValues.ExtremePercentValues)
                                            {

                                                // Each level is a percentage of the range. For
                                                // example, with anchors 100 and 150 and a level of
                                                // 61.8, value is 50 × 61.8 / 100 = 30.9.
                                                float value = v * itValue / 100f;

                                                // When the start point is below the end point,
                                                // levels are measured from the end anchor toward the
                                                // start: 150 − 30.9 = 119.1 in the example.
                                                // Otherwise they are measured from the start anchor
                                                // toward the end: 100 + 30.9 = 130.9.
                                                if (price < end1)
                                                {
                                                    if (Convert.ToDouble(alertDetails[7]) < Convert.ToDouble(alertDetails[10]))
                                                    {
                                                        value = (float)Convert.ToDouble(alertDetails[10]) - value;
                                                    }
                                                    else
                                                    {
                                                        value = (float)Convert.ToDouble(alertDetails[10]) + value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (Convert.ToDouble(alertDetails[7]) < Convert.ToDouble(alertDetails[10]))
                                                    {
                                                        value = (float)Convert.ToDouble(alertDetails[7]) + value;
                                                    }
                                                    else
                                                    {
                                                        value = (float)Convert.ToDouble(alertDetails[7]) - value;
                                                    }
                                                }
                                                // Prices for the NSECDS and BSECDS segments get four
                                                // decimals and all others two, so 119.1 is stored as
                                                // "119.1000" or "119.10".
                                                if (graphKey.ExchangeSegment == "NSECDS" || graphKey.ExchangeSegment == "BSECDS")
                                                {
                                                    // Dictionary.Add throws ArgumentException on a
                                                    // repeated key. A percentage listed twice in
                                                    // ExtremePercentValues would therefore stop the
                                                    // whole method through the outer handler.
                                                    lRTLinesPrices.Add(itValue, value.ToString("F4"));
                                                }
                                                else
                                                {
                                                    lRTLinesPrices.Add(itValue, value.ToString("F2"));
                                                }
                                            }
                                            // Field 4 is read as a level key and field 3 as its
                                            // text. The text replaces the computed entry for that
                                            // level, or is added as a new entry when the level is
                                            // not in the configured list.
                                            if (lRTLinesPrices.ContainsKey((float)Convert.ToDouble(alertDetails[4])))
                                            {
                                                lRTLinesPrices[(float)Convert.ToDouble(alertDetails[4])] = alertDetails[3];
                                            }
                                            else
                                            {
                                                lRTLinesPrices.Add((float)Convert.ToDouble(alertDetails[4]), alertDetails[3]);
                                            }
                                            ((ReTracementLineNew)toolItem).hRTLinePrices = lRTLinesPrices;
                                            // The cast to ReTracementLineNew above holds because
                                            // both constructor branches build that type. The tool
                                            // is added to liTool even when it kept its saved
                                            // settings, so later alerts with the same name reuse
                                            // it.
                                            liTool.Add(toolItem);
                                        }
                                        else
                                        {
                                            if (objectList != null)
                                            {
                                                // A retracement already built in this call under the
                                                // same name is reused as is; the new alert only gets
                                                // linked to it.
                                                toolItem = fListReTracements.FirstOrDefault();
                                            }
                                        }
                                        break;
                                    // A trend line reads its start from ToolType fields 3–5 (date,
                                    // time digits, price) and its end from fields 6–8. Fields 9
                                    // and 10 decide whether the start and end are shown.
                                    case ToolType.TrendLine:
                                        List<TTTrendLineNew> fListtrends = objectList.OfType<TTTrendLineNew>().Where(x => x.AlertName == alertDetails[2]).ToList();
                                        if (fListtrends.Count() == 0)
                                        {
                                            string mstart = string.Empty;
                                            string mend = string.Empty;
                                            // Time digits are converted as for retracements: five
                                            // digits gain a leading zero and six are split in
                                            // place. The start conversion runs only when field 6
                                            // is non-blank, and both conversions are skipped when
                                            // field 4 is null or empty.
                                            if (!string.IsNullOrEmpty(alertDetails[4]))
                                            {
                                                if (alertDetails[4].Trim() != "0")
                                                {
                                                    if (alertDetails[6].Trim().Length != 0)
                                                    {
                                                        if (alertDetails[4].Length == 5)
                                                        {
                                                            mstart = "0" + alertDetails[4].Substring(0, 1) + ":" + alertDetails[4].Substring(1, 2) + ":" + alertDetails[4].Substring(3, 2);
                                                        }
                                                        else
                                                        {
                                                            mstart = alertDetails[4].Substring(0, 2) + ":" + alertDetails[4].Substring(2, 2) + ":" + alertDetails[4].Substring(4, 2);
                                                        }
                                                    }
                                                }
                                                if (alertDetails[7].Trim() != "0")
                                                {
                                                    if (alertDetails[7].Trim().Length != 0)
                                                    {
                                                        if (alertDetails[7].Length == 5)
                                                        {
                                                            mend = "0" + alertDetails[7].Substring(0, 1) + ":" + alertDetails[7].Substring(1, 2) + ":" + alertDetails[7].Substring(3, 2);
                                                        }
                                                        else
                                                        {
                                                            mend = alertDetails[7].Substring(0, 2) + ":" + alertDetails[7].Substring(2, 2) + ":" + alertDetails[7].Substring(4, 2);
                                                        }
                                                    }
                                                }
                                            }
                                            float start1;
                                            float end1;
                                            // With ROW_NUM field 2 other than "-10000", dates are
                                            // read as double and the converted times are used.
                                            // With "-10000", dates are read as Int32 and the time
                                            // is left empty.
                                            if (rowDetails[2] != "-10000")
                                            {
                                                start1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[3]), mstart);
                                                end1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[6]), mend);
                                            }
                                            else
                                            {
                                                start1 = oGraphContainer.GetPointForDate(Convert.ToInt32(alertDetails[3]), "");
                                                end1 = oGraphContainer.GetPointForDate(Convert.ToInt32(alertDetails[6]), "");
                                            }
                                            // Points from the date lookup are truncated to int and
                                            // turned into bar indices; these indices, not the
                                            // points, are passed to the constructor.
                                            int start = oGraphContainer.GetBarIndexAtPoint((int)start1, false);
                                            int end = oGraphContainer.GetBarIndexAtPoint((int)end1, false);
                                            bool showstart = false;
                                            // showstart and showend become true only when fields 9
                                            // and 10 are exactly "-10000".
                                            if (alertDetails[9] == "-10000")
                                            {
                                                showstart = true;
                                            }
                                            bool showend = false;
                                            if (alertDetails[10] == "-10000")
                                            {
                                                showend = true;
                                            }
                                            // Trend lines use a stricter test than the other kinds
                                            // before keeping saved settings. The alert must have a
                                            // Period, AlertName, non-zero AlertId, VisibilityMode
                                            // and VisiblePeriods; otherwise defaults are used.
                                            if (item.Period != null && item.AlertName != null && item.AlertId != 0 && item.VisibilityMode != null && item.VisiblePeriods != null)
                                            {
                                                toolItem = new TTTrendLineNew(item.AlertName, item.AlertId, item.Period, item.AlertText, item.IsVisibleOnAllPeriods, item.VisibilityMode, item.VisiblePeriods, item.IsActive, start, Convert.ToSingle(alertDetails[5]), end, Convert.ToSingle(alertDetails[8]), true, item.LabelStyle, showstart, showend, item.LineColor, alertDetails[3], alertDetails[6], mstart, mend, item.LineStyle, item.LineWidth, GlobalChartSettings.ShowSelectedObjectName);
                                            }
                                            else
                                            {
                                                // In the defaults branch, GlobalChartSettings'
                                                // TrendLineExtendLeft and TrendLineExtendRight take
                                                // the argument positions that showstart and showend
                                                // fill in the saved-settings call, so the two flags
                                                // only reach the constructor through that call.
                                                toolItem = new TTTrendLineNew(alertDetails[2], Convert.ToInt64(item.CreationDate.Value.ToString("yyyyMMddHHmmss")), rowDetails[3], item.AlertText, GlobalChartSettings.ChartSettingValues.TrendLineVisibleOnAllPeriods, GlobalChartSettings.ChartSettingValues.TrendLineVisibilityMode, GlobalChartSettings.ChartSettingValues.TrendLineVisiblePeriods, true, start, Convert.ToSingle(alertDetails[5]), end, Convert.ToSingle(alertDetails[8]), true, "", GlobalChartSettings.ChartSettingValues.TrendLineExtendLeft, GlobalChartSettings.ChartSettingValues.TrendLineExtendRight, GlobalChartSettings.ChartSettingValues.TrendLineColor, alertDetails[3], alertDetails[6], mstart, mend, GlobalChartSettings.ChartSettingValues.TrendLineStyle, GlobalChartSettings.ChartSettingValues.TrendLineWidth, GlobalChartSettings.ChartSettingValues.TrendLineShowName);

                                                if (toolItem.VisibilityMode == "100")
                                                {
                                                    toolItem.HigherPeriods = new List<string>(GetHigherPeriods(toolItem.Period));
                                                }
                                                if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.TrendLineVisiblePeriods != null)
                                                {
                                                    toolItem.VisiblePeriods = new List<string>(GlobalChartSettings.ChartSettingValues.TrendLineVisiblePeriods);
                                                    if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(toolItem.Period);
                                                    }
                                                }
                                                else if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.TrendLineVisiblePeriods == null)
                                                {
                                                    // When both lists are missing, trend lines fall back
                                                    // to the tool's own period, whereas horizontal lines
                                                    // and retracements use the chart's period.
                                                    toolItem.VisiblePeriods = new List<string>();
                                                    if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(toolItem.Period);
                                                    }
                                                }
                                                else if (toolItem.VisiblePeriods != null)
                                                {
                                                    if (!toolItem.VisiblePeriods.Contains(oGraphContainer.GraphKey.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                    }
                                                }
                                                if (!toolItem.CreatedPeriods.Contains(oGraphContainer.GraphKey.Period.ToString()))
                                                {
                                                    toolItem.CreatedPeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                }

                                                // Naming uses TrendLineCount with the same retry
                                                // loop against oToolHolder names as the other kinds.
                                                toolItem.ObjectName = "Trend Line " + (oGraphContainer.TrendLineCount + 1).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                int lineNumber = oGraphContainer.TrendLineCount;
                                                while (oGraphContainer.oToolHolder.Count(x => x.ObjectName == toolItem.ObjectName) > 0)
                                                {
                                                    toolItem.ObjectName = "Trend Line " + (lineNumber++).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                }
                                            }

                                            liTool.Add(toolItem);

                                        }
                                        else
                                        {
                                            if (objectList != null)
                                            {
                                                toolItem = fListtrends.FirstOrDefault();
                                            }
                                        }
                                        break;
                                    // Rays are built as TTTrendLineNew and matched by alert name
                                    // inside objectList, which holds only tools of the Ray kind,
                                    // so a trend line with the same name is never reused for a
                                    // ray.
                                    case ToolType.Ray:
                                        List<TTTrendLineNew> fListRays = objectList.OfType<TTTrendLineNew>().Where(x => x.AlertName == alertDetails[2]).ToList();
                                        if (fListRays.Count() == 0)
                                        {
                                            // Start and end times use the same digit conversion as
                                            // trend lines. Each is skipped when its field is null,
                                            // empty or "0".
                                            string rstart = string.Empty;
                                            if (!string.IsNullOrEmpty(alertDetails[4]))
                                            {
                                                if (alertDetails[4].Trim() != "0")
                                                {
                                                    if (alertDetails[4].Length == 5)
                                                    {
                                                        rstart = "0" + alertDetails[4].Substring(0, 1) + ":" + alertDetails[4].Substring(1, 2) + ":" + alertDetails[4].Substring(3, 2);
                                                    }
                                                    else
                                                    {
                                                        rstart = alertDetails[4].Substring(0, 2) + ":" + alertDetails[4].Substring(2, 2) + ":" + alertDetails[4].Substring(4, 2);
                                                    }
                                                }
                                            }
                                            string rend = string.Empty;
                                            if (!string.IsNullOrEmpty(alertDetails[7]))
                                            {
                                                if (alertDetails[7].Trim() != "0")
                                                {
                                                    if (alertDetails[7].Length == 5)
                                                    {
                                                        rend = "0" + alertDetails[7].Substring(0, 1) + ":" + alertDetails[7].Substring(1, 2) + ":" + alertDetails[7].Substring(3, 2);
                                                    }
                                                    else
                                                    {
                                                        rend = alertDetails[7].Substring(0, 2) + ":" + alertDetails[7].Substring(2, 2) + ":" + alertDetails[7].Substring(4, 2);
                                                    }
                                                }
                                            }
                                            float start1;
                                            float end1;
                                            // Dates are read the same way as for trend lines,
                                            // choosing on ROW_NUM field 2 against "-10000".
                                            if (rowDetails[2] != "-10000")
                                            {
                                                start1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[3]), rstart);
                                                end1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[6]), rend);
                                            }
                                            else
                                            {
                                                start1 = oGraphContainer.GetPointForDate(Convert.ToInt32(alertDetails[3]), "");
                                                end1 = oGraphContainer.GetPointForDate(Convert.ToInt32(alertDetails[6]), "");
                                            }
                                            int start = oGraphContainer.GetBarIndexAtPoint((int)start1, false);
                                            int end = oGraphContainer.GetBarIndexAtPoint((int)end1, false);
                                            bool showstart = false;
                                            if (alertDetails[9] == "-10000")
                                            {
                                                showstart = true;
                                            }
                                            bool showend = false;
                                            if (alertDetails[10] == "-10000")
                                            {
                                                showend = true;
                                            }
                                            // Unlike trend lines, rays keep saved settings when
                                            // Period is non-null and LineWidth is non-zero,
                                            // matching horizontal lines and retracements.
                                            if (item.Period != null && item.LineWidth != 0)
                                            {
                                                // Apart from the settings used, this call differs
                                                // from the trend-line call in passing false in the
                                                // thirteenth argument, where trend lines pass true.
                                                toolItem = new TTTrendLineNew(item.AlertName, item.AlertId, item.Period, item.AlertText, item.IsVisibleOnAllPeriods, item.VisibilityMode, item.VisiblePeriods, item.IsActive, start, Convert.ToSingle(alertDetails[5]), end, Convert.ToSingle(alertDetails[8]), false, item.LabelStyle, showstart, showend, item.LineColor, alertDetails[3], alertDetails[6], rstart, rend, item.LineStyle, item.LineWidth, GlobalChartSettings.ShowSelectedObjectName);
                                            }
                                            else
                                            {
                                                toolItem = new TTTrendLineNew(alertDetails[2], Convert.ToInt64(item.CreationDate.Value.ToString("yyyyMMddHHmmss")), rowDetails[3], item.AlertText, GlobalChartSettings.ChartSettingValues.RayVisibleOnAllPeriods, GlobalChartSettings.ChartSettingValues.RayVisibilityMode, GlobalChartSettings.ChartSettingValues.RayVisiblePeriods, true, start, Convert.ToSingle(alertDetails[5]), end, Convert.ToSingle(alertDetails[8]), false, "", GlobalChartSettings.ChartSettingValues.RayExtendLeft, GlobalChartSettings.ChartSettingValues.RayExtendRight, GlobalChartSettings.ChartSettingValues.RayColor, alertDetails[3], alertDetails[6], rstart, rend, GlobalChartSettings.ChartSettingValues.RayStyle, GlobalChartSettings.ChartSettingValues.RayWidth, GlobalChartSettings.ChartSettingValues.RayShowName);

                                                if (toolItem.VisibilityMode == "100")
                                                {
                                                    toolItem.HigherPeriods = new List<string>(GetHigherPeriods(toolItem.Period));
                                                }
                                                if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.RayVisiblePeriods != null)
                                                {
                                                    toolItem.VisiblePeriods = new List<string>(GlobalChartSettings.ChartSettingValues.RayVisiblePeriods);
                                                    if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(toolItem.Period);
                                                    }
                                                }
                                                else if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.RayVisiblePeriods == null)
                                                {
                                                    toolItem.VisiblePeriods = new List<string>();
                                                    if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(toolItem.Period);
                                                    }
                                                }
                                                // This check is a separate if, not an else branch.
                                                // It therefore also runs after the two fill-in
                                                // branches above and adds the chart's period
                                                // whenever it is missing.
                                                if (toolItem.VisiblePeriods != null)
                                                {
                                                    if (!toolItem.VisiblePeriods.Contains(oGraphContainer.GraphKey.Period))
                                                    {
                                                        toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                    }
                                                }
                                                if (!toolItem.CreatedPeriods.Contains(oGraphContainer.GraphKey.Period.ToString()))
                                                {
                                                    toolItem.CreatedPeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                }

                                                // Naming uses RayCount and the same retry loop
                                                // against oToolHolder names.
                                                toolItem.ObjectName = "Ray " + (oGraphContainer.RayCount + 1).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                int lineNumber = oGraphContainer.RayCount;
                                                while (oGraphContainer.oToolHolder.Count(x => x.ObjectName == toolItem.ObjectName) > 0)
                                                {
                                                    toolItem.ObjectName = "Ray " + (lineNumber++).ToString() + "-" + oGraphContainer.GetObjectNameSuffix(toolItem);
                                                }
                                            }

                                            liTool.Add(toolItem);
                                        }
                                        else
                                        {
                                            if (objectList != null)
                                            {
                                                toolItem = fListRays.FirstOrDefault();
                                            }
                                        }
                                        break;
                                    // Filled and zone rectangles share one path. The tool type,
                                    // taken from field 0, is passed into the constructor as text,
                                    // and ZoneRectangleNew is used for both.
                                    case ToolType.FilledRectangle:
                                    case ToolType.ZoneRectangle:
                                        {
                                            // An existing rectangle with the same alert name is
                                            // matched only among tools of the same ToolType.
                                            List<ZoneRectangleNew> zlist = objectList.OfType<ZoneRectangleNew>().Where(x => x.AlertName == alertDetails[2]).ToList();
                                            List<AlertList> alerts = new List<AlertList>();
                                            // Gathers every alert describing the same rectangle:
                                            // same dates, prices equal after rounding to 2 places,
                                            // same alert mode, same instrument and same tool kind.
                                            // Alerts with a null ToolType are skipped here.
                                            foreach (AlertList itAlert in SerializedFiveDayAlerts)
                                            {
                                                if (itAlert.ToolType == null)
                                                {
                                                    continue;
                                                }
                                                GraphKey fListKey = GraphKey.GetGraphKey(itAlert.ROW_NUM);
                                                string[] fList = itAlert.ToolType.Split('$');
                                                if (fList[3] == alertDetails[3])
                                                {
                                                    if (fList[6] == alertDetails[6])
                                                    {
                                                        // Prices are compared as text after rounding to two
                                                        // places. For example, 101.234 and 101.2349 both
                                                        // give "101.23" and count as equal.
                                                        if (Math.Round(Convert.ToDouble(fList[5]), 2).ToString() == Math.Round(Convert.ToDouble(alertDetails[5]), 2).ToString())
                                                        {
                                                            if (Math.Round(Convert.ToDouble(fList[8]), 2).ToString() == Math.Round(Convert.ToDouble(alertDetails[8]), 2).ToString())
                                                            {
                                                                // Field 15 of the current alert is compared with
                                                                // each candidate's AlertMode, so rectangles with the
                                                                // same corners but different modes stay in separate
                                                                // groups.
                                                                if (itAlert.AlertMode == alertDetails[15])
                                                                {
                                                                    if (fListKey.ExchangeSegment == oGraphContainer.GraphKey.ExchangeSegment)
                                                                    {
                                                                        if (fListKey.Symbol == oGraphContainer.GraphKey.Symbol)
                                                                        {
                                                                            if ((ToolType)Enum.Parse(typeof(ToolType), fList[0]) == objType)
                                                                            {
                                                                                alerts.Add(itAlert);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }

                                            // Merges the periods of all matching alerts. An alert
                                            // whose Period is not yet present adds its
                                            // VisiblePeriods, or its Period when it has none. For
                                            // example, one alert on "5" with no list and one on
                                            // "15" with ["15","60"] give ["5","15","60"].
                                            List<string> downTimes = new List<string>();
                                            foreach (AlertList itAlert in alerts)
                                            {
                                                if (!downTimes.Contains(itAlert.Period))
                                                {
                                                    if (itAlert.VisiblePeriods == null)
                                                    {
                                                        downTimes.Add(itAlert.Period);
                                                    }
                                                    else
                                                    {
                                                        downTimes.AddRange(itAlert.VisiblePeriods);
                                                    }
                                                }
                                            }
                                            // Only a rectangle that no existing tool matches by
                                            // name is built. A match is reused, and the period
                                            // list gathered above goes unused in that case.
                                            if (zlist.Count() == 0)
                                            {
                                                // Start and end times are kept as they are when they
                                                // already contain ':'. Otherwise they are converted
                                                // from digits: "0" or empty gives an empty string,
                                                // five digits gain a leading zero, and other lengths
                                                // are split in pairs.
                                                string end = alertDetails[4];
                                                string eye = alertDetails[7];

                                                if (!alertDetails[4].Contains(":"))
                                                {
                                                    end = string.Empty;
                                                    if (alertDetails[4].Trim() != "0")
                                                    {
                                                        if (alertDetails[4].Length != 0)
                                                        {
                                                            if (alertDetails[4].Length == 5)
                                                            {
                                                                end = "0" + alertDetails[4].Substring(0, 1) + ":" + alertDetails[4].Substring(1, 2) + ":" + alertDetails[4].Substring(3, 2);
                                                            }
                                                            else
                                                            {
                                                                end = alertDetails[4].Substring(0, 2) + ":" + alertDetails[4].Substring(2, 2) + ":" + alertDetails[4].Substring(4, 2);
                                                            }
                                                        }
                                                    }
                                                }
                                                if (!alertDetails[7].Contains(":"))
                                                {
                                                    eye = string.Empty;
                                                    if (alertDetails[7].Trim() != "0")
                                                    {
                                                        if (alertDetails[7].Length != 0)
                                                        {
                                                            if (alertDetails[7].Length == 5)
                                                            {
                                                                eye = "0" + alertDetails[7].Substring(0, 1) + ":" + alertDetails[7].Substring(1, 2) + ":" + alertDetails[7].Substring(3, 2);
                                                            }
                                                            else
                                                            {
                                                                eye = alertDetails[7].Substring(0, 2) + ":" + alertDetails[7].Substring(2, 2) + ":" + alertDetails[7].Substring(4, 2);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Dates are read as for trend lines and rays,
                                                // choosing on ROW_NUM field 2 against "-10000".
                                                float end1;
                                                float start1;
                                                if (rowDetails[2] != "-10000")
                                                {
                                                    start1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[3]), end);
                                                    end1 = oGraphContainer.GetPointForDate(Convert.ToDouble(alertDetails[6]), eye);
                                                }
                                                else
                                                {
                                                    start1 = oGraphContainer.GetPointForDate(Convert.ToInt32(alertDetails[3]), "");
                                                    end1 = oGraphContainer.GetPointForDate(Convert.ToInt32(alertDetails[6]), "");
                                                }
                                                // start and end22 are bar indices for the two
                                                // corners; end1 and start1 are kept for the width
                                                // below.
                                                int start = oGraphContainer.GetBarIndexAtPoint((int)start1, false);
                                                int end22 = oGraphContainer.GetBarIndexAtPoint((int)end1, false);

                                                // This edits the shared alert object, so its
                                                // LabelStyle stays an empty string after this call.
                                                if (item.LabelStyle == null)
                                                {
                                                    item.LabelStyle = "";
                                                }

                                                // end3 is the absolute difference between the lookup
                                                // results for the two prices in fields 5 and 8, with
                                                // LabelStyle passed as the second argument. end4 is
                                                // the absolute difference between the two date
                                                // points, both truncated to int.
                                                float end2 = oGraphContainer.GetPointForDate(double.Parse(alertDetails[5]), item.LabelStyle);
                                                int end3 = (int)Math.Abs(oGraphContainer.GetPointForDate(double.Parse(alertDetails[8]), item.LabelStyle) - end2);
                                                int end4 = (int)Math.Abs(end1 - start1);
                                                // Saved settings are used when the alert has a
                                                // Period and a non-zero LineWidth. Those tools are
                                                // always built with "Custom" visibility and the
                                                // merged downTimes list.
                                                if (item.Period != null && item.LineWidth != 0)
                                                {
                                                    // A non-zero FillOpacity means fill, line and text
                                                    // settings come from the alert itself. Otherwise the
                                                    // Zone defaults are used, ShowText is false and
                                                    // Period comes from the alert.
                                                    if (item.FillOpacity != 0)
                                                    {
                                                        toolItem = new ZoneRectangleNew(item.AlertName, item.AlertId, item.Period, item.AlertText, true, "Custom", downTimes, true, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), objType.ToString(), oGraphContainer.GraphKey.GraphDataType.ToString(), item.Period, end3, end4, end, eye, alertDetails[3], alertDetails[6], item.FillOpacity, item.FillColor, item.LineColor, item.LineStyle, item.LineWidth, item.TextColor, item.TextFont, item.ShowText, item.TextPosition, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), alertDetails[3], alertDetails[6], end, eye, oGraphContainer.TimeFrame.ToString(), false, "0", "0", false);
                                                    }
                                                    else
                                                    {
                                                        toolItem = new ZoneRectangleNew(item.AlertName, item.AlertId, item.Period, item.AlertText, true, "Custom", downTimes, true, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), objType.ToString(), oGraphContainer.GraphKey.GraphDataType.ToString(), item.Period, end3, end4, end, eye, alertDetails[3], alertDetails[6], GlobalChartSettings.ChartSettingValues.ZoneFillOpacity, GlobalChartSettings.ChartSettingValues.ZoneFillColor, GlobalChartSettings.ChartSettingValues.ZoneLineColor, GlobalChartSettings.ChartSettingValues.ZoneLineStyle, GlobalChartSettings.ChartSettingValues.ZoneLineWidth, GlobalChartSettings.ChartSettingValues.ZoneTextColor, GlobalChartSettings.ChartSettingValues.RectangleTextFont, false, GlobalChartSettings.ChartSettingValues.ZoneTextPosition, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), alertDetails[3], alertDetails[6], end, eye, oGraphContainer.TimeFrame.ToString(), false, "0", "0", false);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without saved settings, a "ZoneRectangle" alert
                                                    // uses the Zone defaults with "Custom" visibility
                                                    // and downTimes. The FilledRectangle kind keeps the
                                                    // alert's own visibility values and takes its
                                                    // defaults from the FilledRectangle settings.
                                                    if (alertDetails[0] == "ZoneRectangle")
                                                    {
                                                        // Writes ROW_NUM field 3 into the alert's Period
                                                        // before the call, so the same value reaches both
                                                        // period arguments of the constructor.
                                                        item.Period = rowDetails[3];
                                                        toolItem = new ZoneRectangleNew(item.AlertName, item.AlertId, rowDetails[3], item.AlertText, true, "Custom", downTimes, true, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), objType.ToString(), oGraphContainer.GraphKey.GraphDataType.ToString(), item.Period, end3, end4, end, eye, alertDetails[3], alertDetails[6], GlobalChartSettings.ChartSettingValues.ZoneFillOpacity, GlobalChartSettings.ChartSettingValues.ZoneFillColor, GlobalChartSettings.ChartSettingValues.ZoneLineColor, GlobalChartSettings.ChartSettingValues.ZoneLineStyle, GlobalChartSettings.ChartSettingValues.ZoneLineWidth, GlobalChartSettings.ChartSettingValues.ZoneTextColor, GlobalChartSettings.ChartSettingValues.RectangleTextFont, false, GlobalChartSettings.ChartSettingValues.ZoneTextPosition, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), alertDetails[3], alertDetails[6], end, eye, oGraphContainer.TimeFrame.ToString(), false, "0", "0", false);
                                                    }
                                                    else
                                                    {
                                                        item.Period = rowDetails[3];
                                                        toolItem = new ZoneRectangleNew(item.AlertName, item.AlertId, rowDetails[3], item.AlertText, item.IsVisibleOnAllPeriods, item.VisibilityMode, item.VisiblePeriods, true, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), objType.ToString(), oGraphContainer.GraphKey.GraphDataType.ToString(), item.Period, end3, end4, end, eye, alertDetails[3], alertDetails[6], GlobalChartSettings.ChartSettingValues.FilledRectangleFillOpacity, GlobalChartSettings.ChartSettingValues.FilledRectangleFillColor, GlobalChartSettings.ChartSettingValues.FilledRectangleLineColor, GlobalChartSettings.ChartSettingValues.FilledRectangleLineStyle, GlobalChartSettings.ChartSettingValues.FilledRectangleLineWidth, GlobalChartSettings.ChartSettingValues.FilledRectangleTextColor, GlobalChartSettings.ChartSettingValues.RectangleTextFont, false, GlobalChartSettings.ChartSettingValues.FilledRectangleTextPosition, start, end22, Convert.ToSingle(alertDetails[5]), Convert.ToSingle(alertDetails[8]), alertDetails[3], alertDetails[6], end, eye, oGraphContainer.TimeFrame.ToString(), false, "0", "0", false);
                                                    }

                                                    // The HigherPeriods, visible-period and
                                                    // created-period adjustments run only for rectangles
                                                    // built from defaults. Those built from saved
                                                    // settings keep the lists given to the constructor.
                                                    if (toolItem.VisibilityMode == "100")
                                                    {
                                                        toolItem.HigherPeriods = new List<string>(GetHigherPeriods(toolItem.Period));
                                                    }
                                                    if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.RayVisiblePeriods != null)
                                                    {
                                                        toolItem.VisiblePeriods = new List<string>(GlobalChartSettings.ChartSettingValues.RayVisiblePeriods);
                                                        if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                        {
                                                            toolItem.VisiblePeriods.Add(toolItem.Period);
                                                        }
                                                    }
                                                    else if (toolItem.VisiblePeriods == null && GlobalChartSettings.ChartSettingValues.TrendLineVisiblePeriods == null)
                                                    {
                                                        toolItem.VisiblePeriods = new List<string>();
                                                        if (!toolItem.VisiblePeriods.Contains(toolItem.Period))
                                                        {
                                                            toolItem.VisiblePeriods.Add(toolItem.Period);
                                                        }
                                                    }
                                                    if (toolItem.VisiblePeriods != null)
                                                    {
                                                        if (!toolItem.VisiblePeriods.Contains(oGraphContainer.GraphKey.Period))
                                                        {
                                                            toolItem.VisiblePeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                        }
                                                    }
                                                    if (!toolItem.CreatedPeriods.Contains(oGraphContainer.GraphKey.Period.ToString()))
                                                    {
                                                        toolItem.CreatedPeriods.Add(oGraphContainer.GraphKey.Period.ToString());
                                                    }
                                                }

                                                // A rectangle built without a PropertyID gets "Zone
                                                // " plus the container's graphPropertyIndex, and
                                                // that index is advanced so the next one differs.
                                                // For example, index 4 gives "Zone 4" and leaves 5.
                                                if (toolItem.PropertyID == null)
                                                {
                                                    toolItem.PropertyID = "Zone " + oGraphContainer.graphPropertyIndex.ToString();
                                                    oGraphContainer.graphPropertyIndex = oGraphContainer.graphPropertyIndex + 1;
                                                }
                                                liTool.Add(toolItem);
                                            }
                                            else
                                            {
                                                if (objectList != null)
                                                {
                                                    // Reuses the first rectangle found under this name.
                                                    // A rectangle that matches only by corners and mode
                                                    // is never reused here, because only the name is
                                                    // checked.
                                                    toolItem = zlist[0];
                                                }
                                            }

                                            // Called for every rectangle alert that reaches this
                                            // point, whether its tool was newly built or reused.
                                            ZoneRectsEventsHandler(oGraphContainer, item);
                                            break;
                                        }
                                }
                                // toolItem is reset for each alert. When a case sets nothing new,
                                // no tool is held here and this alert is linked to none.
                                if (toolItem != null)
                                {
                                    // Linking happens after the tool is in liTool, so a later
                                    // alert with the same name reuses this tool and is linked to
                                    // it too.
                                    toolItem.LinkAlert(item);
                                }
                            }
                        }
                    }

                    // Uses the first collected alert to decide on a refresh. This runs once, after
                    // every alert has been processed, and is skipped when the loop ended early
                    // through the return above.
                    if (AlertListItem != null)
                    {
                        if (AlertListItem.ROW_NUM != null)
                        {
                            GraphKey fListKey1 = GraphKey.GetGraphKey(AlertListItem.ROW_NUM);
                            if (fListKey1 != null)
                            {
                                if (fListKey1.ExchangeSegment == oGraphContainer.GraphKey.ExchangeSegment)
                                {
                                    if (fListKey1.Symbol == oGraphContainer.GraphKey.Symbol)
                                    {
                                        // Refreshes only when the container's oToolHolder is
                                        // non-empty; liTool is not consulted for this decision.
                                        if (oGraphContainer.oToolHolder.Count > 0)
                                        {
                                            oGraphContainer.oToolHolder.RefreshTools(oGraphContainer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException argnullexception)
            {
                // ArgumentNullException has to be caught before ArgumentException, which has to
                // come before Exception, because C# rejects a catch placed after one for its base
                // type. All three log the same message prefix.
                EventsManager.RaiseErrorEvent(GeneralEvents.Reference, null, "ERROR IN: LatestToolHolder.RetrieveSerilaizedAlerts ==> \r\n " + argnullexception.ToString());
            }
            catch (ArgumentException argexception)
            {
                EventsManager.RaiseErrorEvent(GeneralEvents.Reference, null, "ERROR IN: LatestToolHolder.RetrieveSerilaizedAlerts ==> \r\n " + argexception.ToString());
            }
            catch (Exception exception)
            {
                // Catches everything else, including the index and format errors from malformed
                // '$' fields. Every catch only logs, so tools already added to liTool before the
                // failure stay there and none of the later alerts are processed.
                EventsManager.RaiseErrorEvent(GeneralEvents.Reference, null, "ERROR IN: LatestToolHolder.RetrieveSerilaizedAlerts ==> \r\n " + exception.ToString());
            }

        }
    }

}
