using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// Let the user draw Fibonacci arcs on the chart
        /// </summary>
        public void mnuGraph_FibArc_Click(Object sender, EventArgs e)
        {
            try
            {
                FibArc.FibArcType = 0;

                Cursor retraceTool = GetCursorForTheTool(GetGraphDataHolderAnalysisData());
                IntPtr hwnd = LoadCursorFromFile(GlobalFolders.ASBCursorPath + "FibArc.curà");
                object result = retraceTool.GetType().InvokeMember("handle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetField, null, retraceTool, new object[] { hwnd });
                this.ChangeCursorForToolsOnPanelGraph(retraceTool);
                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.FibArc);

                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }
                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_FibArc_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the user draw Fibonacci fan lines on the chart
        /// </summary>
        public void mnuGraph_FibFan_Click(Object sender, EventArgs e)
        {
            try
            {
                FibFan.FibFanType = 0;

                Cursor retraceTool = GetCursorForTheTool(GetGraphDataHolderAnalysisData());
                IntPtr hwnd = LoadCursorFromFile(GlobalFolders.ASBCursorPath + "FibFan.curà");
                // The loaded cursor file handle is written into the Cursor's private "handle"
                // field by reflection, so the file's cursor is shown through an existing Cursor
                // object.
                object result = retraceTool.GetType().InvokeMember("handle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetField, null, retraceTool, new object[] { hwnd });
                this.ChangeCursorForToolsOnPanelGraph(retraceTool);
                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.FibFan);

                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }
                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_FibFan_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the user draw lines on the chart
        /// </summary>
        public void mnuGraph_FreeHand_Click(Object sender, EventArgs e)
        {
            try
            {
                // The line type is reset to 0 each time the tool is picked, so a type left over
                // from an earlier drawing does not carry over.
                FreeHandLine.FreeHandLineType = 0;

                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.FreeHand);
                Cursor toolCursor = new Cursor(this.GetType(), "freehand.curà");
                ToolWindow toolWindow;
                using (Graphics g = this.CreateGraphics())
                {
                    this.ChangeCursorForToolsOnPanelGraph(toolCursor);
                }
                toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                }

                // Keyboard focus goes to the hosting ToolWindow so that key input reaches the
                // chart while drawing. This cast throws if the parent is not a ToolWindow; the
                // exception is caught and logged below.
                System.Windows.Input.Keyboard.Focus((ToolWindow)this.HostWindow);

                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_FreeHand_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the user draw free trend lines on the chart
        /// </summary>
        public void mnuGraph_FreeLine_Click(Object sender, EventArgs e)
        {
            try
            {
                TrendLine.TrendLineType = 0;

                // The point-to-point flags are also cleared so that state left from an earlier
                // 2-point line does not affect the free line.
                TrendLine.IsTrendLineLimited2PointsOnly = false;
                TrendLine.IsPointToPointTrendLine = false;
                TrendLine.IsPointToPointBackTrendLineExists = false;
                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.TrendLine);
                this.ChangeCursorForToolsOnPanelGraph(new Cursor(this.GetType(), "trendLine.curà"));
                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }
                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_FreeLine_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the users draw horizontal lines on the chart
        /// </summary>
        public void mnuGraph_HorizontalLine_Click(Object sender, EventArgs e)
        {
            try
            {
                this.ChangeCursorForToolsOnPanelGraph(Cursors.Default);
                this.ShowReferenceAndHideOthers(this.GetGraphDataHolderAnalysisData(), IndicatorType.HorizontalLine, this.GetPanelGraph());
                HLineEquator.AddHLineEquator(this.GetPanelGraph());

                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }
                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_HorizontalLine_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the user draw measure tool lines on the chart
        /// </summary>
        public void mnuGraph_MeasureTool_Click(Object sender, EventArgs e)
        {
            try
            {
                MeasureTool.MeasureToolType = 0;

                Cursor retraceTool = GetCursorForTheTool(GetGraphDataHolderAnalysisData());
                // The measure tool reuses the FibTimeZone cursor file.
                IntPtr hwnd = LoadCursorFromFile(GlobalFolders.ASBCursorPath + "FibTimeZone.curà");
                object result = retraceTool.GetType().InvokeMember("handle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetField, null, retraceTool, new object[] { hwnd });
                this.ChangeCursorForToolsOnPanelGraph(retraceTool);
                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.MeasureTool);

                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }
                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_MeasureTool_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Remove all lines and indicators for this chart
        /// </summary>
        /// <param name="sender">The control that triggered this method</param>
        /// <param name="e">The object that holds event arguments (data passed into this method)</param>
        public void mnuGraph_RemoveLines_Click(Object sender, EventArgs e)
        {
            try
            {
                // Check if the Graph has any Tools visibility.
                if ((IsGraphHasToolsOn()))
                {
                    if (GetIsIndicatorVisibleOnAnyPanelGraph())
                    {
                        GraphKey graphKey = new GraphKey(this.GraphKey.ToString());
                        // All lines and indicators of this graph key are marked as selected before
                        // the prompt is shown. The value 1 is passed through to MaxChart
                        // unchanged.
                        MaxChart.SetLinesandIndicatorSelectAll(graphKey, 1);
                        // Yes clears the tools, the indicator formatting and the matching cached
                        // alerts. No removes only visible tools and the alerts drawn on screen.
                        // Cancel removes nothing but still runs the refresh steps at the end of
                        // the method.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mmbResult = CustomMessageBox.CustomMessageBox.Show("Do you want to delete the formatting of indicators applied from My Indicators option?", "System Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                        List<ITool> defaultlstTools = new List<ITool>();
                        // These NewsSymbol tools are copied before any removal and added back
                        // after the branch, so a news marquee survives "remove lines" whatever the
                        // user answers.
                        defaultlstTools = lstTools.FindAll(x => x is NewsSymbol).ToList<ITool>();
                        if (mmbResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            LogManager.WriteLog(TraceLevel.Info, GeneralEvents.Reference, this, "RemoveLinesExceptNewsMarquee for this graph alone from memory");
                            #region Remove formatting applied to indicators (Medium.xml) Remove from memory including alert
                            List<AlertList> alertListForRemoval = new List<AlertList>();
                            // Alerts are matched on entity name and symbol only. Alerts for the
                            // same symbol in another graph type or interval are collected for
                            // removal too.
                            foreach (AlertList alist1 in AlertList.SerializedAlerts)
                            {
                                GraphKey alertGraphKey = new GraphKey(alist1.GraphKey);
                                if (alertGraphKey.EntityName == this.GraphKey.EntityName)
                                {
                                    if (alertGraphKey.Symbol == this.GraphKey.Symbol)
                                    {
                                        alertListForRemoval.Add(alist1);
                                    }
                                }
                            }

                            if (alertListForRemoval != null)
                            {
                                if (alertListForRemoval.Count() > 0)
                                {
                                    if (CustomMessageBox.CustomMessageBox.Show("Do you want to remove cached alerts also?", "System Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        LogManager.WriteLog(TraceLevel.Info, GeneralEvents.Reference, this, "alert removal confirmation accepted");

                                        // Note: This line will ensure that the mouse delete click will take place 
                                        if (oToolHolder.Count != 0)
                                            oToolHolder.Clear();

                                        #region Remove from symbol manager and database
                                        try
                                        {
                                            string strxml = string.Empty;
                                            // The timestamp is taken from exchange time, not local
                                            // time, so the record matches the exchange's clock.
                                            // For example, 2:05:09.120 PM becomes "...140509120".
                                            DateTime dtExchangeTime = Constants.ExchangeTime; // Time based on country
                                            string timeString = dtExchangeTime.ToString("yyyyMMddHHmmssfff");
                                            strxml = GlobalMethods.GetEntityCode(this.GraphKey.EntityName);
                                            int messageType = 14;

                                            // The record has this layout: entity code, client ID,
                                            // "|", message type, "|", exchange time
                                            // (yyyyMMddHHmmssfff), "|", graph key, "|END". Message
                                            // type 14 is used on the Yes path, which clears cached
                                            // alerts. The No path below sends type 10.
                                            strxml = string.Concat(new string[] { strxml, GlobalMethods.GetClientID(), "|", messageType.ToString(), "|", timeString, "|", graphKey != null ? graphKey.ToString() : null, "|END" });
                                            this.ModifyAlertXMLinDB(strxml);
                                            this.RemoveCachedAlerts(LatestToolHolder.liTool);
                                        }
                                        catch (Exception ee)
                                        {
                                            LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in mnuGraph_RemoveLines_Click() while removing alerts: " + ee.Message + Constants.NEWLINE + ee.StackTrace);
                                        }
                                        #endregion

                                        // Remove if any ITool objects stored on the datastore/ cached level.
                                        if (lstTools.Count > 0)
                                        {
                                            ClearlstToolsWithoutNewsSymbol();
                                        }
                                    }
                                    else
                                    {
                                        // If the user declines removing cached alerts, the whole
                                        // action is abandoned. No tools are cleared, the news
                                        // symbols are not re-added and the chart is not refreshed.
                                        return;
                                    }
                                }
                                // If there are not any alert's for this object, then remove by default for that message box.
                                else
                                {
                                    if (lstTools.Count > 0)
                                    {
                                        ClearlstToolsWithoutNewsSymbol();
                                    }
                                }
                            }
                            #endregion
                            oToolHolder.Clear();
                        }
                        else if (mmbResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                        {
                            #region alert handling and removal
                            if (lstTools.Count > 0)
                            {
                                #region Alert Removal

                                if (LatestToolHolder.liTool.Count > 0)
                                {
                                    try
                                    {
                                        // Only ITradeAlertNew tools with AlertDrawnObject set
                                        // count as on-screen alerts. If there are none, no
                                        // confirmation is asked and the removal goes ahead.
                                        IEnumerable<ITradeAlertNew> alertsOnScreen = lstTools.OfType<ITradeAlertNew>().Where(t => t.IsAlertSet == true);

                                        if (alertsOnScreen != null)
                                        {
                                            if (alertsOnScreen.Count() > 0)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Do you want to remove all currently alerts?", "System Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                                if (messageBoxResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                                {
                                                    LogManager.WriteLog(TraceLevel.Info, GeneralEvents.Reference, this, "alert removal confirmation accepted");

                                                    // The query is run again after the dialog. It is
                                                    // lazy, so it reflects lstTools as it stands once
                                                    // the user answers.
                                                    alertsOnScreen = lstTools.OfType<ITradeAlertNew>().Where(t => t.IsAlertSet == true);

                                                    // Note: The alertsOnScreen will be NULL & no need to update DB, 
                                                    //       if Client Log-in, Re-open Application & Removing Alerts without having theses alerts plot on chart.
                                                    if (alertsOnScreen != null || alertsOnScreen.Count() > 0)
                                                    {
                                                        string strxml = string.Empty;
                                                        DateTime dtExchangeTime = Constants.ExchangeTime; // Time based on country
                                                        string timeString = dtExchangeTime.ToString("yyyyMMddHHmmssfff");
                                                        strxml = GlobalMethods.GetEntityCode(this.GraphKey.EntityName);
                                                        int messageType = 10;

                                                        // This uses the same record layout as the Yes path
                                                        // but with message type 10. That path removes only
                                                        // the alerts currently drawn on screen.
                                                        strxml = string.Concat(new string[] { strxml, GlobalMethods.GetClientID(), "|", messageType.ToString(), "|", timeString, "|", graphKey != null ? graphKey.ToString() : null, "|END" });
                                                        this.ModifyAlertXMLinDB(strxml);
                                                    }
                                                    this.RemoveAlertsOnScreen(LatestToolHolder.liTool);
                                                }
                                                else
                                                {
                                                    // Declining here also abandons the action. The
                                                    // visible tools stay and the final re-initialisation
                                                    // is skipped.
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    catch (InvalidCastException invalidEx)
                                    {
                                        LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in mnuGraph_RemoveLines_Click(): " + invalidEx.Message + Constants.NEWLINE + invalidEx.StackTrace);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in mnuGraph_RemoveLines_Click(): " + ex.Message + Constants.NEWLINE + ex.StackTrace);
                                    }
                                }
                                #endregion
                            }
                            foreach (ITool tool in lstTools)
                            {
                                string obj = tool.ToString();
                                obj = "Indicator Type:" + this.GraphKey.EntityName + ", Symbol:" + this.GraphKey.Symbol + Constants.NEWLINE + obj;
                                LogManager.WriteLog(TraceLevel.Info, GeneralEvents.Reference, this, "removed item:" + obj);

                            }
                            LogManager.WriteLog(TraceLevel.Info, GeneralEvents.Reference, this, "remove all");
                            // Only visible tools are removed here; tools with Visibility false
                            // stay in both lstTools and oToolHolder. The two counts are not used
                            // afterwards.
                            int cnt = lstTools.RemoveAll(p => p.Visibility == true);
                            int cnt1 = oToolHolder.RemoveAll(p => p.Visibility == true);
                            #endregion
                        }

                        // After the removal, the LetterNew object held in letobj is put back if it
                        // is no longer in the list, so a chart never ends up without it when
                        // letobj is set.
                        if (letobj != null && !lstTools.Contains(letobj))
                        {
                            lstTools.Add(letobj);
                        }
                        // News marquee symbols were copied before the prompt and are added back at
                        // the end. Yes, No and Cancel all reach this line. On the Yes path,
                        // ClearlstToolsWithoutNewsSymbol has already re-added them, so a second
                        // copy of each can appear.
                        lstTools.AddRange(defaultlstTools);
                    }
                    else
                    {
                        // When no indicator is visible on any panel, nothing is removed. The tool
                        // holder and symbol manager are still refreshed below.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult msResult = CustomMessageBox.CustomMessageBox.Show("No changes will be made.\r\nPlease remove the tools with the mouse after clicking on them.");
                    }
                    GeneralMethods.ShowToolsDialog(eSelectToolSelection.NotSelected);

                    string graphValue = this.GraphKey.ToString();
                    // The tool holder is rebuilt from the current lists, so it matches whatever
                    // survived above.
                    this.oToolHolder.Initialize(this);
                    this.UpdateSpecificMaxChartsInSymbolManager(this, false);
                    this.Refresh();
                }
            }
            catch (InvalidOperationException invalidEx)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in mnuGraph_RemoveLines_Click(): " + invalidEx.Message + Constants.NEWLINE + invalidEx.StackTrace);
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in mnuGraph_RemoveLines_Click(): " + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the user draw Retracement lines on the chart
        /// </summary>
        public void mnuGraph_RetracementLine_Click(Object sender, EventArgs e)
        {
            try
            {
                RetracementLine.RetracementLineType = 0;
                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.RetracementLine);
                this.ChangeCursorForToolsOnPanelGraph(new Cursor(this.GetType(), "Retrace.curà"));

                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }
                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_RetracementLine_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the user draw 2-point trend lines on the chart
        /// </summary>
        public void mnuGraph_TrendLine_Click(Object sender, EventArgs e)
        {
            try
            {
                TrendLine.TrendLineType = 0;

                // The 2-point limit is what separates this tool from the free line tool below,
                // which clears it along with the point-to-point flags.
                TrendLine.IsTrendLineLimited2PointsOnly = true;
                // The tool is chosen before its cursor is read from the program's resources, which hold no cursor:
                // reading it throws, and the tool stays chosen.
                SetLineDrawingOrCustomizationStatus(GetGraphDataHolderAnalysisData(), IndicatorType.TrendLine);
                this.ChangeCursorForToolsOnPanelGraph(new Cursor(this.GetType(), "trendLine.curà"));
                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }

                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_TrendLine_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Let the users draw verticle lines on the chart
        /// </summary>
        public void mnuGraph_VerticalLine_Click(Object sender, EventArgs e)
        {
            try
            {
                this.ChangeCursorForToolsOnPanelGraph(Cursors.Default);
                // Vertical and horizontal lines are added straight away on the panel rather than
                // drawn with the mouse, so the default cursor is kept.
                this.ShowReferenceAndHideOthers(this.GetGraphDataHolderAnalysisData(), IndicatorType.VerticalLine, this.GetPanelGraph());
                DateLine.AddDateLine(this.GetPanelGraph());
                ToolWindow toolWindow = this.HostWindow as ToolWindow;
                if (toolWindow != null)
                {
                    toolWindow.ForceIsActive();
                    System.Windows.Input.Keyboard.Focus(toolWindow);
                }

                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_VerticalLine_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Zoom in = reduce the number of records shown on the graph
        /// </summary>
        public void mnuGraph_ZoomIn_Click(Object sender, EventArgs e)
        {
            try
            {
                // Holding Ctrl while clicking selects the right-left zoom variant. The returned
                // flag is not used.
                bool isToZoomRightLeft = this.graphData.ZoomIn(System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);

                // The suspend and resume pair with nothing in between forces a layout pass. The
                // chart is then repainted with the new record count.
                this.SuspendLayout();

                this.ResumeLayout(true);

                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_ZoomIn_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Zoom out = increase the number of records shown on the graph
        /// </summary>
        public void mnuGraph_ZoomOut_Click(Object sender, EventArgs e)
        {
            try
            {
                // This mirrors zoom in: Ctrl selects the right-left variant, and the result is not
                // used.
                bool isToZoomRightLeft = this.graphData.ZoomOut(System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);

                this.SuspendLayout();

                this.ResumeLayout(true);

                this.Refresh();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.mnuGraph_ZoomOut_Click()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to clear all newsmarque symbols from lstTools.
        /// </summary>
        public void ClearlstToolsWithoutNewsSymbol()
        {
            try
            {
                // News symbols are copied out first because Clear empties the whole list. The
                // copies are then added back in their original order.
                List<NewsSymbol> lstnewssymbol = new List<NewsSymbol>();
                foreach (var item in lstTools.OfType<NewsSymbol>())
                {
                    lstnewssymbol.Add(item);
                }
                // Every tool is logged before the clear, including news symbols that are then
                // re-added.
                foreach (ITool tool in lstTools)
                {
                    string obj = tool.ToString();
                    obj = "Indicator Type:" + this.GraphKey.EntityName + ", Symbol:" + this.GraphKey.Symbol + Constants.NEWLINE + obj;
                    LogManager.WriteLog(TraceLevel.Info, GeneralEvents.Reference, this, "removed item:" + obj);

                }
                // Clearing the list while the loops above run would throw, so the clear happens
                // only after both loops have finished.
                this.lstTools.Clear();

                foreach (NewsSymbol newssymb in lstnewssymbol)
                {
                    this.lstTools.Add(newssymb);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.ClearlstToolsWithoutNewsSymbol()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Load the selected template (user defined OR vendor provided) for this graph
        /// </summary>
        public void LoadTemplate(string invokeFrom, string templatePath = "")
        {
            try
            {
                // Disable the opening of graph templates for the ATC clients.
                if(this.ChartMode== WinFormChartConstant.Mode.ATC)
                {
                    return;
                }

                // Initialize the folder path to open the template file (If Template file is not provided) 
                StringBuilder currentFolderPath = CombinePath(GlobalFolders.UserSettings, FoldersPath.Reference);
                DirectoryInfo objFolder = null; // To Store the directory path info

                // If user does not pass a template file, then we will provide them a file browse dialog to select the template.
                if (string.IsNullOrEmpty(templatePath))
                {
                    OpenFileDialog dlgBrowseTemplate = new OpenFileDialog();
                    dlgBrowseTemplate.Title = "Select Template";
                    // Fixed graphs keep their templates in "Trends-F" and the others in "Trends",
                    // both under the user settings reference folder.
                    currentFolderPath.Append(this.GraphKey.DataType == Constants.GraphDataType.Fixed ? "Trends-F" : "Trends");
                    objFolder = new DirectoryInfo(currentFolderPath.ToString());

                    // Trend-F and Trend-S folders will be created if does not exists.
                    if (!objFolder.Exists)
                    {
                        objFolder.Create();
                    }
                    dlgBrowseTemplate.InitialDirectory = objFolder.FullName;
                    dlgBrowseTemplate.Filter = "TT Template files (*.ttg)|*.ttg"; // ttg - TradeTiger Graph
                    if (dlgBrowseTemplate.ShowDialog() == DialogResult.OK)
                    {
                        // Check for Valid extensions of template files.
                        if (Path.GetExtension(dlgBrowseTemplate.FileName) == ".ttg")
                            templatePath = dlgBrowseTemplate.FileName;
                        else
                        {
                            templatePath = string.Empty;
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Invalid .TTG file.", "Invalid File Error", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }
                else
                {
                    // The folder of a given path is created if it is missing, even when the file
                    // itself does not exist or has the wrong extension.
                    objFolder = new DirectoryInfo(Path.GetDirectoryName(templatePath));
                    // Trend-F and Trend-S folders will be created if does not exists.
                    if (!objFolder.Exists)
                    {
                        objFolder.Create();
                    }

                    // If another file is given then backup file (.ttg) provided by the vendor, take empty.
                    if (Path.GetExtension(templatePath) != ".ttg")
                        templatePath = string.Empty;
                }

                // Check for Template file. Add entity only if the file name has a valid name.
                if (!string.IsNullOrEmpty(templatePath))
                {
                    // Load the template on the background thread
                    bool returnType = ThreadPool.QueueUserWorkItem(new WaitCallback(state => LoadSelectedTemplateOnBackgroundThread(templatePath, invokeFrom)));
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.LoadTemplate()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }

        }
    }
}
