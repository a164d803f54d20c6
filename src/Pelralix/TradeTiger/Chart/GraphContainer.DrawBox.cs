/*
 * Turns a click on the chart into a drawn supply or demand zone, with entry, stop-loss and target
 * lines placed from that zone's levels. The handler first requires a DATR indicator with both its
 * demand and supply tool toggles checked. It then converts each detected zone in sortedList to a
 * pixel rectangle and hit-tests it against canvasMouseHitPoint. For a hit it builds and registers
 * a ZoneRectangleNew, saves tools and layout, and then adds the three lines, each in its own try
 * block. A break in any of those blocks leaves the whole zone loop. The helpers below format
 * times, stamp tools, check for existing zone lines, notify the base container and log user
 * activity.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region DemandZoneSupplyZone
        /// <summary>
        /// Drawing SupplyZones and DemandZones
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_SupplyDemandEventHandler(object sender, EventArgs e)
        {
            // Declared outside the try and overwritten for every zone, so it only ever holds the
            // rectangle of the zone being tested.
            Rectangle partiallyCompleteDataRegion = new Rectangle();
            try
            {
                // With no DATR indicator on the chart there is nothing to base the stop loss on,
                // so the user is told no data was found and the handler stops.
                if (graphInstContainer.Count(x => x.Value is DATR) == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult log4 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.NoDataFound, GlobalMessageConstants.ValidationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);
                    return;
                }
                // Both this check and the next must pass: the demand toggle and the supply toggle
                // each have to be checked on some DATR instance, or the handler returns silently.
                if (this.graphInstContainer.Count(x => (x.Value is DATR && ((DATR)x.Value).ckdemandInstance.btnDemandToolIsChecked == true)) == 0)
                {
                    return;
                }
                if (this.graphInstContainer.Count(x => (x.Value is DATR && ((DATR)x.Value).cksuppyInstance.btnSupplyToolIsChecked == true)) == 0)
                {
                    return;
                }

                // Read once before the loop, so every line drawn from any hit zone uses the same
                // "Entry_", "StopLoss_" and "Target_" ids, and the duplicate checks below compare
                // against this same id.
                string toolId = ToolId;
                foreach (ZoneDetails current in sortedList)
                {
                    float left;
                    float right;
                    float top;
                    float bottom;
                    // Fills the four pixel edges of the zone; Math.Abs on the next line keeps the
                    // width and height non-negative whichever edge is larger.
                    this.GetDateTimeAndPointFromPixel(false, current, out left, out right, out top, out bottom);
                    partiallyCompleteDataRegion = new Rectangle((int)left, (int)top, (int)Math.Abs(right - left), (int)Math.Abs(bottom - top));
                    if (partiallyCompleteDataRegion.Contains(canvasMouseHitPoint.X, canvasMouseHitPoint.Y))
                    {
                        // Advances FaultyDrawingCount until IsZoneKeyTaken no longer matches any
                        // tool, so the key built next does not collide with an existing tool.
                        while (lstTools.Count(IsZoneKeyTaken) > 0)
                        {
                            FaultyDrawingCount++;
                        }
                        // Demand zones also use the "SupplyZonePoint" prefix; the same key is
                        // passed to AddToZoneCommands after the tool is added.
                        string key = "SupplyZonePoint" + FaultyDrawingCount.ToString();

                        string interval = string.Empty;
                        // Intraday charts with a non-zero interval store the interval number;
                        // every other chart stores the data type name instead.
                        if (GraphKey.GraphDataType == Constants.GraphDataType.Intraday && GraphKey.Interval != 0)
                        {
                            interval = GraphKey.Interval.ToString();
                        }
                        else
                        {
                            interval = GraphKey.GraphDataType.ToString();
                        }

                        int startX = this.GetXaxisPosition((int)current.StartTime, current.StartDateTime.ToString());
                        int endX = this.GetXaxisPosition((int)current.EndTime, current.EndDateTime.ToString());
                        float height = Math.Abs(bottom - top);
                        float width = Math.Abs(right - left);

                        // Any ZoneType containing "DemandZone" counts as demand; everything else
                        // is handled as supply. IndicatorType is also set as a side effect on the
                        // control.
                        bool isDemand = current.ZoneType.Contains("DemandZone");
                        float baseLevel;
                        float farLevel;
                        // baseLevel is the price the entry line is drawn at, and farLevel is the
                        // opposite boundary from which the stop loss is measured. Demand uses
                        // SupplyLevels as base and DemandLevels as far; supply swaps them.
                        if (isDemand)
                        {
                            IndicatorType = IndicatorType.DemandZone;
                            baseLevel = current.SupplyLevels;
                            farLevel = current.DemandLevels;
                        }
                        else
                        {
                            IndicatorType = IndicatorType.SupplyZone;
                            baseLevel = current.DemandLevels;
                            farLevel = current.SupplyLevels;
                        }

                        string large = "";
                        string less = "";
                        string startDateTime = current.StartTime.ToString();
                        string endDateTime = current.EndTime.ToString();
                        // Both times go through FormatZoneTime, so a start time of "93015" becomes
                        // "09:30:15". When the start string is empty, both stay empty.
                        if (!string.IsNullOrEmpty(startDateTime))
                        {
                            large = FormatZoneTime(startDateTime);
                            less = FormatZoneTime(endDateTime);
                        }
                        else
                        {
                            less = string.Empty;
                        }

                        // Cleared before the new zone is built, so controls left from an earlier
                        // zone do not carry over.
                        ZoneClientHelper.ClearControlCollection();

                        string namePrefix;
                        int zoneCount;
                        bool alertEnabled;
                        string alertMessage;
                        List<string> zoneNames;
                        string zoneType;
                        // Chooses the name prefix, running count, alert settings and name list for
                        // the zone kind; these feed the constructor call below.
                        if (isDemand)
                        {
                            namePrefix = "DemandZone";
                            zoneCount = DemandZoneCount;
                            alertEnabled = ZoneCheckList.Current.DemandAlertEnabled;
                            alertMessage = ZoneCheckList.Current.DemandAlertMessage;
                            zoneNames = ZoneCheckList.Current.DemandZoneNames;
                            zoneType = "Demand";
                        }
                        else
                        {
                            namePrefix = "SupplyZone";
                            zoneCount = SupplyZoneCount;
                            alertEnabled = ZoneCheckList.Current.SupplyAlertEnabled;
                            alertMessage = ZoneCheckList.Current.SupplyAlertMessage;
                            zoneNames = ZoneCheckList.Current.SupplyZoneNames;
                            zoneType = "Supply";
                        }

                        // The default name is the prefix plus the next count, so with
                        // DemandZoneCount at 3 a demand zone is named "DemandZone4".
                        ZoneRectangleNew t = new ZoneRectangleNew(key, GetToolTimeStamp(), GraphKey.ScripCode, namePrefix + (zoneCount + 1).ToString(), alertEnabled, alertMessage, zoneNames, true, startX, endX, current.SupplyLevels, current.DemandLevels, zoneType, interval, GraphKey.ScripCode.ToString(), height, width, large, less, current.StartTime.ToString(), current.EndTime.ToString(), ZoneBorderWidth, ZoneShowBorder, ZoneBorderColor, ZoneBorderStyle, ZoneBottomLineWidth, ZoneBottomLineColor, ZoneBottomLineShowTime, ZoneBottomLineReachedExtend, ZoneBottomLineShowAlert, ZoneBottomLine1AlertTime, ZoneBottomLine2AlertTime, ZoneFontSize, ZoneBackgroundTransparency, L1Description, L2Description, TYDescription, ZoneCategory, runChartMode.ToString(), false, "0", "0", false);
                        t.BackgroundColor = ZoneBackgroundColor;

                        // In automatic naming mode the constructed name is replaced by the next
                        // free name that ZoneNameHelper derives from it.
                        if (t.NamingMode == "Auto")
                        {
                            t.ZoneName = ZoneNameHelper.GetNextName(ZoneNameHelper.ToNameList(t.ZoneName));
                        }

                        // Without a linked-name list, the title comes from the next name in the
                        // demand or supply list when a demand name list exists, and falls back to
                        // the default zone name otherwise.
                        if (t.LinkedNames == null)
                        {
                            if (ZoneCheckList.Current.DemandZoneNames != null)
                            {
                                if (t.TypeofZone.Contains("DemandZone"))
                                    t.ZoneTitle = ZoneNameHelper.GetNextName(ZoneCheckList.Current.DemandZoneNames);
                                else
                                    t.ZoneTitle = ZoneNameHelper.GetNextName(ZoneCheckList.Current.SupplyZoneNames);

                                if (t.LinkedNames != null && !t.LinkedNames.Contains(t.ZoneName))
                                    t.LinkedNames.Add(t.ZoneName);
                            }
                            else if (t.LinkedNames == null)
                                t.ZoneTitle = ZoneNameHelper.GetDefaultZoneName();
                        }
                        else if (t.LinkedNames != null)
                        {
                            // An existing linked-name list gets the current scrip code added if it
                            // is not already present.
                            if (!t.LinkedNames.Contains(GraphKey.ScripCode))
                                t.LinkedNames.Add(GraphKey.ScripCode.ToString());
                        }

                        // Ensures the current scrip is recorded in LinkedScrips exactly once.
                        if (!t.LinkedScrips.Contains(GraphKey.ScripCode.ToString()))
                            t.LinkedScrips.Add(GraphKey.ScripCode.ToString());

                        if (t.LinkedNames != null)
                        {
                            if (!t.LinkedNames.Contains(t.ZoneName))
                                t.LinkedNames.Add(t.ZoneName);
                        }

                        // Copies the as-drawn points, dates and levels into the Original*
                        // properties before the tool is added and saved, so the saved zone keeps
                        // its starting geometry alongside any later changes.
                        t.OriginalStartPoint = t.StartPoint;
                        t.OriginalEndPoint = t.EndPoint;
                        t.OriginalTopPoint = t.TopPoint;
                        t.OriginalBottomPoint = t.BottomPoint;
                        t.OriginalStartDate = t.StartDate;
                        t.OriginalEndDate = t.EndDate;
                        t.OriginalTopLevel = t.TopLevel;
                        t.OriginalBottomLevel = t.BottomLevel;
                        t.PanelName = ActivePanelName;
                        // AddTool, RegisterZone and AddToZoneCommands all run before the counter
                        // is bumped, so they share the same key value.
                        AddTool(t);
                        RegisterZone(t);
                        AddToZoneCommands("SupplyZonePoint" + FaultyDrawingCount.ToString());
                        SelectedTool = t;
                        // Incremented after the zone is registered, so a further hit zone in the
                        // same loop starts from a fresh key.
                        FaultyDrawingCount++;
                        // Saves tools and layout and repaints only when the tool list is
                        // non-empty.
                        if (lstTools.Count > 0)
                        {
                            oToolHolder.SaveTools(this);
                            SaveLayout(this, false);
                            Invalidate();
                        }

                        try
                        {
                            // Drawing must be allowed unless the chart is in StockInvestor mode.
                            // The break exits the foreach, not just this block, so the stop-loss
                            // and target lines are skipped too.
                            if (!IsToolDrawingAllowed && ChartMode != WinFormChartConstant.Mode.StockInvestor)
                            {
                                break;
                            }
                            Target1New entryLine = new Target1New();
                            // Records the price under the click point in ClickedPrice before the
                            // entry line is built.
                            ClickedPrice = GetPriceAtPoint(canvasMouseHitPoint.X, canvasMouseHitPoint.Y);
                            // In MyAnalysis or StockInvestor mode the duplicate check searches the
                            // saved tool holder; in other modes it searches only the in-memory
                            // lstTools.
                            if (runChartMode == WinFormChartConstant.Mode.MyAnalysis || ChartMode == WinFormChartConstant.Mode.StockInvestor)
                            {
                                if (oToolHolder.Count(tool => IsSameZoneLine(tool, Constants.ToolType.ZoneEntryLine, toolId)) > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult log7 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.EntryLineExists);
                                    SetToolContainer(containerInstName);
                                    WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                                    break;
                                }
                            }
                            else if (lstTools.Count(tool => IsSameZoneLine(tool, Constants.ToolType.ZoneEntryLine, toolId)) > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult log8 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.EntryLineExists);
                                SetToolContainer(containerInstName);
                                WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                                break;
                            }

                            // Same pixel position as startX, computed again from the zone start
                            // time.
                            int cur = this.GetXaxisPosition((int)current.StartTime, current.StartDateTime.ToString());
                            // The entry line gets baseLevel for both its price arguments, so it is
                            // drawn as a horizontal line at the zone's base level, starting at the
                            // zone's start position.
                            entryLine = new Target1New("Entry_" + toolId, GetToolTimeStamp(), GraphKey.ScripCode, null, false, true, baseLevel, cur, baseLevel, ActivePanelName, current.StartTime.ToString(), large, true, Constants.ToolType.ZoneEntryLine, ZoneCheckList.Current.EntryLineColor, ZoneCheckList.Current.EntryLineWidth, ZoneCheckList.Current.EntryLineStyle, ZoneCheckList.Current.EntryLineText);
                            entryLine.ToolText = "Entry";
                            lstTools.Add(entryLine);
                            AttachToolEvents(entryLine);
                            AddToZoneCommands("Entry_" + toolId);
                            // When called off the UI thread, BeginInvoke queues the notification
                            // onto the control's thread without waiting; otherwise it runs at
                            // once.
                            if (InvokeRequired)
                            {
                                BeginInvoke(new MethodInvoker(() => NotifyBaseContainer(toolId)));
                            }
                            else
                            {
                                NotifyBaseContainer(toolId);
                            }
                            SelectedTool = entryLine;
                            SetToolContainer(containerInstName);
                            // Puts the client back into crosshair or select mode, whichever was
                            // active, after the entry line is placed.
                            if (isCrossHair)
                            {
                                WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.CrossHair, ActivePanelNumber);
                            }
                            else
                            {
                                WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                            }
                            eSelectToolMode = eSelectToolSelection.NotSelected;
                            LastDrawnToolType = Constants.ToolType.ZoneEntryLine;
                            // Adds and saves the line through the tool holder when lstTools holds
                            // any entry, stop-loss or target line.
                            if (HasZoneLines())
                            {
                                entryLine.PanelName = ActivePanelName;
                                AddTool(entryLine);
                                oToolHolder.SaveTools(this);
                                SaveLayout(this, false);
                            }
                            Invalidate();
                            LogToolAdded(entryLine);
                            OnToolAdded(entryLine);
                        }
                        catch (Exception ex4)
                        {
                            // A failure here is only logged, and execution continues with the
                            // stop-loss calculation.
                            GeneralEvents.Reference.LogWrite(this, string.Concat("EntryPoint: UI.cs-GraphContainer_SupplyDemandLevels-EntryLine-", DataProvider.Provider().ToString(), ex4.ToString()));
                        }

                        Target1New stopLossLine = new Target1New();
                        // Looks up the DATR indicator by a key containing "DATR" and the pivot
                        // data by exchange plus symbol. A missing entry throws here, outside the
                        // per-line try blocks, so the outer catch ends the whole handler.
                        string datrKey = graphInstContainer.Keys.FirstOrDefault(k => k.Contains("DATR"));
                        PivotData pivotData = PivotLevels.DicPivotValues[GraphKey.Exchange + GraphKey.Symbol];
                        DATR sdzDATR = (DATR)graphInstContainer[datrKey].Indicator;
                        // The stop loss sits one ATR-scaled DATR step beyond farLevel. For
                        // example, farLevel 100, DATRValue 50 and ATRFactor 2 give 100 - 0.5 × 2 =
                        // 99. Only a ZoneType exactly equal to "SupplyZone" moves it above
                        // instead, giving 101.
                        float stopLoss = farLevel - sdzDATR.DATRValue / 100f * pivotData.ATRFactor;
                        if (current.ZoneType == "SupplyZone")
                        {
                            stopLoss = farLevel + sdzDATR.DATRValue / 100f * pivotData.ATRFactor;
                        }
                        // The result then passes through dualZoneOverlap together with baseLevel
                        // before it is drawn.
                        stopLoss = dualZoneOverlap(stopLoss, baseLevel);
                        try
                        {
                            if (!IsToolDrawingAllowed && ChartMode != WinFormChartConstant.Mode.StockInvestor)
                            {
                                break;
                            }
                            if (runChartMode == WinFormChartConstant.Mode.MyAnalysis || ChartMode == WinFormChartConstant.Mode.StockInvestor)
                            {
                                if (oToolHolder.Count(tool => IsSameZoneLine(tool, Constants.ToolType.ZoneStopLossLine, toolId)) > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult log9 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.StopLossLineExists);
                                    WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                                    break;
                                }
                            }
                            else if (lstTools.Count(tool => IsSameZoneLine(tool, Constants.ToolType.ZoneStopLossLine, toolId)) > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult log10 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.StopLossLineExists);
                                WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                                break;
                            }
                            // Unlike the entry line, the stop-loss and target lines also need the
                            // drawing panel to be the active panel. Otherwise PendingZoneLines is
                            // reset, the chart repaints and the loop ends.
                            if (DrawingPanelNumber != ActivePanelNumber)
                            {
                                PendingZoneLines = 0;
                                Invalidate();
                                break;
                            }

                            // Drawn horizontally at the stop-loss price from the zone's start
                            // position, with no text argument; the label is set through ToolText
                            // instead.
                            stopLossLine = new Target1New("StopLoss_" + toolId, GetToolTimeStamp(), GraphKey.ScripCode, null, false, true, stopLoss, startX, stopLoss, ActivePanelName, current.StartTime.ToString(), large, true, Constants.ToolType.ZoneStopLossLine, ZoneCheckList.Current.StopLossLineColor, ZoneCheckList.Current.StopLossLineWidth, ZoneCheckList.Current.StopLossLineStyle, "");
                            stopLossLine.ToolText = "Stop Loss";
                            lstTools.Add(stopLossLine);
                            AttachToolEvents(stopLossLine);
                            if (HasZoneLines())
                            {
                                stopLossLine.PanelName = ActivePanelName;
                                AddTool(stopLossLine);
                                oToolHolder.SaveTools(this);
                                SaveLayout(this, false);
                            }
                            Invalidate();
                            LogToolAdded(stopLossLine);
                            OnToolAdded(stopLossLine);
                        }
                        catch (Exception ex5)
                        {
                            GeneralEvents.Reference.LogWrite(this, string.Concat("EntryPoint: UI.cs-GraphContainer_SupplyDemandLevels-ZoneLine-", DataProvider.Provider().ToString(), " ", ex5.ToString()));
                        }

                        Target1New targetLine = new Target1New();
                        try
                        {
                            if (!IsToolDrawingAllowed && ChartMode != WinFormChartConstant.Mode.StockInvestor)
                            {
                                break;
                            }
                            if (runChartMode == WinFormChartConstant.Mode.MyAnalysis || ChartMode == WinFormChartConstant.Mode.StockInvestor)
                            {
                                if (oToolHolder.Count(tool => IsSameZoneLine(tool, Constants.ToolType.ZoneTargetLine, toolId)) > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult log11 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.TargetLineExists);
                                    WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                                    break;
                                }
                            }
                            else if (lstTools.Count(tool => IsSameZoneLine(tool, Constants.ToolType.ZoneTargetLine, toolId)) > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult log12 = CustomMessageBox.CustomMessageBox.Show(GlobalMessageConstants.TargetLineExists);
                                WinformTypeHelper.ClientMessageDisplay(containerInstName, IndicatorType.Select, ActivePanelNumber);
                                break;
                            }
                            if (DrawingPanelNumber != ActivePanelNumber)
                            {
                                PendingZoneLines = 0;
                                Invalidate();
                                break;
                            }

                            // The target is set at twice the risk distance from the base level.
                            // With baseLevel 105 and stopLoss 99 the distance is 6, giving 105 +
                            // 12 = 117 for demand. A ZoneType of exactly "SupplyZone" gives 93
                            // instead.
                            float target1 = baseLevel + 2f * Math.Abs(baseLevel - stopLoss);
                            if (current.ZoneType == "SupplyZone")
                            {
                                target1 = baseLevel - 2f * Math.Abs(baseLevel - stopLoss);
                            }
                            target1 = dualZoneOverlap(target1, baseLevel);
                            targetLine = new Target1New("Target_" + toolId, GetToolTimeStamp(), GraphKey.ScripCode, null, false, true, target1, startX, target1, ActivePanelName, current.StartTime.ToString(), large, true, Constants.ToolType.ZoneTargetLine, ZoneCheckList.Current.TargetLineColor, ZoneCheckList.Current.TargetLineWidth, ZoneCheckList.Current.TargetLineStyle, "");
                            targetLine.ToolText = "Target";
                            lstTools.Add(targetLine);
                            AttachToolEvents(targetLine);
                            if (HasZoneLines())
                            {
                                targetLine.PanelName = ActivePanelName;
                                AddTool(targetLine);
                                oToolHolder.SaveTools(this);
                                SaveLayout(this, false);
                            }
                            Invalidate();
                            LogToolAdded(targetLine);
                            OnToolAdded(targetLine);
                        }
                        catch (Exception ex6)
                        {
                            GeneralEvents.Reference.LogWrite(this, string.Concat("EntryPoint: UI.cs-GraphContainer_SupplyDemandLevels-ZoneLine-", DataProvider.Provider().ToString(), " ", ex6.ToString()));
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // Only the exception message is logged here, while the inner blocks log the full
                // exception.
                GeneralEvents.Reference.LogWrite(this, string.Concat("EntryPoint: UI.cs-GraphContainer_SupplyDemandLevels-", e1.Message));
            }
        }

        /// <summary>
        /// Treats the input as digits of a time of day: "93015" has length 5 and gets a leading
        /// zero ("09:30:15"), while "143005" becomes "14:30:05". "0" or blank gives an empty
        /// string. Other inputs need at least six characters, or Substring throws.
        /// </summary>
        private static string FormatZoneTime(string time)
        {
            if (time.Trim() != "0" && time.Trim().Length != 0)
            {
                if (time.Length == 5)
                {
                    return "0" + time.Substring(0, 1) + ":" + time.Substring(1, 2) + ":" + time.Substring(3, 2);
                }
                return time.Substring(0, 2) + ":" + time.Substring(2, 2) + ":" + time.Substring(4, 2);
            }
            return string.Empty;
        }

        private static long GetToolTimeStamp()
        {
            // The exchange time in local time as a 14-digit yyyyMMddHHmmss number, which fits in a
            // long and sorts in time order.
            return Convert.ToInt64(Constants.ExchangeTime.ToLocalTime().ToString("yyyyMMddHHmmss"));
        }

        private bool HasZoneLines()
        {
            // True when lstTools holds at least one entry, stop-loss or target line of any zone.
            return lstTools.Count(x => x.ToolType == Constants.ToolType.ZoneEntryLine) > 0
                || lstTools.Count(x => x.ToolType == Constants.ToolType.ZoneStopLossLine) > 0
                || lstTools.Count(x => x.ToolType == Constants.ToolType.ZoneTargetLine) > 0;
        }

        private void NotifyBaseContainer(string toolId)
        {
            // The base container is expected three parent levels up; if that control is not a
            // GraphBaseContainer the notification is skipped.
            GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;
            if (baseContainer != null)
            {
                baseContainer.RegisterZoneTools(toolId, this);
            }
        }

        private void LogToolAdded(Target1New line)
        {
            // Records the exchange, scrip name and line type of the added tool in the
            // user-activity log.
            Global.UserActivity.UATToolAdded toolAdded = new Global.UserActivity.UATToolAdded();
            toolAdded.Exchange = GraphKey.Exchange;
            toolAdded.ScripName = GetScripName(ScripDetails);
            toolAdded.ToolType = line.toolType.ToString();
            Global.UAT.UATLogger.Log(toolAdded);
        }

        #endregion
    }
}
