/*
 * Supports drawing tools on the chart control in three ways. It scans the zone rectangles in
 * lstTools for alerts whose price reference suits a target, resistance or open-start tool, and
 * returns either those zones or a text line per matching alert. It finds the lowest finite candle
 * close across the levels of a retracement or Fibonacci extension tool. It also registers tools
 * into oToolHolder and lstTools. AddZoneTool names a zone, recomputes its corners, offers it for
 * alerting, then pushes alerts and recalculates the zone and retracement/Fibonacci series, so
 * those recalculations see the new zone. Errors are reported through
 * GeneralEvents.Reference.OnException instead of being thrown to the caller.
 */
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
        /// Returns the zones in lstTools that have at least one alert with a usable price reference
        /// for the kind of tool passed in, each zone at most once and in lstTools order.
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
                            // Each branch pairs the passed tool's type with one alert field:
                            // Target with SelectedPriceValue, HorzResistanceLine with
                            // SelectedPriceValue_Resistance, OpenStart with
                            // SelectedPriceValue_OpenStart. An alert whose field is
                            // "NON-COMPARABLE", null or empty does not qualify the zone.
                            if (oTool.ToolType == Constants.ToolType.Target && _al.SelectedPriceValue != "NON-COMPARABLE")
                            {
                                // The Contains check keeps a zone listed once when several of its
                                // alerts qualify; continue moves on to the zone's next alert, not
                                // to the next zone.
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
               
                // Only ArgumentNullException is caught here, and the zones gathered before the
                // failure are still returned.
                GeneralEvents.Reference.OnException(this, "Error in removing alert.\n Error:" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return LstToolCompareAlert;
            }
        }
        /// <summary>
        /// Builds one text line per qualifying alert, not per zone, with the same type-to-field
        /// pairing as lstOtherToolwithAlert. It also skips any alert for which
        /// lstOtherToolwithAlertContains returns true for the tag "Target", "Resistance" or
        /// "OpenStart".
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
                                // For scrip X, TimeFrame 5, FrequencyName "Min" and sub-price type
                                // "ALL BAR", the line reads " <X <5Min < Drawing Tool in chart is
                                // Non Referable: " plus the zone name and a newline. Without "ALL
                                // BAR" the frequency runs straight into "Drawing", with no
                                // separator.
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
                // Unlike lstOtherToolwithAlert, a caught ArgumentNullException discards any text
                // already built and returns an empty string.
                GeneralEvents.Reference.OnException(this, "Error in removing alert.\n Error:" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the smallest candle close over the tool's levels. Each entry of
        /// RetacementFibSeries keys hRTLinePrices to a price, and GetCandleCloseFromPoint turns
        /// that price and the tool's name into a close. NaN and infinite closes are dropped before
        /// Min is taken.
        /// </summary>
        public float GetRetLowestLevel(ReTracementLineNew oReTracementLine)
        {
            try
            {
                string toolname = GetToolName(oReTracementLine);
                // A blank or whitespace-only name returns 0 before any level is looked at.
                if (toolname.Trim().Length == 0)
                {
                    return 0;
                }
                List<float> candleclose = new List<float>();
                foreach (var paylevel in oReTracementLine.RetacementFibSeries)
                {
                    // The hRTLinePrices indexer is used directly, so a level missing from it
                    // raises an exception that only the catch handlers can deal with.
                    float retclose = GetCandleCloseFromPoint(oReTracementLine.hRTLinePrices[paylevel], toolname);
                    if (!float.IsNaN(retclose) && !float.IsInfinity(retclose))
                    {
                        candleclose.Add(retclose);
                    }
                }
                return candleclose.Min();
            }
            catch (ArgumentNullException exe)
            {
               
                GeneralEvents.Reference.OnException(this, "Error in Removing  Object" + exe.Message + "\n StackTrace: " + exe.StackTrace);
                return 0;
            }
        }
        /// <summary>
        /// Does the same lowest-close search as GetRetLowestLevel, but passes the tool's
        /// sCurrentScrip instead of a name from GetToolName and has no early return for a blank
        /// name.
        /// </summary>
        public float GetFibLowestLevel(FibonacciExtensionLineNew oFib)
        {
            try
            {
                
                var candleclose = new List<float>();
                foreach (var paylevel in oFib.RetacementFibSeries)
                {
                    float retclose = GetCandleCloseFromPoint(oFib.hRTLinePrices[paylevel], oFib.sCurrentScrip);
                    if (!float.IsNaN(retclose) && !float.IsInfinity(retclose))
                    {
                        candleclose.Add(retclose);
                    }
                }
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
        /// <summary>
        /// Adds a tool to oToolHolder only when it belongs to this chart. A tool with no symbol is
        /// stamped with the graph's symbol and exchange and accepted. A tool with a symbol must
        /// pass IsToolofCurrentScrip or it is dropped.
        /// </summary>
        public void AddToolToOToolHoder(ITool tool)
        {

            try
            {
                // The _graphKey null test guards the GraphKey reads below. When _graphKey is null,
                // a symbol-less tool falls through to the IsToolofCurrentScrip test instead.
                if (string.IsNullOrEmpty(tool.GetSymbol) && _graphKey != null)
                {
                    tool.InstrumentIdentifier = GraphKey.Symbol;
                    tool.Exchange = GraphKey.Exchange;
                }
                else if (!IsToolofCurrentScrip(tool))
                {
                  return;
                }
                oToolHolder.Add(tool);
            }
            catch (Exception Ex)
            { 
                 // Any exception is reported and swallowed, so the caller cannot tell whether the
                 // tool was added.
                 GeneralEvents.Reference.OnException(this, Ex);
            }
        }
        #endregion

        #region AddTool
        


        #region AddZoneTool
        /// <summary>
        /// Registers a supply or demand zone on the chart, then refreshes alerts and the dependent
        /// tool calculations.
        /// </summary>
        public void AddZoneTool(ITool zoneTool)
        {
            try
            {
                // With an empty saveLayout, a message box is shown and the zone is removed from
                // both oToolHolder and lstTools, so it is not kept on the chart.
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
                // Only Demand gets the demand prefix; every other tool type is named as a supply
                // zone. zoneCount is the suffix, so a count of 3 gives "Supply_Zone_3".
                if (zoneTool.ToolType == Constants.ToolType.Demand)
                {
                    zoneTool.Name = "Demand_Zone_" + zoneCount;
                }
                else
                {
                    zoneTool.Name = "Supply_Zone_" + zoneCount;
                }
                // The cast throws InvalidCastException for a tool that is not a ZoneRectangleNew,
                // and that exception ends in the general catch below.
                var _zoTool = (ZoneRectangleNew)zoneTool;
                // Both corners are recomputed through GetCandlePointBasedOnCordinates from each
                // corner's current X and its stored price.
                _zoTool.TopPoint = GetCandlePointBasedOnCordinates(_zoTool.GetTopPoint.GetX,
                                                                  _zoTool.TopPrice);
                _zoTool.LowPoint = GetCandlePointBasedOnCordinates(_zoTool.GetLowPoint.GetX,
                                                                   _zoTool.LowPrice);
                // The Contains checks keep a zone that is added again from appearing twice in
                // lstTools.
                if (!lstTools.Contains(zoneTool))
                {
                    lstTools.Add(zoneTool);
                }
                if (!oToolHolder.Contains(zoneTool))
                {
                    // Alerts are set up only for a zone not yet in oToolHolder and only in
                    // MyAnalysis or StockInvestor mode. This method itself never adds the zone to
                    // oToolHolder.
                    if (ChartMode == WinFormChartConstant.Mode.MyAnalysis ||
                        ChartMode == WinFormChartConstant.Mode.StockInvestor)
                        AddToolAlert(zoneTool);
                }
                // These three calls run after the zone is in lstTools, so the alert push and the
                // zone and retracement/Fibonacci recalculations include it.
                oToolHolder.sendToolAlert(this);
                CalulateZoneLiveandHistoric(this, false);
                CalculateRetFibToolSeries();
               
            }
            #region catch
            
            catch (ArgumentNullException argunullex)
            {
                // Every catch reports the same message with the exception's text and stack trace,
                // and none rethrows. A failure partway through leaves in place the steps already
                // done, such as the new name or the lstTools entry.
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
