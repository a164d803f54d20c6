/*
 * Keyboard command handling for the chart control, centred on ProcessCmdKey. Key-down messages are
 * matched against a switch. Escape unwinds the active drawing tool. Left and Right pan the plotted
 * range and redraw. Certain composite key values go to the right-button handlers or ask the data
 * collector to load an analysis string. F1 and F2 variants go straight to the base handler. When a
 * pan reports that a zoom follow-up is needed, the calendar is refreshed and the graph redrawn
 * again. Any exception is published through GeneralEvents instead of propagating.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Tools;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// GraphContainer Class holds all the properties , variables and methods for creating graphs and indicators in the chart window
    /// </summary>
    /// 
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Event Delegates & Handlers


        public event Action<string> OnOHLCRequest;
        public event Action<string> OnOISRRequest;
        public event Action<string> OnTrendingOIRequest;
        #endregion

        RichTextBox labelReminder;

        /// <summary>
        /// Plain wrapper over the downLoadPercentage field with no validation or change
        /// notification.
        /// </summary>
        public string DownLoadPercentage
        {
            get { return downLoadPercentage; }
            set { downLoadPercentage = value; }
        }

        /// <summary>
        /// Forwards the dispatcher exception arguments to GeneralEvents with a false flag.
        /// e.Handled is not set here.
        /// </summary>
        private void GraphContainer_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            GeneralEvents.Reference.Publish(e, false);
        }

        void GraphContainer_ThreadException(object sender, ThreadExceptionEventArgs e)
        {

        }

        /// <summary>
        /// Apart from the F1/F2 cases, every path that does not throw ends at base.ProcessCmdKey.
        /// Keys acted on here are therefore still passed to the base implementation, and its result
        /// is returned.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                bool callZoom = false;
                // Only key-down messages for NativeWin32.WM_KEYDOWN or message 260 enter the
                // switch. Other messages skip it, leave callZoom false and go directly to the base
                // call.
                if (msg.Msg == NativeWin32.WM_KEYDOWN || msg.Msg == 260)
                {
                    switch (keyData)
                    {
                        // Modifier keys on their own and Delete do nothing here, so holding Ctrl
                        // or Alt while building a combination has no side effect.
                        case Keys.Control:
                        case Keys.Menu:
                        case Keys.Delete:
                        case Keys.ControlKey:
                        case Keys.LControlKey:
                        case Keys.RControlKey:
                            break;
                        // Each Escape step is guarded by the current tool, so several of them can
                        // run for one keypress. The final ShowOorNot call runs on every Escape.
                        case Keys.Escape:
                            //Set the Bar size to 0 With proper Condition
                            if (graphData.oTooLatestTool.toolName == IndicatorType.DemandZone || graphData.oTooLatestTool.toolName == IndicatorType.SupplyZone)
                            {
                                if (graphData.oFreeHand.AddOnType == eSelectToolSelection.SelectedNotReleased)
                                {
                                    Graph_Pointer.SelectedBarHeigth(0);
                                }
                            }
                            toolA.SetToolTip(this, string.Empty);
                            // The tool window is hidden only when the Select tool has nothing
                            // selected and the chart's selected scrip differs from the row's
                            // Intscripcode. That value is unboxed as int, and a null or non-int
                            // value would throw into the catch below.
                            if (graphData.oTooLatestTool.toolName == IndicatorType.Select && graphData.oFreeHand.AddOnType == eSelectToolSelection.NotSelected)
                            {
                                if (graphData.intSelectedScrip != (int)graphData.selectedDataRow["Intscripcode"])
                                {
                                    ToolWindow toolWindow = (object)this.FindForm() as ToolWindow;
                                    if (toolWindow != null) ToolWindowManager.Hide(toolWindow);
                                }
                            }

                            // Leaving the Letter tool switches back to Zoom, clears the selection
                            // state, hides the reminder label, resets the cursor panel and then
                            // redraws.
                            if (graphData.oTooLatestTool.toolName == IndicatorType.Letter)
                            {
                                graphData.Set_IndType_Only(IndicatorType.Zoom);
                                graphData.oFreeHand.AddOnType = eSelectToolSelection.NotSelected;

                                HideAndShowControlFromGraph.HideSetLabelReminderFromGraph(labelReminder, false);
                                graphData.SetUpCourserPanel();

                                ZFunctions.oGraph.RefreshGraph_Simple(this);

                            }

                            // ZoneResize resets the cursor panel and recomputes the zone rectangle
                            // from oToolHolder without an explicit redraw here.
                            if (graphData.oTooLatestTool.toolName == IndicatorType.ZoneResize)
                            {
                                graphData.SetUpCourserPanel();


                                Misc_C22.ReCalculate_ZoneRectangel(oToolHolder, this);
                            }
                            LoadSymData.ShowOorNot(0, null);
                            break;
                        case Keys.Left:


                            // The graph is redrawn whether or not MoveBackward moved. Its return
                            // value only decides the extra calendar refresh after the switch.
                            callZoom = ZFunctions.oGraph.MoveBackward(graphData, ZFunctions.oGraph.GetStart_Index(graphData));
                            ZFunctions.oGraph.RefreshGraph_Simple(this);
                            break;
                        //Forward
                        case Keys.Right:
                            // Forward movement is allowed only while enough ticks remain past the
                            // current view. With 500 dates, PlotStartIndex 400 and a start index
                            // of 50, 499 - 450 = 49 ticks remain. If MinNoofTickWhileZoom is 50,
                            // nothing happens.
                            if (GetAllDatesFromGraph(false).Length - 1 - (graphData.PlotStartIndex + ZFunctions.oGraph.GetStart_Index(graphData)) >= graphData.MinNoofTickWhileZoom)
                            {
                                callZoom = ZFunctions.oGraph.MoveForward(graphData, ZFunctions.oGraph.GetStart_Index(graphData));
                                ZFunctions.oGraph.RefreshGraph_Simple(this);
                            }
                            break;
                        // keyData carries modifier bits, so these composite values must match
                        // exactly. A keypress with any extra or missing bit falls through to the
                        // base call.
                        case Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.Control | Keys.Alt:
                            OnRButtonDown();
                            break;
                        case Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control | Keys.Alt:
                            OnRButtonUp();
                            break;
                        case Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control | Keys.Alt:
                            OnRButtonDoublClick();
                            break;
                        case Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                            Raiser.oDataCollector.loadData(this, oStrings.ANALYSÉ_ARROW_UP);
                            break;
                        case Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                            Raiser.oDataCollector.loadData(this, oStrings.ANALYSÉ_ARROW_DOWN);
                            break;
                        case Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                            Raiser.oDataCollector.loadData(this, oStrings.ANALYSÉ_NUETRAL);
                            break;
                        case Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                            Raiser.oDataCollector.loadData(this, oStrings.ANALYSÉ_ALL);
                            break;
                        // These return immediately and skip the callZoom block. callZoom is still
                        // false at this point, so the outcome is the same base call.
                        case (Keys.F1): return base.ProcessCmdKey(ref msg, keyData);
                        case (Keys.F2): return base.ProcessCmdKey(ref msg, keyData);
                        case (Keys.F1 | Keys.Shift): return base.ProcessCmdKey(ref msg, keyData);
                        case (Keys.F2 | Keys.Shift): return base.ProcessCmdKey(ref msg, keyData);
                        case (Keys.F1 | Keys.Alt): return base.ProcessCmdKey(ref msg, keyData);
                        case (Keys.F2 | Keys.Alt): return base.ProcessCmdKey(ref msg, keyData);
                    }
                }
                if (callZoom)
                {
                    // The second refresh follows the calendar update, so the graph is drawn
                    // against the recalculated calendar. The earlier redraw inside the switch came
                    // before it.
                    if (keyData == Keys.Left || keyData == Keys.Right)
                    {
                        Graph_Pointer.CalendaRefresh(this, true);
                        ZFunctions.oGraph.RefreshGraph_Simple(this);
                    }
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception ex)
            {
                // The method name and the exception message are joined without a separator.
                GeneralEvents.Reference.Publish(this, "ProcessCmdKey" + ex.Message + " " + ex.StackTrace);
            }
            // Reached only after an exception, reporting the key as not handled.
            return false;

        }
    }
}
