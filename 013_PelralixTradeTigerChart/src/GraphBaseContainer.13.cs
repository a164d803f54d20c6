using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using static Pelralix.TradeTiger.Chart.WinFormChartConstant;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Control <c>GraphBaseContainer</c>
    /// Inherits <see cref="System.Windows.Forms.UserControl"/> container.
    /// </summary>
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region EVENTS
        /// <summary>
        /// Copy Objects.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        public void tsCopyTo_Click(object sender, EventArgs e)
        {
            try
            {
                // Calls, XLTCalls and XLTOption charts skip the copy. They still get the alert
                // registration and refresh below.
                if (anz.ChartMode == Mode.Calls || anz.ChartMode == Mode.XLTCalls || anz.ChartMode == Mode.XLTOption) { }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = new CustomMessageBox.CustomMessageBox.MessageBoxResult();
                    // zoneRects holds the trade-alert and position-size zones from the tool list.
                    // tools holds only tools with no OrderID, and is used just to decide whether
                    // to ask about copying.
                    List<ITool> zoneRects = ((GraphObjects.ObjectsToList(anz.lstTools.ToList().OfType<ZoneRectangleNew>()))); Int32 tradeAlertCount = 0;
                    List<ITool> tools = anz.oToolHolder.Where(p => p.OrderID == null).ToList();
                    foreach (ITool tool in tools)
                    {
                        if (tool.ToolType == Constants.ToolType.PositionSize || tool.ToolType == Constants.ToolType.TradeAlert)
                        {
                            tradeAlertCount = tradeAlertCount + 1;
                        }
                    }

                    // The prompt appears only when at least one unordered tool is a trade alert or
                    // position size. Otherwise every zone is pasted with no question asked. Cancel
                    // copies nothing but still registers alerts and refreshes.
                    if (tradeAlertCount > 0)
                    {
                        result = CustomMessageBox.CustomMessageBox.Show("Do you want to copy Trade alert?", "Trade Alert", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            DefaultCursor(null, null);
                            // This loop only checks the first zone with a positive InstrumentID.
                            // An existing position size moves on to the next zone, and anything
                            // else ends the loop. It changes no state either way.
                            foreach (ZoneRectangleNew z in tools.OfType<ZoneRectangleNew>())
                            {
                                ITradeAlertNew t = null;
                                if (z != null)
                                    t = z;
                                if (t != null)
                                {
                                    if (t.SecurityInfo != null)
                                    {
                                        if (t.SecurityInfo.InstrumentID > 0)
                                        { if (DataBaseHelper.IsExistPositionSize(anz, t)) { continue; } else break; }
                                    }
                                }
                            }

                            // The Yes path pastes every zone, including ones identical to zones
                            // already on the chart. Unlike the other two paths, it does not call
                            // BindChartContainer.
                            foreach (ITool t in zoneRects)
                            {
                                // Each pasted copy starts with its alert list cleared and a new
                                // unique name from the chart's counter, so it does not share
                                // alerts or identity with the source tool.
                                ITool SelectedTool = tsPasteTo_Click(t);
                                GraphUtils.ClearAlertList(((ZoneRectangleNew)SelectedTool).Alerts);
                                SelectedTool.ToolUniqueName = Convert.ToString(anz._Toolunique_Counter++);
                                // The literal "XT_InstrumentID" parameter is replaced with this
                                // chart's global data, so the copy follows the current security.
                                if (SelectedTool.ToolParameter == "XT_InstrumentID")
                                    SelectedTool.ToolParameter = GlobalDataUtils.UpdateGlobalData(anz.MasterScrip.XT_InstrumentID).Clone();
                                // With no trade settings on the copy, it gets a clone of the
                                // global trade-alert or position-sizing settings plus its own
                                // alert key. If there are no global XLT settings, it falls back to
                                // a clone of its instrument list. Existing settings only gain this
                                // chart's instrument.
                                if (SelectedTool.XLTTradeSettingData == null)
                                {
                                    if (DataBaseHelper.GlobalXLTTradeSettingData != null)
                                    {
                                        if (SelectedTool.ToolType == Constants.ToolType.TradeAlert)
                                            SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalXLTTradeSettingData.Clone();
                                        else
                                            SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalPositionSizingTradeSettingData.Clone();

                                        if (!SelectedTool.XLTTradeSettingData.Contains(SelectedTool.AlertUniqueKey))
                                            SelectedTool.XLTTradeSettingData.Add(SelectedTool.AlertUniqueKey);
                                    }
                                    else
                                    {
                                        if (SelectedTool.XLTTradeSettingData == null)
                                            SelectedTool.XLTTradeSettingData = new XLTTradeSettingData();
                                        SelectedTool.XLTTradeSettingData = SelectedTool.InstrumentList.Clone();
                                    }
                                }
                                else if (SelectedTool.XLTTradeSettingData != null)
                                {
                                    if (!SelectedTool.XLTTradeSettingData.Contains(anz.MasterScrip.XT_InstrumentID))
                                        SelectedTool.XLTTradeSettingData.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                }
                                // The current instrument ID is added to the instrument list at
                                // most once, so repeated copies onto the same chart do not grow
                                // it.
                                if (!SelectedTool.InstrumentList.Contains(anz.MasterScrip.XT_InstrumentID.ToString()))
                                    SelectedTool.InstrumentList.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                // The tool goes into lstTools before AddToolInfo, so the later
                                // alert pass over lstTools includes it.
                                anz.lstTools.Add(SelectedTool);
                                anz.AddToolInfo(SelectedTool, false);
                            }
                        }
                        else if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                        {
                            DefaultCursor(null, null);
                            // This takes a snapshot of the chart's tools so that zones pasted in
                            // this loop are not compared against themselves.
                            List<ITool> zoneRects_1 = GraphObjects.ObjectsToList(anz.lstTools);
                            foreach (ZoneRectangleNew z in zoneRects.OfType<ZoneRectangleNew>())
                            {
                                // A zone is pasted only when no existing zone has the same T,
                                // direction, alert price and stoploss price. Colors also have to
                                // match when neither zone's alert color is black.
                                int count = 0;
                                if (z.ToolType == Constants.ToolType.PositionSize || z.ToolType == Constants.ToolType.TradeAlert)
                                {
                                    foreach (ZoneRectangleNew t in zoneRects_1.OfType<ZoneRectangleNew>())
                                    {
                                        if (!z.AlertColor.IsBlack() && !t.AlertColor.IsBlack())
                                        {
                                            if (z.T == t.T && z.FlowDirection == t.FlowDirection &&
                                                             z.AlertColor == t.AlertColor && (z.StoplossColor == t.StoplossColor) &&
                                                             (z.AlertPrice == t.AlertPrice) && (z.AlertStoplossPrice == t.AlertStoplossPrice))
                                            {
                                                count = count + 1;
                                            }
                                        }
                                        else if (z.T == t.T && z.FlowDirection == t.FlowDirection && z.AlertPrice == t.AlertPrice && z.AlertStoplossPrice == t.AlertStoplossPrice)
                                            count = count + 1;
                                    }
                                    if (count == 0)
                                    {
                                        ITool SelectedTool = tsPasteTo_Click(z);
                                        GraphUtils.ClearAlertList(((ZoneRectangleNew)SelectedTool).Alerts);
                                        SelectedTool.ToolUniqueName = Convert.ToString(anz._Toolunique_Counter++);
                                        SelectedTool.BindChartContainer(anz.MasterScrip.XT_InstrumentID);
                                        if (SelectedTool.ToolParameter == "XT_InstrumentID")
                                            SelectedTool.ToolParameter = GlobalDataUtils.UpdateGlobalData(anz.MasterScrip.XT_InstrumentID).Clone();
                                        if (SelectedTool.XLTTradeSettingData == null)
                                        {
                                            if (DataBaseHelper.GlobalXLTTradeSettingData != null)
                                            {
                                                if (SelectedTool.ToolType == Constants.ToolType.TradeAlert)
                                                    SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalXLTTradeSettingData.Clone();
                                                else
                                                    SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalPositionSizingTradeSettingData.Clone();

                                                if (!SelectedTool.XLTTradeSettingData.Contains(SelectedTool.AlertUniqueKey))
                                                    SelectedTool.XLTTradeSettingData.Add(SelectedTool.AlertUniqueKey);
                                            }
                                            else
                                            {
                                                if (SelectedTool.XLTTradeSettingData == null)
                                                    SelectedTool.XLTTradeSettingData = new XLTTradeSettingData();
                                                SelectedTool.XLTTradeSettingData = SelectedTool.InstrumentList.Clone();
                                            }
                                        }
                                        else if (SelectedTool.XLTTradeSettingData != null)
                                        {
                                            if (!SelectedTool.XLTTradeSettingData.Contains(anz.MasterScrip.XT_InstrumentID))
                                                SelectedTool.XLTTradeSettingData.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                        }
                                        if (!SelectedTool.InstrumentList.Contains(anz.MasterScrip.XT_InstrumentID.ToString()))
                                            SelectedTool.InstrumentList.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                        anz.lstTools.Add(SelectedTool);
                                        anz.AddToolInfo(SelectedTool, false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        DefaultCursor(null, null);
                        foreach (ITool tool in zoneRects)
                        {
                            ITool SelectedTool = tsPasteTo_Click(tool);
                            GraphUtils.ClearAlertList(((ZoneRectangleNew)SelectedTool).Alerts);

                            SelectedTool.ToolUniqueName = Convert.ToString(anz._Toolunique_Counter++);
                            SelectedTool.BindChartContainer(anz.MasterScrip.XT_InstrumentID);
                            if (SelectedTool.ToolParameter == "XT_InstrumentID")
                                SelectedTool.ToolParameter = GlobalDataUtils.UpdateGlobalData(anz.MasterScrip.XT_InstrumentID).Clone();
                            if (SelectedTool.XLTTradeSettingData == null)
                            {
                                if (DataBaseHelper.GlobalXLTTradeSettingData != null)
                                {
                                    if (SelectedTool.ToolType == Constants.ToolType.TradeAlert)
                                        SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalXLTTradeSettingData.Clone();
                                    else
                                        SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalPositionSizingTradeSettingData.Clone();

                                    if (!SelectedTool.XLTTradeSettingData.Contains(SelectedTool.AlertUniqueKey))
                                        SelectedTool.XLTTradeSettingData.Add(SelectedTool.AlertUniqueKey);
                                }
                                else
                                {
                                    if (SelectedTool.XLTTradeSettingData == null)
                                        SelectedTool.XLTTradeSettingData = new XLTTradeSettingData();
                                    SelectedTool.XLTTradeSettingData = SelectedTool.InstrumentList.Clone();
                                }
                            }
                            else if (SelectedTool.XLTTradeSettingData != null)
                            {
                                if (!SelectedTool.XLTTradeSettingData.Contains(anz.MasterScrip.XT_InstrumentID))
                                    SelectedTool.XLTTradeSettingData.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                            }
                            if (!SelectedTool.InstrumentList.Contains(anz.MasterScrip.XT_InstrumentID.ToString()))
                                SelectedTool.InstrumentList.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                            anz.lstTools.Add(SelectedTool);

                            anz.AddToolInfo(SelectedTool, false);
                        }

                    }
                }
                // Every tool on the chart, not only the new copies, is checked against the active
                // alerts. Each tool gets its own fresh list, so duplicate checks are per tool.
                foreach (ITool item in anz.lstTools)
                {
                    List<AlertList> alertList = new List<AlertList>();
                    SaveInGlobalList(item, alertList);
                }
                // This refresh runs on every path, including Cancel and the skipped chart modes,
                // so the chart redraws after alert registration.
                if (anz != null)
                    GraphUtils.RefreshContainer(anz, anz, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsCopyTo_Click():" + ex.ToString()));
            }
        }
        private void SaveInGlobalList(ITool selectedTool, List<AlertList> alerts)
        {
            try
            {
                // The chart field is reset from the current container before matching, so the
                // drawing below targets this chart.
                anz = (GraphContainer)this.GetContainer();
                // For each active serialized alert that matches the given trade-alert or
                // position-size zone, this queues a copy of it under MyAnalysis mode. Other tool
                // types fall through the switch without effect.
                foreach (var o in AlertUtils.GetActiveAlerts(AlertList.SerializedAlerts.ToList()))
                {
                    if (o != null)
                    {
                        if (o.Info != null)
                        {
                            string[] alertInfo = o.Info.Split('$');
                            Constants.ToolType toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), alertInfo[0]);
                            switch (selectedTool.ToolType)
                            {
                                case Constants.ToolType.TradeAlert:
                                case Constants.ToolType.PositionSize:
                                    ZoneRectangleNew Selectedzone = (ZoneRectangleNew)selectedTool;
                                    // Fields of the alert's Info string, split on '$', are read by
                                    // position: [0] tool type, [3] compared with the zone's T, [5]
                                    // alert price, [6] flow direction, [8] stoploss price. A
                                    // shorter Info throws an index error, which the catch logs,
                                    // ending this tool's alert scan.
                                    if (alertInfo[3] == Selectedzone.T)
                                    {
                                        if (alertInfo[6] == Selectedzone.FlowDirection)
                                        {
                                            // Prices are compared after rounding to two decimals
                                            // and converting to strings, so 101.234 and 101.23
                                            // both give "101.23" and count as the same alert.
                                            if (Math.Round(Convert.ToDouble(alertInfo[5]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertPrice), 2).ToString())
                                            {
                                                if (Math.Round(Convert.ToDouble(alertInfo[8]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertStoplossPrice), 2).ToString())
                                                {
                                                    if (toolType == Selectedzone.ToolType)
                                                    {
                                                        string newAlertInfo = string.Empty;
                                                        // This rebuilds the Info string with field 15
                                                        // replaced by the MyAnalysis mode name and every
                                                        // other field kept, so the copied alert is tied to
                                                        // this chart's mode. No '$' is added after the last
                                                        // field, so the field count stays the same.
                                                        for (int i = 0; i < alertInfo.Length; i++)
                                                        {
                                                            if (i == alertInfo.Length - 1)
                                                                newAlertInfo = newAlertInfo + alertInfo[i];
                                                            else if (i == 15)
                                                                newAlertInfo = newAlertInfo + Mode.MyAnalysis.ToString() + "$";
                                                            else
                                                                newAlertInfo = newAlertInfo + alertInfo[i] + "$";
                                                        }
                                                        // If an alert with the rebuilt Info is already in
                                                        // the serialized list, nothing is added, so copying
                                                        // the same zones again does not register duplicates.
                                                        int existInfo = 0;
                                                        foreach (var info in AlertList.SerializedAlerts)
                                                        {
                                                            if (info.Info == newAlertInfo)
                                                                existInfo = existInfo + 1;
                                                        }
                                                        if (existInfo == 0)
                                                        {
                                                            AlertList newAlertList = new AlertList();
                                                            newAlertList.ToolName = "Zone Rectangle";
                                                            newAlertList.Info = newAlertInfo;
                                                            // The new alert takes the source alert's ID plus
                                                            // one. Its unique key is set to "0" and its source
                                                            // to empty, so it is not tied to the original
                                                            // alert's key or source.
                                                            newAlertList.AlertID = o.AlertID + 1;
                                                            newAlertList.AlertPrice = o.AlertPrice;
                                                            newAlertList.AlertStoplossPrice = o.AlertStoplossPrice;
                                                            newAlertList.AlertStoplossActivated = o.AlertStoplossActivated;
                                                            newAlertList.AlertStoplossType = o.AlertStoplossType;
                                                            newAlertList.AlertStoplossPrice1 = o.AlertStoplossPrice1;
                                                            newAlertList.AlertStoplossPrice2 = o.AlertStoplossPrice2;
                                                            newAlertList.AlertStoplossPrice3 = o.AlertStoplossPrice3;
                                                            newAlertList.AlertSingleTargestPrice = o.AlertSingleTargestPrice;
                                                            newAlertList.AlertTargetActivated = o.AlertTargetActivated;
                                                            newAlertList.AlertTrgType = o.AlertTrgType;
                                                            newAlertList.AlertTrgPrice1 = o.AlertTrgPrice1;
                                                            newAlertList.AlertTrgPrice2 = o.AlertTrgPrice2;
                                                            newAlertList.AlertTrgPrice3 = o.AlertTrgPrice3;
                                                            newAlertList.AlertModifiedDate = o.AlertModifiedDate;
                                                            newAlertList.AlertUniqueKey = 0.ToString();
                                                            newAlertList.AlertSource = "";
                                                            newAlertList.ChartMode = Mode.MyAnalysis.ToString();
                                                            // A candidate is dropped if an alert with the same
                                                            // Info is already queued for this call, or if the
                                                            // zone already holds an alert in MyAnalysis mode
                                                            // whose target flag, stoploss, T, direction and
                                                            // two-decimal prices match.
                                                            int existAlert = 0;
                                                            foreach (var alert in alerts)
                                                            {
                                                                if (alert.Info == newAlertList.Info)
                                                                    existAlert = existAlert + 1;
                                                            }
                                                            foreach (AlertList toolAlert in Selectedzone.Alerts)
                                                            {
                                                                if (toolAlert.AlertTargetActivated == newAlertList.AlertTargetActivated)
                                                                {
                                                                    if (toolAlert.AlertStoplossPrice == newAlertList.AlertStoplossPrice)
                                                                    {
                                                                        if (toolAlert.ChartMode == newAlertList.ChartMode)
                                                                        {
                                                                            string[] toolAlertInfo = toolAlert.Info.Split('$');
                                                                            if (toolAlertInfo[3] == Selectedzone.T)
                                                                            {
                                                                                if (toolAlertInfo[6] == Selectedzone.FlowDirection)
                                                                                {
                                                                                    if (Math.Round(Convert.ToDouble(toolAlertInfo[5]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertPrice), 2).ToString())
                                                                                    {
                                                                                        if (Math.Round(Convert.ToDouble(toolAlertInfo[8]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertStoplossPrice), 2).ToString())
                                                                                            existAlert = existAlert + 1;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if (existAlert == 0)
                                                                alerts.Add(newAlertList);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                // Alerts are drawn only when at least one new one was collected, so a tool with no
                // matching active alert triggers no drawing call.
                if (alerts.Count > 0)
                    AlertUtils.DrawAlert(anz, anz, alerts, selectedTool, anz.MasterScrip);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsCopyTo_Click():" + ex.ToString()));
            }
        }
        #region tsCopyContainer_Click
        /// <summary>
        /// Copy Container.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsCopyContainer_Click(object sender, EventArgs e)
        {
            try
            {
                // The chart is refreshed from the current container before copying, because the
                // field may point to a different chart.
                anz = (GraphContainer)this.GetContainer();
                GraphContainerUtils.Copy(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.tsCopyContainer_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region BtnChartBookName_Click
        /// <summary>
        /// Change the Worksapce.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        /// 
        public void btnChartBookName_Click(object sender, EventArgs e)
        {
            try
            {              
                // The window is set back to its default size before the workspace form opens.
                ChartUtils.SetDefaultWindowSize(this);
                SaveAndLoadWorkspaceForm(false, null, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.btnChartBookName_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsClearAll_Click
        /// <summary>
        /// Clear all Objects.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetContainer();
                GraphContainerUtils.ClearAllTools(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.tsClearAll_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region ToolStripMenuItem23_Click
        /// <summary>
        /// Select all Objects.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void ToolStripMenuItem23_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetContainer();
                GraphContainerUtils.SelectAllTools(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.ToolStripMenuItem23_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region ToolStripMenuItem22_Click
        /// <summary>
        /// Copy Container.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void ToolStripMenuItem22_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetContainer();
                GraphContainerUtils.Copy(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.ToolStripMenuItem22_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsResetAll_Click
        /// <summary>
        /// Reset Chart Setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsResetAll_Click(object sender, EventArgs e)
        {
            try
            {
                // This uses the cached chart field without refreshing it from GetContainer, unlike
                // the copy, clear and select handlers.
                GraphContainerUtils.TsResetAll_Click(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsResetAll_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsExportChart_Click
        /// <summary>
        /// Export current Chart Setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsExportChart_Click(object sender, EventArgs e)
        {
            try
            {
                GraphContainerUtils.tsExportChart_Click(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsExportChart_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsImportChart_Click
        /// <summary>
        /// Import existing Chart Setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsImportChart_Click(object sender, EventArgs e)
        {
            try
            {
                GraphContainerUtils.tsImportChart_Click(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsImportChart_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsLastViewd10Scrips_Click
        /// <summary>
        /// Display last Viewed 10 scrips.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        public void tsLastViewd10Scrips_Click(object sender, EventArgs e)
        {
            try
            {
                // The recent-securities list is not available for the en_CA culture.
                if (DataBaseHelper.CultureName == BharatConstants.en_CA)
                {
                    return;
                }

                // Without a window handle, BeginInvoke would throw, so the call returns early.
                if (!this.IsHandleCreated)
                {
                    return;
                }

                // This is skipped while the chart container is still loading.
                if (anz.IsLoadChartContainer == true)
                {
                    return;
                }

                // From a background thread, the list and workspace update is marshalled to the UI
                // thread and runs later. The menu coloring and settings save below then run right
                // away on the calling thread, before that update.
                if (this.InvokeRequired)
                {
                    IAsyncResult result1 = this.BeginInvoke((MethodInvoker)delegate
                    {
                        ManageListWatchFormLogic(sender);
                        SaveAndLoadWorkspaceForm(true, null, false);
                    });
                }
                else
                {
                    ManageListWatchFormLogic(sender);
                    SaveAndLoadWorkspaceForm(true, null, false);
                }
                // The menu items are recolored after the list is updated, which on the direct path
                // reflects the new selection.
                SetMenuItemsColor(aoj.DropDownItems);

                // The chart page settings are saved after the change so the selection persists.
                SaveChartSettingInfo(anz.lstChartPage);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer_tsLastViewd10Scrips_Click():" + ex.ToString()));
            }
        }
        #endregion
        #endregion
    }
}
