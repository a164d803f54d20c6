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
    /// The chart menu items that the keyboard shortcuts of PerformAction (GraphContainer.55) click and
    /// that the chart's menus do not hold, and the adding of a copied tool (CloneTrendline).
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
    }
}
