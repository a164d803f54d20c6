using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
	/// <summary>
	/// The members that GraphContainer's constructors set up: the chart's interval type, its
	/// current mouse tool, its tab tip, the chart book flag, the chart buffer handlers and buffer maps, the study
	/// block, the handlers of unhandled exceptions and the drawing that OnPaint calls.
	/// </summary>
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		private WinFormChartConstant.GraphIntervalType azr; // GraphIntervalType
		public WinFormChartConstant.GraphIntervalType GraphIntervalType
		{
			get { return azr; }
			set { azr = value; }
		}

		/// <summary>
		/// The chart's current mouse tool (Select when a chart is built).
		/// </summary>
		public IndicatorType IndicatorType { get; set; }

		/// <summary>
		/// The text of the chart's tab tip: the scrip name the chart was opened with.
		/// </summary>
		public string TabToolTip { get; set; }

		/// <summary>
		/// True when the chart is a page of a chart book; such a chart shows its volume pane only when the book asks.
		/// </summary>
		public bool IsChartBook { get; set; }

		/// <summary>
		/// True when the user's modules hold no chart analysis: BlockStudy sets it, and the chart adds no study then.
		/// </summary>
		public bool IsStudyBlocked { get; private set; }

		/// <summary>
		/// The chart buffer handlers the constructors point at this chart's fill, add, update and progress methods.
		/// </summary>
		private ChartBuffer.OnDataFillHandler ChartBufferOnFill;
		private ChartBuffer.OnDataAddHandler ChartBufferOnAdd;
		private ChartBuffer.OnDataUpdateHandler ChartBufferOnUpdate;
		private ChartBuffer.OnDataProgressHandler ChartBufferOnProgress;

		/// <summary>
		/// The chart buffers of the chart's scrips and of its ratio (RATR) scrips, by key.
		/// </summary>
		public Dictionary<string, ChartBuffer> mapListChartBufferContainer;
		public Dictionary<string, ChartBuffer> mapListRatrChartBufferContainer;

		/// <summary>
		/// Sets the chart's interval type from its key: a daily interval name (Constants.DailyIntervals D, W, M, Q,
		/// H, Y) gives DAILY to YEARLY in that order; any other interval leaves the type as it is (INTRADAY).
		/// </summary>
		public void SetGraphInterval()
		{
			Constants.DailyIntervals daily;
			string interval = this.GraphKey.Interval;
			if (!string.IsNullOrEmpty(interval) && Enum.IsDefined(typeof(Constants.DailyIntervals), interval) && Enum.TryParse(interval, out daily))
			{
				this.GraphIntervalType = (WinFormChartConstant.GraphIntervalType)(int)daily;
			}
		}

		/// <summary>
		/// Blocks the chart's studies when the user's modules hold no chart analysis (UserInfo.HasModuleAccess); it
		/// never lifts a block.
		/// </summary>
		private void BlockStudy()
		{
			if (!UserInfo.HasModuleAccess(Constants.eAccessModule.CHART_ANALYSIS))
			{
				this.IsStudyBlocked = true;
			}
		}

		/// <summary>
		/// One of the chart's buffers has filled its bars: they become the chart's data and the chart is drawn again.
		/// Other charts' buffers are not this chart's concern.
		/// </summary>
		private void ChartBuffer_OnFill(ChartBuffer sender, bool ismissingTick)
		{
			this.TakeBufferData(sender);
		}

		/// <summary>
		/// One of the chart's buffers has added a bar: the chart's data is the buffer's, drawn again.
		/// </summary>
		private void NewData(ChartBuffer sender)
		{
			this.TakeBufferData(sender);
		}

		/// <summary>
		/// One of the chart's buffers has updated its last bar: the chart's data is the buffer's, drawn again.
		/// </summary>
		private void UpdateData(ChartBuffer sender)
		{
			this.TakeBufferData(sender);
		}

		/// <summary>
		/// The bars of one of the chart's buffers become the chart's data (ChartBaseData) and the chart is drawn again.
		/// </summary>
		private void TakeBufferData(ChartBuffer sender)
		{
			if (this.IsChartBuffer(sender))
			{
				this.ChartBaseData = sender.GraphData.Data;
				this.RedrawChart();
			}
		}

		/// <summary>
		/// One of the chart's buffers reports its progress: the status goes to the status bar.
		/// </summary>
		private void ChartBuffer_OnProgress(ChartBuffer sender, string status)
		{
			if (this.IsChartBuffer(sender))
			{
				GeneralEvents.Reference.InvokeStatusMessage(status);
			}
		}

		/// <summary>
		/// Repaints the chart on its own thread.
		/// </summary>
		private void RedrawChart()
		{
			if (this.IsDisposed)
			{
				return;
			}
			if (this.InvokeRequired)
			{
				base.BeginInvoke(new MethodInvoker(this.RedrawChart));
				return;
			}
			this.Invalidate();
		}

		/// <summary>
		/// An unhandled exception of a WinForms thread is reported with code "C14.1".
		/// </summary>
		private void ThrowUnhandledExceptionThread(object sender, ThreadExceptionEventArgs e)
		{
			GeneralEvents.Reference.SendEventIntimationMsg(this, "C14.1: " + e.Exception.ToString());
		}

		/// <summary>
		/// An unhandled exception of the WPF dispatcher is reported with code "C14.2".
		/// </summary>
		private void ThrowUnhandledExceptionApp(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			GeneralEvents.Reference.SendEventIntimationMsg(this, "C14.2: " + e.Exception.ToString());
		}

		/// <summary>
		/// Draws the chart over the painted background: its visible panes laid out (UpdateLayout), each painting itself
		/// (GraphDesigner.PlotGraph), a pane drawn on a host after the panes of their own, whose scale it takes; then the
		/// scrip of the chart (its tab tip) at the top left in the range font.
		/// </summary>
		private void DrawGraph(PaintEventArgs e)
		{
			if (this.ChartBaseData != null && this.ChartBaseData.Count > 0)
			{
				this.UpdateLayout();
				foreach (GraphDesigner pane in this.graphInstContainer.Values.Where(p => p.IsVisible).OrderBy(p => this.Host(p) != null).ToList())
				{
					pane.PlotGraph(e.Graphics);
				}
			}
			if (!string.IsNullOrEmpty(this.TabToolTip))
			{
				using (SolidBrush brush = new SolidBrush(Color.White))
				{
					e.Graphics.DrawString(this.TabToolTip, this.RangeFont, brush, 2f, 2f);
				}
			}
		}

		/// <summary>
		/// True while the chart takes its keys; the modify-study form turns it back on when a key is pressed there.
		/// </summary>
		private static bool keyEnabled = true;

		/// <summary>
		/// Turns the charts' key handling on or off.
		/// </summary>
		public static void setKeyEnabled(bool enabled)
		{
			keyEnabled = enabled;
		}

		/// <summary>
		/// True when the chart's studies may be changed (BlockStudy has not blocked them): the modify-study form then
		/// opens the picked study; otherwise it removes the ticked studies.
		/// </summary>
		public bool isStudyape_allowed()
		{
			return !this.IsStudyBlocked;
		}

		/// <summary>
		/// Removes the panes of a study from the chart: every designer whose key starts with the study's name (the
		/// keys are the name and the pane number, as "VOLUME_3"), never the price pane; the chart is drawn again.
		/// </summary>
		public void removeStudy(string studyName)
		{
			if (string.IsNullOrEmpty(studyName))
			{
				return;
			}
			List<string> keys = new List<string>();
			foreach (string key in this.graphInstContainer.Keys)
			{
				if (key != "PRICEBAR_1" && key.StartsWith(studyName + "_"))
				{
					keys.Add(key);
				}
			}
			foreach (string key in keys)
			{
				this.graphInstContainer.Remove(key);
			}
			this.RedrawChart();
		}

		/// <summary>
		/// Drops from the loaded studies those whose pane the chart no longer holds.
		/// </summary>
		public void removeStudyFromList()
		{
			loadedStudies.RemoveAll(study => !this.graphInstContainer.ContainsKey(study));
		}

		/// <summary>
		/// Makes a drawing tool the chart's mouse tool and draws the chart again.
		/// </summary>
		private void UseDrawingTool(IndicatorType tool)
		{
			this.IndicatorType = tool;
			this.Refresh();
		}

		/// <summary>
		/// Ticks or unticks a context menu item and draws the chart again.
		/// </summary>
		private void ToggleMenuItem(object sender)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				item.Checked = !item.Checked;
			}
			this.RedrawChart();
		}

		/// <summary>
		/// Hands the chart's interval change on (OnIntervalChange), with the period item, or the chart whose period was set,
		/// as sender.
		/// </summary>
		private void RaiseIntervalChange(object sender, EventArgs e)
		{
			if (this.onIntervalChange != null)
			{
				this.onIntervalChange(sender, e);
			}
		}

		/// <summary>
		/// The context menu's demand zone tool: the chart's mouse tool becomes DemandZone.
		/// </summary>
		private void mnuGraph_DemandZone_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.DemandZone);
		}

		/// <summary>
		/// The context menu's supply zone tool: the chart's mouse tool becomes SupplyZone.
		/// </summary>
		private void mnuGraph_SupplyZone_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.SupplyZone);
		}

		/// <summary>
		/// The context menu's entry line tool: the chart's mouse tool becomes Entry.
		/// </summary>
		private void mnuGraph_EntryLine_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Entry);
		}

		/// <summary>
		/// The context menu's stop loss line tool: the chart's mouse tool becomes Stoploss.
		/// </summary>
		private void mnuGraph_StopLoss_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Stoploss);
		}

		/// <summary>
		/// The context menu's target line tool: the chart's mouse tool becomes Target1.
		/// </summary>
		private void mnuGraph_TargetLine_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Target1);
		}

		/// <summary>
		/// The context menu's text tool: the chart's mouse tool becomes Letter.
		/// </summary>
		private void mnuGraph_Text_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Letter);
		}

		/// <summary>
		/// The context menu's symbol tool: the chart's mouse tool becomes Symbol.
		/// </summary>
		private void mnuGraph_Symbol_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Symbol);
		}

		/// <summary>
		/// The context menu's zoom box tool: the chart's mouse tool becomes Zoom.
		/// </summary>
		private void mnuGraph_ZoomBox_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Zoom);
		}

		/// <summary>
		/// The context menu's Fibonacci extension tool: the chart's mouse tool becomes FiboExtensionLine.
		/// </summary>
		private void fibonacciExtensionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.FiboExtensionLine);
		}

		/// <summary>
		/// The context menu's selection (no drawing tool) tool: the chart's mouse tool becomes Select.
		/// </summary>
		private void mnuGraph_ClearSelection_Click(object sender, EventArgs e)
		{
			this.UseDrawingTool(IndicatorType.Select);
		}

		/// <summary>
		/// The chart is drawn again at its new size.
		/// </summary>
		private void GraphContainer_Resize(object sender, EventArgs e)
		{
			this.RedrawChart();
		}

		/// <summary>
		/// The chart is drawn again at its new client size.
		/// </summary>
		private void GraphContainer_ClientSizeChanged(object sender, EventArgs e)
		{
			this.RedrawChart();
		}

		/// <summary>
		/// Records the Control and Shift keys held while the chart takes its keys (setKeyEnabled).
		/// </summary>
		private void GraphContainer_KeyDown(object sender, KeyEventArgs e)
		{
			if (!keyEnabled)
			{
				return;
			}
			this.iscontrolpressed = e.Control;
			this.isShiftPressed = e.Shift;
		}

		/// <summary>
		/// Records the Control and Shift keys still held when a key is released.
		/// </summary>
		private void GraphContainer_KeyUp(object sender, KeyEventArgs e)
		{
			this.iscontrolpressed = e.Control;
			this.isShiftPressed = e.Shift;
		}

		/// <summary>
		/// Keeps the point the mouse was pressed at (mouseclick); the button is down until MouseUp.
		/// </summary>
		private void GraphContainer_MouseDown(object sender, MouseEventArgs e)
		{
			this.mouseclick = e.Location;
			this.isMouseUp = false;
		}

		/// <summary>
		/// The mouse button is up again at MouseUpPoint: for the left button the chart's drawing tool draws from where the
		/// button was pressed to here (DrawTool); the chart is drawn again.
		/// </summary>
		private void GraphContainer_MouseUp(object sender, MouseEventArgs e)
		{
			this.MouseUpPoint = e.Location;
			this.isMouseUp = true;
			if (e.Button == MouseButtons.Left)
			{
				this.DrawTool(this.mouseclick, this.MouseUpPoint);
			}
			this.RedrawChart();
		}

		/// <summary>
		/// The chart's line tools drawn with the mouse on its price pane (PRICEBAR_1), laid over the chart with the bars
		/// it shows (graphData's StartRecord to EndRecord, else all of them): a trend line from the point pressed to the
		/// point released (TrendLineTool; a click that does not move draws none), a horizontal or a vertical line at the
		/// point released (HorizontalLineTool, VerticalLineTool). The tool is added to the chart (AddTool) and to its
		/// tools (lstTools), as the chart adds a copied trend line (PerformAction's CloneTrendline). Other mouse tools
		/// draw nothing here.
		/// </summary>
		private void DrawTool(Point first, Point second)
		{
			GraphDesigner pane;
			if (this.ChartBaseData.Count == 0 || !this.graphInstContainer.TryGetValue("PRICEBAR_1", out pane))
			{
				return;
			}
			int firstBar = 0;
			int barCount = this.ChartBaseData.Count;
			if (this.graphData != null && this.graphData.EndRecord > this.graphData.StartRecord && this.graphData.EndRecord < barCount)
			{
				firstBar = this.graphData.StartRecord;
				barCount = this.graphData.EndRecord - this.graphData.StartRecord + 1;
			}
			pane.SetClientArea(this.ClientRectangle, this.ChartBaseData, firstBar, barCount);
			ITool tool;
			switch (this.IndicatorType)
			{
				case IndicatorType.TrendLine:
					tool = TrendLineTool.Draw(pane, this.ChartBaseData, first, second);
					break;
				case IndicatorType.HorizontalLine:
					tool = HorizontalLineTool.Draw(pane, second);
					break;
				case IndicatorType.VerticalLine:
					tool = VerticalLineTool.Draw(pane, this.ChartBaseData, second);
					break;
				default:
					return;
			}
			if (tool == null)
			{
				return;
			}
			tool.Exchange = this.GraphKey.Exchange;
			tool.ScripCode = this.GraphKey.ScripCode;
			this.AddTool(tool, false);
			this.lstTools.Add(tool);
		}

		/// <summary>
		/// Keeps the point the mouse is over (MouseMovePoint).
		/// </summary>
		private void GraphContainer_MouseMove(object sender, MouseEventArgs e)
		{
			this.MouseMovePoint = e.Location;
		}

		/// <summary>
		/// The context menu's settings item: the chart's settings are asked for (OnGraphSettingsClick).
		/// </summary>
		private void mnuSettings_Click(object sender, EventArgs e)
		{
			if (this.onGraphSettingsClick != null)
			{
				this.onGraphSettingsClick(this, e);
			}
		}

		/// <summary>
		/// The context menu's depth item: the market depth of the chart's scrip is asked for (OnMarketDepth).
		/// </summary>
		private void mnuGraph_ShowDepthWindow_Click(object sender, EventArgs e)
		{
			if (this.onInvokeMarketDepth != null)
			{
				this.onInvokeMarketDepth(this.GraphKey.Exchange, this.GraphKey.ScripName, false);
			}
		}

		/// <summary>
		/// The period menu's item 1: the chart's interval change is asked for with the item as sender (OnIntervalChange).
		/// </summary>
		private void mnuGraph_Period1_Click(object sender, EventArgs e)
		{
			this.RaiseIntervalChange(sender, e);
		}

		/// <summary>
		/// The period menu's item 2: the chart's interval change is asked for with the item as sender (OnIntervalChange).
		/// </summary>
		private void mnuGraph_Period2_Click(object sender, EventArgs e)
		{
			this.RaiseIntervalChange(sender, e);
		}

		/// <summary>
		/// The period menu's item 3: the chart's interval change is asked for with the item as sender (OnIntervalChange).
		/// </summary>
		private void mnuGraph_Period3_Click(object sender, EventArgs e)
		{
			this.RaiseIntervalChange(sender, e);
		}

		/// <summary>
		/// The period menu's item 4: the chart's interval change is asked for with the item as sender (OnIntervalChange).
		/// </summary>
		private void mnuGraph_Period4_Click(object sender, EventArgs e)
		{
			this.RaiseIntervalChange(sender, e);
		}

		/// <summary>
		/// The period menu's item 5: the chart's interval change is asked for with the item as sender (OnIntervalChange).
		/// </summary>
		private void mnuGraph_Period5_Click(object sender, EventArgs e)
		{
			this.RaiseIntervalChange(sender, e);
		}

		/// <summary>
		/// The period menu's item 6: the chart's interval change is asked for with the item as sender (OnIntervalChange).
		/// </summary>
		private void mnuGraph_Period6_Click(object sender, EventArgs e)
		{
			this.RaiseIntervalChange(sender, e);
		}

		/// <summary>
		/// A scrip dragged over the chart as text may be dropped (copied).
		/// </summary>
		private void GraphContainer_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// A scrip dropped on the chart: its text and the dropped data go to OnSingleScripDragged.
		/// </summary>
		private void GraphContainer_DragDrop(object sender, DragEventArgs e)
		{
			string symbolName = e.Data.GetData(DataFormats.Text) as string;
			if (!string.IsNullOrEmpty(symbolName) && this.onSingleScripDraged != null)
			{
				this.onSingleScripDraged(symbolName, e.Data);
			}
		}

		/// <summary>
		/// The context menu's note item: the note box opens, empty, at the point last pressed on the chart.
		/// </summary>
		private void noteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.txtNote.Location = this.mouseclick;
			this.txtNote.Text = string.Empty;
			this.txtNote.Visible = true;
			this.txtNote.Focus();
		}

		/// <summary>
		/// The note box is left: its text is kept (_text), the box closes and the chart is drawn again.
		/// </summary>
		private void txtNote_Leave(object sender, EventArgs e)
		{
			this._text = this.txtNote.Text;
			this.txtNote.Visible = false;
			this.RedrawChart();
		}

		/// <summary>
		/// Escape in the note box gives the focus back to the chart, which closes the box (txtNote_Leave).
		/// </summary>
		private void txtNote_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				this.Focus();
			}
		}

		/// <summary>
		/// The context menu's zoom reset: the chart leaves any zoom (cZoomType 'N') and is drawn again.
		/// </summary>
		private void mnuGraph_ZoomReset_Click(object sender, EventArgs e)
		{
			this.cZoomType = 'N';
			this.RedrawChart();
		}

		/// <summary>
		/// The context menu's show tool menu item is ticked or unticked and the chart is drawn again.
		/// </summary>
		private void toolStripShowToolMenu_Click(object sender, EventArgs e)
		{
			this.ToggleMenuItem(sender);
		}

		/// <summary>
		/// The context menu's hide/unhide tools item is ticked or unticked and the chart is drawn again.
		/// </summary>
		private void hideUnhideToolsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ToggleMenuItem(sender);
		}

		/// <summary>
		/// The context menu's show purchase time item is ticked or unticked and the chart is drawn again.
		/// </summary>
		private void toolStripShowPurchaseTime_Click(object sender, EventArgs e)
		{
			this.ToggleMenuItem(sender);
		}

		/// <summary>
		/// The context menu's data window item is ticked or unticked and the chart is drawn again.
		/// </summary>
		private void ToggleDataWindow(object sender, EventArgs e)
		{
			this.ToggleMenuItem(sender);
		}

		/// <summary>
		/// The context menu's corporate action item is ticked or unticked; the chart's key records whether its data
		/// are adjusted for corporate actions (GraphKey.CorpActionAdjusted 1 or 0) and the chart is drawn again.
		/// </summary>
		private void mnuGraph_AdjustCorpAction_Click(object sender, EventArgs e)
		{
			this.mnuGraph_AdjustCorpAction.Checked = !this.mnuGraph_AdjustCorpAction.Checked;
			this.GraphKey.CorpActionAdjusted = this.mnuGraph_AdjustCorpAction.Checked ? 1 : 0;
			this.RedrawChart();
		}

		/// <summary>
		/// The point of the note box where the left button was pressed, while the box is dragged.
		/// </summary>
		private Point noteDragPoint = Point.Empty;

		/// <summary>
		/// The left button pressed on the note box starts dragging it.
		/// </summary>
		private void txtNote_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.noteDragPoint = e.Location;
			}
		}

		/// <summary>
		/// While the left button is held, the note box follows the mouse over the chart.
		/// </summary>
		private void txtNote_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && this.noteDragPoint != Point.Empty)
			{
				this.txtNote.Left += e.X - this.noteDragPoint.X;
				this.txtNote.Top += e.Y - this.noteDragPoint.Y;
			}
		}

		/// <summary>
		/// The button released ends dragging the note box.
		/// </summary>
		private void txtNote_MouseUp(object sender, MouseEventArgs e)
		{
			this.noteDragPoint = Point.Empty;
		}

		/// <summary>
		/// The open interest timer (OIDataTimer, once after three minutes) has elapsed: the chart's current open interest
		/// tick is asked for (OnOICurrentTick).
		/// </summary>
		private void OIDataTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (this.axq != null)
			{
				this.axq(this, e);
			}
		}

        public void mnuGraph_ScripSummary_Click(object sender, EventArgs e)
        {
            // The scrip summary request is raised only when a handler is attached.
            if (onInvokeMarketDepth != null)
            {
                onInvokeMarketDepth(GraphKey.Exchange, GraphKey.ScripName, false);
            }
        }
	}
}
