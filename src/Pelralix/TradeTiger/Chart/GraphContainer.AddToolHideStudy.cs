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
    /// <summary>
    /// The chart menu items that the keyboard shortcuts of PerformAction click and
    /// that the chart's menus do not hold, the adding of a copied tool (CloneTrendline), and what the
    /// study hide/unhide dialog (UserControl.HideUnHideStudy, the HideShowToolbar shortcut) calls on the chart.
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Chart menu items that PerformAction clicks for its shortcuts (reconnect, the 10/15/30 minute,
        /// last-month, month-and-year, intraday and candlestick time frames, the range tooltip, the LTP
        /// line and LTP break line, the ABCD line, the graph view change and the orders show/hide).
        /// No chart menu holds an item of their action, so they are added to no menu: they show
        /// nowhere and a PerformClick on one runs no handler.
        /// </summary>
        private ToolStripMenuItem mnuReconnect = new ToolStripMenuItem(), mnuInterval10Min = new ToolStripMenuItem(),
            mnuInterval15Min = new ToolStripMenuItem(), mnuInterval30Min = new ToolStripMenuItem(),
            mnuLastMonth = new ToolStripMenuItem(), mnuMonthAndYear = new ToolStripMenuItem(),
            mnuIntradayTimeframe = new ToolStripMenuItem(), mnuCandlestickTimeframe = new ToolStripMenuItem(),
            mnuRange = new ToolStripMenuItem(), mnuLtpLine = new ToolStripMenuItem(), mnuLtpBreakLine = new ToolStripMenuItem(),
            mnuGraph_ABCD = new ToolStripMenuItem(), mnuChangeGraphView = new ToolStripMenuItem(), mnuOrders = new ToolStripMenuItem();

        /// <summary>
        /// The graph of the given key in graphInstContainer (found case-insensitively); the name
        /// "price" gives the main price graph. A name no graph holds gives null.
        /// </summary>
        public GraphDesigner GetGraphDesigner(string graphName)
        {
            if (string.Equals(graphName, "price", StringComparison.OrdinalIgnoreCase) && graphInstContainer.ContainsKey(RandomSelectedInstrumentForGraph))
            {
                return graphInstContainer[RandomSelectedInstrumentForGraph];
            }
            string key = graphInstContainer.Keys.FirstOrDefault(x => string.Equals(x, graphName, StringComparison.OrdinalIgnoreCase));
            return key != null ? graphInstContainer[key] : null;
        }

        /// <summary>
        /// The key of the graph a study is drawn on, from the study's HOSTGRAPHNAME: the key of the
        /// graph of that key or name (case-insensitive); a host no graph holds gives the name back.
        /// </summary>
        public string GetRefKey(string hostGraphName)
        {
            if (string.IsNullOrEmpty(hostGraphName))
            {
                return hostGraphName;
            }
            GraphDesigner host = GetGraphDesigner(hostGraphName);
            if (host == null)
            {
                return hostGraphName;
            }
            return graphInstContainer.First(g => g.Value == host).Key;
        }

        /// <summary>
        /// Shows (hide false) or hides a study that is drawn on the study of refKey, with it.
        /// </summary>
        public void HideShowAllOtherStudiesReferncedToRefKey(string graphName, string refKey, bool hide, string caption)
        {
            if (graphInstContainer.ContainsKey(graphName))
            {
                graphInstContainer[graphName].IsVisible = !hide;
            }
        }

        /// <summary>
        /// Puts the ATR trailing-stop letter (letobj) back on the chart when its study is shown
        /// again, once (as the chart does when it redraws), and redraws the chart.
        /// </summary>
        public void RefreshATRTrailingStop(string caption, Pelralix.TradeTiger.Indicators.DATR datr)
        {
            if (letobj != null && !lstTools.Contains(letobj))
            {
                lstTools.Add(letobj);
            }
            Invalidate();
        }

        /// <summary>After studies are shown or hidden, the chart's options are redrawn.</summary>
        public void Setoptionchart()
        {
            Invalidate();
        }

        /// <summary>Whether the chart's studies or layout changed since the chart was loaded or saved.</summary>
        private bool isChangesMade;

        /// <summary>Marks the chart's studies or layout as changed (changed true) or not.</summary>
        public void ResetChangesMade(bool changed)
        {
            isChangesMade = changed;
        }

        /// <summary>Redraws the legend (the study captions are drawn with the chart).</summary>
        public void SetLegend()
        {
            Invalidate();
        }

        /// <summary>Redraws the volume panel after the volume study is shown or hidden.</summary>
        public void configureVolumePanel()
        {
            GetVolumeBarDisplay(this, true);
        }

        /// <summary>Redraws the price panel once the studies beside it are shown or hidden.</summary>
        public void ResetPricePanelMargins()
        {
            Invalidate();
        }

        /// <summary>Number of the next "Object_N" name AddTool gives an unnamed tool.</summary>
        private int lastID;

        /// <summary>
        /// Puts a tool whose alerts the chart keeps into the tool holder (once), so that the holder's
        /// sendToolAlert sends them and CopyAlertFromOtherTool finds a tool of its class there.
        /// </summary>
        private void AddToolAlert(ITool tool)
        {
            if (!oToolHolder.Contains(tool))
            {
                oToolHolder.Add(tool);
            }
        }

        /// <summary>
        /// After a demand or supply zone is added, the retracement and Fibonacci tools are drawn again
        /// against it: the chart is redrawn (the tools are painted with the chart).
        /// </summary>
        private void CalculateRetFibToolSeries()
        {
            Invalidate();
        }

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
                if (tool is TTTrendLineNew line) line.SetSelected(line.IsSelected);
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
                if (tool is TTTrendLineNew setLine) setLine.IsSetProperties = true;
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
                if (tool.ScripCode == GraphKey.Symbol)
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
            GeneralEvents.Reference.OnLogMessage(this, "Called from Save Layout  Loading Mismatch, Tool Type:: " + tool.ToolType.ToString() + " Tool Scrip:: " + tool.ScripCode + " Tool Exchange::" + tool.Exchange + "  Cur GraphKey.Symbol::" + GraphKey.Symbol + "  Cur GraphKey.Exchange::" + GraphKey.Exchange);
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

		/// <summary>
		/// The save-alert event is raised only when there are subscribers and the list is not
		/// empty. liAddAlert must not be null, or Count throws.
		/// </summary>
		public void RaiseOnSetAlertFromGraph(object sender, List<AlertList> liAddAlert, object senderobj, GraphKey graphKey)
		{
			if (axm != null)
			{
				if (liAddAlert.Count > 0)
				{
					axm(sender, liAddAlert, senderobj, graphKey);
				}
			}
		}

        /// <summary>Whether a study is drawn in a pane of its own (a sub-chart) rather than over another graph.</summary>
        private bool GraphContainer_IsSubChart(GraphDesigner gd)
        {
            return gd.IsSelfGraph;
        }

        /// <summary>Shows (show true) or hides a study that goes with another one (the VWAP line of TrendingOI, a pane's sharer).</summary>
        private void someEventHandler(GraphDesigner gd, bool show)
        {
            gd.IsVisible = show;
        }

        /// <summary>The key of the study a study of this group is drawn under, or null when the group names no graph.</summary>
        private string RetrieveSubmenu(string studyGroup)
        {
            return !string.IsNullOrEmpty(studyGroup) && graphInstContainer.ContainsKey(studyGroup) ? studyGroup : null;
        }

        /// <summary>Makes a study the one that owns its pane (primary true), as when the pane's own study is hidden.</summary>
        private void SetPrimaryStudy(GraphDesigner gd, bool primary)
        {
            gd.IsSelfGraph = primary;
        }

        /// <summary>Draws the panes' y axes again after the panes were laid out anew.</summary>
        private void Change_Y_Axis(GraphContainer graph)
        {
            graph.Invalidate();
        }

        /// <summary>
        /// Hides one study. If it lives in its own sub-pane, every later active pane moves up by
        /// the hidden study's SubplaneSize, and the study's own paneOrder is set to 0. Each
        /// exception is logged rather than thrown.
        /// </summary>
        public void HideStudy(GraphDesigner gr)
        {
            try
            {
                if (GraphContainer_IsSubChart(gr))
                {
                    string text = string.Empty;
                    foreach (GraphDesigner current in this.graphInstContainer.Values)
                    {
                        if (current.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                        {
                            // While a TrendingOI study is present, hiding any sub-chart study also
                            // hides the VWAP line tied to it.
                            GraphDesigner graphDesigner = this.graphInstContainer.Values.FirstOrDefault(data => data.GraphType == WinFormChartConstant.GraphType.VWAP);
                            if (graphDesigner != null)
                            {
                                someEventHandler(graphDesigner, false);
                            }
                        }
                        string text2 = this.RetrieveSubmenu(current.StudyGroup);
                        if (text2 == null)
                        {
                            text2 = string.Empty;
                        }
                        // This list does not depend on current and is rebuilt on every pass. Its
                        // first entry is the same each time, so it is hidden again on every pass
                        // unless it is the price study.
                        List<GraphDesigner> list = this.graphInstContainer.Values.Where(data => data.Order == gr.Order && data.Name != gr.Name).ToList();
                        if (list.Count >= 1 && list[0].Name != this.GetGraphDesigner("price").Name)
                        {
                            someEventHandler(list[0], false);
                        }
                        if (gr.Order == current.Order && gr.Name != current.Name && text2.Length == 0)
                        {
                            // When the first sharer of the pane is an overlay, promoting a primary
                            // study is skipped, but the pane shift below is skipped too for this
                            // item.
                            if (list.Count >= 1 && list[0].StudyType == "Overlay")
                            {
                                continue;
                            }
                            // text is empty until the first promotion, so at most one study
                            // sharing the hidden pane becomes primary.
                            if (text.Length == 0 && text2 == text)
                            {
                                SetPrimaryStudy(current, true);
                                text = current.Name;
                            }
                        }
                        // Worked example: with panes at orders 1, 2 and 4, hiding the study at 2
                        // with SubplaneSize 1 moves the study at 4 to 3. Order is read, paneOrder
                        // is written.
                        if (current.IsVisible && current.Order > gr.Order)
                        {
                            current.paneOrder = current.Order - gr.SubplaneSize;
                        }
                    }
                }
                gr.paneOrder = 0;
                if (this.anyAreaAdjustment)
                {
                    Change_Y_Axis(this);
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "HideStudy : " + ex.Message + " : " + ex.StackTrace);
            }
            catch (Exception ex2)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "HideStudy : " + ex2.Message + " : " + ex2.StackTrace);
            }
        }

        /// <summary>
        /// Shows a hidden study again and picks its pane. A sub-chart with no submenu joins the
        /// pane of another study in its group, or else goes below all active sub-panes. A study
        /// with a submenu joins that parent when the parent is active. Anything else overlays the
        /// price pane.
        /// </summary>
        public void UnHideStudy(GraphDesigner grMain)
        {
            try
            {
                string text = Convert.ToString(this.RetrieveSubmenu(grMain.StudyGroup));
                int num = 1;
                if (grMain.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                {
                    GraphDesigner graphDesigner = this.graphInstContainer.Values.FirstOrDefault(data => data.GraphType == WinFormChartConstant.GraphType.VWAP);
                    Pelralix.TradeTiger.Indicators.TrendingOI trendingOI = grMain.Param as Pelralix.TradeTiger.Indicators.TrendingOI;
                    if (trendingOI != null && graphDesigner != null)
                    {
                        // TrendingOI brings its VWAP line back only when the study's vWapLine
                        // setting is true.
                        someEventHandler(graphDesigner, Convert.ToBoolean(trendingOI.vWapLine));
                    }
                }
                if (GraphContainer_IsSubChart(grMain) && (text == null || text.Length == 0))
                {
                    int num2 = 0;
                    // An order of 0 from a group member counts as "no group pane", so a new pane
                    // is appended.
                    if (this.graphInstContainer.Values.FirstOrDefault(data => data.StudyGroup == grMain.StudyGroup && data.Name != grMain.Name) != null)
                    {
                        num2 = this.graphInstContainer.Values.FirstOrDefault(data => data.StudyGroup == grMain.StudyGroup && data.Name != grMain.Name).Order;
                    }
                    if (num2 == 0)
                    {
                        foreach (GraphDesigner current in this.graphInstContainer.Values)
                        {
                            if (GraphContainer_IsSubChart(current) && current.Name != grMain.Name)
                            {
                                // The new pane index starts at 1 and adds the SubplaneSize of
                                // every active sub-chart. Example: two active sub-panes of size 1
                                // and 2 give pane 4.
                                num += (current.IsVisible ? current.SubplaneSize : 0);
                                continue;
                            }
                            // Active overlays whose group parent is hidden also take space. This
                            // indexer throws KeyNotFoundException when StudyGroup is not a key,
                            // and the outer catch logs it.
                            if (!GraphContainer_IsSubChart(current) && current.Name != grMain.Name && current.IsVisible && current.StudyGroup.Length > 0 && !this.graphInstContainer[current.StudyGroup].IsVisible)
                            {
                                num += (current.IsVisible ? current.SubplaneSize : 0);
                            }
                        }
                        grMain.paneOrder = num;
                        someEventHandler(grMain, true);
                    }
                    else
                    {
                        grMain.paneOrder = num2;
                    }
                }
                else if (text != null && text.Length > 0)
                {
                    // Throws when the submenu name is not a key in graphInstContainer. The error
                    // is logged and paneOrder stays unchanged.
                    if (this.graphInstContainer[text].IsVisible)
                    {
                        GraphDesigner @value = this.graphInstContainer[text];
                        grMain.paneOrder = @value.Order;
                    }
                    else
                    {
                        foreach (GraphDesigner current2 in this.graphInstContainer.Values)
                        {
                            if (GraphContainer_IsSubChart(current2) && current2.Name != grMain.Name)
                            {
                                num += (current2.IsVisible ? current2.SubplaneSize : 0);
                            }
                        }
                        grMain.paneOrder = num;
                    }
                }
                else
                {
                    GraphDesigner graphDesigner2 = this.graphInstContainer[this.GetGraphDesigner("price").Name];
                    grMain.paneOrder = graphDesigner2.Order;
                }
                if (this.anyAreaAdjustment)
                {
                    Change_Y_Axis(this);
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.WriteErrorLog(this, ex.Message + " : " + ex.StackTrace);
            }
            catch (Exception ex2)
            {
                GeneralEvents.Reference.WriteErrorLog(this, ex2.Message + " : " + ex2.StackTrace);
            }
        }
    }
}
