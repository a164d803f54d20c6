#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl

    {
        #region  Public property
        /// <summary>
        /// Returns the demand and supply zones that hold at least one comparable alert for the kind
        /// of price oTool represents. A tool type other than the three handled gives an empty list.
        /// </summary>
        private List<ZoneRectangleNew> lstOtherToolwithAlert(Target1New oTool)
        {
            var LstToolCompareAlert = new List<ZoneRectangleNew>();
            try
            {
                foreach (ZoneRectangleNew _tool in lstTools.OfType<ZoneRectangleNew>())
                {
                    if (_tool.Alerts.Count > 0)
                    {
                        foreach (AlertList _al in _tool.Alerts)
                        {
                            // Each tool type reads its own price field on the alert. Target uses
                            // SelectedPriceValue, resistance uses SelectedPriceValue_Resistance,
                            // and OpenStart uses SelectedPriceValue_OpenStart. Alerts marked
                            // "NON-COMPARABLE" or with an empty field never qualify.
                            if (oTool.ToolType == Constants.ToolType.Target && _al.SelectedPriceValue != "NON-COMPARABLE")
                            {
                                // A zone joins the result at most once, even when several of its
                                // alerts match. The list keeps first-seen order.
                                if (string.IsNullOrEmpty(_al.SelectedPriceValue) ||
                                    LstToolCompareAlert.Contains(_tool)) continue;
                                LstToolCompareAlert.Add(_tool);
                                continue;
                            }
                            if (oTool.ToolType == Constants.ToolType.HorzResistanceLine && _al.SelectedPriceValue_Resistance != "NON-COMPARABLE")
                            {
                                if (string.IsNullOrEmpty(_al.SelectedPriceValue_Resistance) ||
                                    LstToolCompareAlert.Contains(_tool)) continue;
                                LstToolCompareAlert.Add(_tool);
                                continue;
                            }
                            if (oTool.ToolType == Constants.ToolType.OpenStart && _al.SelectedPriceValue_OpenStart != "NON-COMPARABLE")
                            {
                                if (!string.IsNullOrEmpty(_al.SelectedPriceValue_OpenStart))
                                {
                                    if (!LstToolCompareAlert.Contains(_tool))
                                        LstToolCompareAlert.Add(_tool);
                                }
                            }
                        }
                    }
                }
                return LstToolCompareAlert;
            }
            catch (ArgumentNullException exe)
            {
               
                GeneralEvents.Reference.OnException(this, "Error in removing alert.\n Error:" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return LstToolCompareAlert;
            }
        }
        /// <summary>
        /// Builds one line per matching alert that is not already known to
        /// lstOtherToolwithAlertContains under the given kind. An empty string means nothing to
        /// report, and it is also returned when an argument is null.
        /// </summary>
        private string lstOtherAlertString(Target1New oTool)
        {
            try
            {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                foreach (ZoneRectangleNew _tool in lstTools.OfType<ZoneRectangleNew>())
                {
                    if (_tool.Alerts.Count > 0)
                    {
                        foreach (AlertList _al in _tool.Alerts)
                        {
                            if (oTool.ToolType == Constants.ToolType.Target && _al.SelectedPriceValue != "NON-COMPARABLE")
                            {
                                if (string.IsNullOrEmpty(_al.SelectedPriceValue) ||
                                    lstOtherToolwithAlertContains(_al, "Target")) continue;
                                message.Append(" <");
                                message.Append(_al.SelectedPriceValue_Scrip.ToString());
                                message.Append(" <");
                                message.Append(_al.TimeFrame.ToString()).Append(_al.FrequencyName);
                                // "ALL BAR" alerts get an extra separator before the trailing
                                // text. Other sub-types run straight into it.
                                if (_al.AlertSubPriceType == "ALL BAR")
                                {
                                    message.Append(" < ");
                                }
                                message.Append("Drawing Tool in chart is Non Referable: " + _tool.Name);
                                message.Append(System.Environment.NewLine);
                                continue;
                            }
                            if (oTool.ToolType == Constants.ToolType.HorzResistanceLine && _al.SelectedPriceValue_Resistance != "NON-COMPARABLE")
                            {
                                if (string.IsNullOrEmpty(_al.SelectedPriceValue_Resistance) ||
                                    lstOtherToolwithAlertContains(_al, "Resistance")) continue;
                                message.Append(" <");
                                message.Append(_al.SelectedPriceValue_Scrip.ToString());
                                message.Append(" <");
                                message.Append(_al.TimeFrame.ToString()).Append(_al.FrequencyName);
                                if (_al.AlertSubPriceType == "ALL BAR")
                                {
                                    message.Append(" < ");
                                }
                                message.Append("Drawing Tool in chart is Non Referable: " + _tool.Name);
                                message.Append(System.Environment.NewLine);
                                continue;
                            }
                            if (oTool.ToolType == Constants.ToolType.OpenStart && _al.SelectedPriceValue_OpenStart != "NON-COMPARABLE")
                            {
                                if (!string.IsNullOrEmpty(_al.SelectedPriceValue_OpenStart))
                                {
                                    if (!lstOtherToolwithAlertContains(_al, "OpenStart"))
                                    { 
                                        message.Append(" <");
                                        message.Append(_al.SelectedPriceValue_Scrip.ToString());
                                        message.Append(" <");
                                        message.Append(_al.TimeFrame.ToString()).Append(_al.FrequencyName);
                                        if (_al.AlertSubPriceType == "ALL BAR")
                                        {
                                            message.Append(" < ");
                                        }
                                        message.Append("Drawing Tool in chart is Non Referable: " + _tool.Name);
                                        message.Append(System.Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }
                }
                return message.ToString();
            }
            catch (ArgumentNullException exe)
            {
                GeneralEvents.Reference.OnException(this, "Error in removing alert.\n Error:" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return string.Empty;
            }
        }
        public float GetRetLowestLevel(ReTracementLineNew oReTracementLine)
        {
            try
            {
                string toolname = GetToolName(oReTracementLine);
                // An empty tool name means the chart has no instrument to resolve candles against,
                // so 0 stands for "no level". Callers cannot tell this apart from a real zero
                // price.
                if (toolname.Trim().Length == 0)
                {
                    return 0;
                }
                List<float> candleclose = new List<float>();
                foreach (var paylevel in oReTracementLine.RetacementFibSeries)
                {
                    // Each retracement level is looked up in hRTLinePrices by its series value. A
                    // level missing from the dictionary throws KeyNotFoundException, which the
                    // ArgumentNullException handler does not catch.
                    float retclose = GetCandleCloseFromPoint(oReTracementLine.hRTLinePrices[paylevel], toolname);
                    // NaN and infinite closes are dropped so they cannot win the minimum. Float
                    // comparison with NaN would otherwise make the result order-dependent.
                    if (!float.IsNaN(retclose) && !float.IsInfinity(retclose))
                    {
                        candleclose.Add(retclose);
                    }
                }
                // Min() on an empty list throws InvalidOperationException, which this catch does
                // not handle. That happens when every level yields NaN or infinity, or the series
                // is empty.
                return candleclose.Min();
            }
            catch (ArgumentNullException exe)
            {
               
                GeneralEvents.Reference.OnException(this, "Error in Removing  Object" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return 0;
            }
        }
        public float GetFibLowestLevel(FibonacciExtensionLineNew oFib)
        {
            try
            {
                
                var candleclose = new List<float>();
                foreach (var paylevel in oFib.RetacementFibSeries)
                {
                    // Unlike the retracement version, the instrument comes straight from the
                    // tool's own sCurrentScrip, not from GetToolName. There is no empty-name early
                    // return here.
                    float retclose = GetCandleCloseFromPoint(oFib.hRTLinePrices[paylevel], oFib.sCurrentScrip);
                    if (!float.IsNaN(retclose) && !float.IsInfinity(retclose))
                    {
                        candleclose.Add(retclose);
                    }
                }
                // Same empty-sequence rule as GetRetLowestLevel. If no finite close survives the
                // filter, Min() throws past this handler.
                return candleclose.Min();
            }
            catch (ArgumentNullException exe)
            {

                GeneralEvents.Reference.OnException(this, "Error in Removing  Object" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return 0;
            }
        }
        #endregion
        #region Forms Members

        #region AddToolToOToolHoder
        public void AddToolToOToolHoder(ITool tool)
        {

            try
            {
                // A tool with no symbol is stamped with the instrument on screen and then always
                // accepted. Only tools that already carry a symbol are checked against the current
                // instrument.
                if (string.IsNullOrEmpty(tool.GetSymbol) && _graphKey != null)
                {
                    tool.InstrumentIdentifier = GraphKey.Symbol;
                    tool.Exchange = GraphKey.Exchange;
                }
                else if (!IsToolofCurrentScrip(tool))
                {
                  // Tools from another instrument are dropped silently here. IsToolofCurrentScrip
                  // writes the mismatch to the log.
                  return;
                }
                oToolHolder.Add(tool);
            }
            catch (Exception Ex)
            { 
                 GeneralEvents.Reference.OnException(this, Ex);
            }
        }
        #endregion

        #region AddTool
        

        public void AddTool(ITool tool,bool isFrmAlertToTrade=false)
        {
            try
            {
                // With no saved layout, the tool is removed from both the holder and the list, so
                // nothing half-added remains on the chart.
                if (GlobalChartSettings.saveLayout.Length == 0)
                {
                    var m = CustomMessageBox.CustomMessageBox.Show("GraphContainer.cs");
                    if (oToolHolder.Contains(tool))
                    {
                        oToolHolder.Remove(tool);
                    }
                    if (lstTools.Contains(tool))
                    {
                        lstTools.Remove(tool);
                    }
                    return;
                }
                SelectedTool = tool;
                tool.SetSelected(tool.IsSelected);
                GlobalChartSettings.selectedObject = SelectedTool;
                // Unnamed tools get a sequential "Object_N" name. lastID only advances when a name
                // is assigned.
                if (tool.Name == null)
                {
                    tool.Name = "Object_" + lastID;
                    lastID++;
                }
                if (ChartMode == WinFormChartConstant.Mode.MyAnalysis ||
                    ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    // Alerts are only handled in MyAnalysis and StockInvestor modes. A tool
                    // arriving from an alert-to-trade flow has its alerts merged into an existing
                    // tool instead of getting new ones.
                    if (isFrmAlertToTrade)
                    {
                        CopyAlertFromOtherTool(tool);

                    }
                    else
                    {
                        AddToolAlert(tool);
                    }

                }
                //Added to attend multiple Zone entry in ToH
                if (tool.ToolType == Constants.ToolType.Demand || tool.ToolType == Constants.ToolType.Supply)
                {
                    CalculateRetFibToolSeries();
                }
                tool.IsSetProperties = true;
                // sendToolAlert is skipped for alert-to-trade tools, whose alerts were merged onto
                // an existing tool.
                if (isFrmAlertToTrade==false)
                {
                    oToolHolder.sendToolAlert(this);
                }
            }
            #region catch
            catch (ArgumentNullException argunullex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#1.\n Error: " + argunullex.Message + "\n StackTrace: " + argunullex.StackTrace);
            }
            catch (ArgumentException argex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#1.\n Error: " + argex.Message + "\n StackTrace: " + argex.StackTrace);
            }
            catch (NotSupportedException notsupex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#1.\n Error: " + notsupex.Message + "\n StackTrace: " + notsupex.StackTrace);
            }
            catch (KeyNotFoundException keynotfoundex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#1.\n Error: " + keynotfoundex.Message + "\n StackTrace: " + keynotfoundex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#1.\n Error: " + ex.Message + "\n StackTrace: " + ex.StackTrace);
            }
            #endregion
        }
        public bool IsToolofCurrentScrip(ITool tool)
        {
            try
            {
                // Both symbol and exchange must match. The same symbol on another exchange counts
                // as a different instrument.
                if (tool.GetSymbol == GraphKey.Symbol)
                {
                    if (tool.Exchange == GraphKey.Exchange)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#9.\n Error: " + ex.Message + "\n StackTrace: " + ex.StackTrace);
            }
            // This line is reached on mismatch and also after a caught exception. It reads _graphKey, so
            // a null _graphKey throws here, outside the try.
            GeneralEvents.Reference.OnLogMessage(this, "Called from Save Layout  Loading Mismatch, Tool Type:: " + tool.ToolType.ToString() + " Tool Scrip:: " + tool.GetSymbol + " Tool Exchange::" + tool.Exchange + "  Cur GraphKey.Symbol::" + GraphKey.Symbol + "  Cur GraphKey.Exchange::" + GraphKey.Exchange);
            return false;
        }
        #region copyalert
        private void CopyAlertFromOtherTool(ITool tool)
        {
            try
            {
                if (!IsToolofCurrentScrip(tool))
                {
                    return;
                }
                // Each branch casts to the class that owns that tool type. A tool whose Type does
                // not match its runtime class throws InvalidCastException, which the general catch
                // logs.
                switch (tool.ToolType)
                {
                    case Constants.ToolType.HorzSupportline:
                        HorizontalLineNew newOb1 = (HorizontalLineNew)tool;
                        if((from ob in oToolHolder.OfType<HorizontalLineNew>() where true select ob).Count() == 0)
                        {
                            AddToolAlert(tool);
                        }
                        // First() throws if the holder still has no HorizontalLineNew.
                        // AddToolAlert above is expected to have added one when the count was
                        // zero, so the null check below never fires.
                        var oToolsObj2 = (from ob in oToolHolder.OfType<HorizontalLineNew>() select ob).First();
                        if (oToolsObj2 != null)
                        {
                            // A reference comparison. When the holder's first line is the new tool
                            // itself, both share one list and the copy is skipped. Adding a list's
                            // items to itself while enumerating it would throw.
                            if (oToolsObj2.Alerts != newOb1.Alerts)
                            {
                                // Alerts are appended to the first existing tool of the same
                                // class, not to the new tool. Duplicates are not filtered, so
                                // copying twice doubles the entries.
                                foreach (var a2 in newOb1.Alerts)
                                {
                                    oToolsObj2.Alerts.Add(a2);
                                }
                            }
                        }
                        break;
                    case Constants.ToolType.Ret:
                        ReTracementLineNew newOb = (ReTracementLineNew)tool;
                        if ((from ob in oToolHolder.OfType<ReTracementLineNew>() where true select ob).Count() == 0)
                        {
                            AddToolAlert(tool);
                        }
                        ReTracementLineNew oToolsObj3 = (from ob in oToolHolder.OfType<ReTracementLineNew>() select ob).First();
                        if (oToolsObj3 != null)
                        {
                            if (oToolsObj3.Alerts != newOb.Alerts)
                            {
                                foreach (AlertList a in newOb.Alerts)
                                {
                                    oToolsObj3.Alerts.Add(a);
                                }
                            }
                        }
                        break;
                    case Constants.ToolType.TrendLine:
                    case Constants.ToolType.Time:
                        TTTrendLineNew newOb3 = (TTTrendLineNew)tool;
                        if ((from ob in oToolHolder.OfType<TTTrendLineNew>() where true select ob).Count() == 0)
                        {
                            AddToolAlert(tool);
                        }
                        TTTrendLineNew oToolsObj4 = (from ob in oToolHolder.OfType<TTTrendLineNew>()
                                                     select ob).First();
                        if (oToolsObj4 != null)
                        {
                            if (oToolsObj4.Alerts != newOb3.Alerts)
                            {
                                foreach (var a3 in newOb3.Alerts)
                                {
                                    oToolsObj4.Alerts.Add(a3);
                                }
                            }
                        }
                        break;
                    case Constants.ToolType.Demand:
                    case Constants.ToolType.Supply:
                        ZoneRectangleNew newOb4 = (ZoneRectangleNew)tool;
                        if ((from ob in oToolHolder.OfType<ZoneRectangleNew>() where true select ob).Count() == 0)
                        {
                            AddToolAlert(tool);
                        }
                        ZoneRectangleNew oToolsObj5 = (from ob in oToolHolder.OfType<ZoneRectangleNew>() select ob).First();
                        if (oToolsObj5 != null)
                        {
                            if (oToolsObj5.Alerts != newOb4.Alerts)
                            {
                                foreach (var a in newOb4.Alerts)
                                {
                                    oToolsObj5.Alerts.Add(a);
                                }
                            }
                        }
                        break;
                    case Constants.ToolType.HorzResistanceLine:
                    case Constants.ToolType.OpenStart:
                    // HorzResistanceLine, OpenStart and Target all share Target1New. Their alerts
                    // are therefore merged into whichever Target1New comes first in the holder,
                    // regardless of subtype.
                    case Constants.ToolType.Target:
                        Target1New newOb2 = (Target1New)tool;
                        if ((from ob in oToolHolder.OfType<Target1New>() where true select ob).Count() == 0)
                        {
                            AddToolAlert(tool);
                        }
                        Target1New oToolsObj = (from ob in oToolHolder.OfType<Target1New>() select ob).First();
                        if (oToolsObj != null)
                        {
                            if (oToolsObj.Alerts != newOb2.Alerts)
                            {
                                foreach (var a1 in newOb2.Alerts)
                                {
                                    oToolsObj.Alerts.Add(a1);
                                }
                            }
                        }
                        break;

                }

            }
           #region Catch
            
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Tool#1.\n Error: " + ex.Message + "\n StackTrace: " + ex.StackTrace);
            }
            #endregion
        }
        #endregion

        #region AddZoneTool
        public void AddZoneTool(ITool zoneTool)
        {
            try
            {
                if (GlobalChartSettings.saveLayout.Length == 0)
                {
                    var m = CustomMessageBox.CustomMessageBox.Show("GraphContainer.cs");
                    if (oToolHolder.Contains(zoneTool))
                    {
                        oToolHolder.Remove(zoneTool);
                    }
                    if (lstTools.Contains(zoneTool))
                    {
                        lstTools.Remove(zoneTool);
                    }
                    return;
                }
                // Any type other than Demand is named as a supply zone. zoneCount is not advanced
                // here, so repeated calls reuse the same number.
                if (zoneTool.ToolType == Constants.ToolType.Demand)
                {
                    zoneTool.Name = "Demand_Zone_" + zoneCount;
                }
                else
                {
                    zoneTool.Name = "Supply_Zone_" + zoneCount;
                }
                // Top and low are snapped to candle points from their X position and price before
                // the zone is stored.
                var _zoTool = (ZoneRectangleNew)zoneTool;
                _zoTool.TopPoint = GetCandlePointBasedOnCordinates(_zoTool.GetTopPoint.GetX,
                                                                  _zoTool.TopPrice);
                _zoTool.LowPoint = GetCandlePointBasedOnCordinates(_zoTool.GetLowPoint.GetX,
                                                                   _zoTool.LowPrice);
                if (!lstTools.Contains(zoneTool))
                {
                    lstTools.Add(zoneTool);
                }
                // Alerts are added only the first time the zone enters the holder, so re-adding an
                // existing zone does not duplicate them.
                if (!oToolHolder.Contains(zoneTool))
                {
                    if (ChartMode == WinFormChartConstant.Mode.MyAnalysis ||
                        ChartMode == WinFormChartConstant.Mode.StockInvestor)
                        AddToolAlert(zoneTool);
                }
                oToolHolder.sendToolAlert(this);
                // Zone live and historic state is recalculated before the retracement and
                // Fibonacci series, which read the zone results.
                CalulateZoneLiveandHistoric(this, false);
                CalculateRetFibToolSeries();
               
            }
            #region catch
            
            catch (ArgumentNullException argunullex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Zone Tool.\n Error: " + argunullex.Message + "\n StackTrace: " + argunullex.StackTrace);
            }
            catch (ArgumentException argex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Zone Tool.\n Error: " + argex.Message + "\n StackTrace: " + argex.StackTrace);
            }
            catch (NotSupportedException notsupex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Zone Tool.\n Error: " + notsupex.Message + "\n StackTrace: " + notsupex.StackTrace);
            }
            catch (KeyNotFoundException keynotfoundex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Zone Tool.\n Error: " + keynotfoundex.Message + "\n StackTrace: " + keynotfoundex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, " Error in Adding Zone Tool.\n Error: " + ex.Message + "\n StackTrace: " + ex.StackTrace);
            }
            #endregion
        }
        #endregion

        #endregion
    }
    #endregion
}
