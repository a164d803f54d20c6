using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
	/// <summary>
	/// The handlers GraphContainer's InitializeComponent (GraphContainer_Class) wires: the
	/// chart's own mouse and focus events, the context menu's opening and closing, the cursor menu, the chart styles
	/// Heikin-Ashi and Renko, the volume styles, the study items of the advanced options, the time and trade item,
	/// and the items whose text is a hidden string and whose click is only logged.
	/// </summary>
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Writes the click of a context menu item that does nothing else to the log (GeneralEvents.WriteLog),
		/// with the name of its handler.
		/// </summary>
		private void LogMenuClick(string handlerName)
		{
			GeneralEvents.Reference.WriteLog(this, "GraphContainer." + handlerName);
		}

		/// <summary>
		/// The keys GraphContainer's constructors give the main price graph and the volume graph in graphInstContainer.
		/// </summary>
		private const string cPriceBarGraph = "PRICEBAR_1";
		private const string cVolumeBarGraph = "VOLUME_3";

		/// <summary>
		/// The graph held under the first of the keys that graphInstContainer holds; null when it holds none of them.
		/// </summary>
		private GraphDesigner FindGraphByKeys(params string[] keys)
		{
			foreach (string key in keys)
			{
				if (graphInstContainer.ContainsKey(key))
				{
					return graphInstContainer[key];
				}
			}
			return null;
		}

		/// <summary>
		/// Draws the main price graph (PRICEBAR_1, or the key PerformAction's AddMainPriceGraph gives it) in another chart
		/// style: the graph type is set on it (GraphCommonMethod.SetGraphType), the style items are ticked (SetChartType,
		/// and the Renko item for Renko) and the chart is drawn again; a chart without a main price graph only draws again.
		/// </summary>
		private void SetMainGraphStyle(WinFormChartConstant.GraphType graphType, WinFormChartConstant.ChartType chartType)
		{
			GraphDesigner mainGraph = FindGraphByKeys(cPriceBarGraph, RandomSelectedInstrumentForGraph);
			if (mainGraph != null)
			{
				GraphCommonMethod.SetGraphType(mainGraph, graphType);
				SetChartType(chartType);
				mnuGraph_Renko.Checked = chartType == WinFormChartConstant.ChartType.RenkoChart;
			}
			RefreshGraph(this);
		}

		/// <summary>
		/// Draws the volume graph (VOLUME_3, or Constants.VolumeControl) as plain volume or as volume plus, ticks the item of that
		/// style and unticks the other, and draws the chart again.
		/// </summary>
		private void SetVolumeStyle(WinFormChartConstant.GraphType graphType)
		{
			GraphDesigner volumeGraph = FindGraphByKeys(cVolumeBarGraph, Constants.VolumeControl);
			if (volumeGraph != null)
			{
				GraphCommonMethod.SetGraphType(volumeGraph, graphType);
			}
			mnuVolume.Checked = graphType == WinFormChartConstant.GraphType.Volume;
			mnuVolumePlus.Checked = graphType == WinFormChartConstant.GraphType.VolumePlus;
			RefreshGraph(this);
		}

		/// <summary>
		/// Adds a study through the chart's add-study path: the study window (ofrmStudy) is set on the study
		/// (addStudyBox1, with the study's Constants.StudyType name) and opened by the context menu's Add Study. While
		/// the chart's studies are blocked (IsStudyBlocked: the user's modules hold no chart analysis) no study is added.
		/// </summary>
		private void AddStudyFromMenu(Constants.StudyType studyType)
		{
			if (this.IsStudyBlocked)
			{
				return;
			}
			ofrmStudy.addStudyBox1(studyType.ToString());
			mnuGraph_AddStudy.PerformClick();
		}

		/// <summary>
		/// A click on the chart gives it the keyboard focus, so its keys and shortcuts go to it.
		/// </summary>
		private void GraphContainer_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		/// <summary>
		/// A double click on the chart while a drawing tool is selected asks for that tool's settings
		/// (OnOpenGraphSettings, with the tool's type and name), as a double click on a line does in the WPF chart.
		/// </summary>
		private void GraphContainer_DoubleClick(object sender, EventArgs e)
		{
			if (this.SelectedTool != null && this.onOpenGraphSettings != null)
			{
				this.onOpenGraphSettings(this.SelectedTool.ToolType, this.SelectedTool.Name, this.SelectedTool, this);
			}
		}

		/// <summary>
		/// The chart has got the focus: it is drawn again.
		/// </summary>
		private void GraphContainer_Enter(object sender, EventArgs e)
		{
			this.RedrawChart();
		}

		/// <summary>
		/// The chart has lost the focus: the Control and Shift keys it recorded are let go, since their release no
		/// longer reaches it (GraphContainer_KeyUp).
		/// </summary>
		private void GraphContainer_Leave(object sender, EventArgs e)
		{
			this.iscontrolpressed = false;
			this.isShiftPressed = false;
		}

		/// <summary>
		/// The mouse has come over the chart: the chart takes the focus, so that the mouse wheel (which goes to the
		/// focused control) zooms it; an open note box keeps the focus.
		/// </summary>
		private void GraphContainer_MouseEnter(object sender, EventArgs e)
		{
			if (!this.txtNote.Visible)
			{
				this.Focus();
			}
		}

		/// <summary>
		/// The mouse has left the chart: the point it was over is forgotten and the chart is drawn again, so no cross
		/// hair stays at its border.
		/// </summary>
		private void GraphContainer_MouseLeave(object sender, EventArgs e)
		{
			this.MouseMovePoint = Point.Empty;
			this.RedrawChart();
		}

		/// <summary>
		/// The mouse wheel zooms the chart as its zoom shortcuts do (PerformAction's ZoomIn and ZoomOut, through
		/// GraphManager): turned back (a negative delta) it zooms out, while enough bars remain beyond the offset and the
		/// visible minimum, otherwise it zooms in, one step a notch, as the WPF chart's wheel does.
		/// </summary>
		private void GraphContainer_MouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta < 0)
			{
				if ((GetPriceData(false).Count - 1) -
					(GraphManager.chartOffSet(graphData) + GraphManager.GetMinNoOfTicks(graphData)) < graphData.MinNoofTickWhileZoom)
				{
					return;
				}
				GraphManager.ChartZoomOut(graphData, GraphManager.GetMinNoOfTicks(graphData));
			}
			else
			{
				GraphManager.ChartZoomIn(graphData, GraphManager.GetMinNoOfTicks(graphData));
			}
			WinFormChartHelper.FreeGraph(this);
			GetVolumeBarDisplay(this, true);
			RefreshGraph(this);
		}

		/// <summary>
		/// The context menu opens: the point its items act at (mouseclick, where the note item opens) is the point the
		/// mouse is over, also when the menu is opened from the keyboard.
		/// </summary>
		private void mnuPopUp_Opening(object sender, CancelEventArgs e)
		{
			this.mouseclick = this.PointToClient(Control.MousePosition);
		}

		/// <summary>
		/// The context menu has closed: the chart is drawn again.
		/// </summary>
		private void mnuPopUp_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			this.RedrawChart();
		}

		/// <summary>
		/// The cursor menu opens: the cross hair item is ticked while the chart shows the cross hair (isCrossHair),
		/// the tracker ball item otherwise.
		/// </summary>
		private void toolStripLineChart_DropDownOpening(object sender, EventArgs e)
		{
			crossHairToolStripMenuItem.Checked = isCrossHair;
			trackerBallToolStripMenuItem.Checked = !isCrossHair;
		}

		/// <summary>
		/// The chart style item Heikin-Ashi: the main price graph is drawn as Heikin-Ashi candles.
		/// </summary>
		private void mnuGraph_HeikinAshi_Click(object sender, EventArgs e)
		{
			SetMainGraphStyle(WinFormChartConstant.GraphType.HeikinAshi, WinFormChartConstant.ChartType.HeikinAshi);
		}

		/// <summary>
		/// The chart style item Renko: the main price graph is drawn as a Renko chart.
		/// </summary>
		private void mnuGraph_Renko_Click(object sender, EventArgs e)
		{
			SetMainGraphStyle(WinFormChartConstant.GraphType.RenkoChart, WinFormChartConstant.ChartType.RenkoChart);
		}

		/// <summary>
		/// The volume item: the volume graph is drawn as plain volume (the volume shortcut's lower style).
		/// </summary>
		private void mnuVolume_Click(object sender, EventArgs e)
		{
			SetVolumeStyle(WinFormChartConstant.GraphType.Volume);
		}

		/// <summary>
		/// The volume plus item: the volume graph is drawn as volume plus (the volume shortcut's higher style).
		/// </summary>
		private void mnuVolumePlus_Click(object sender, EventArgs e)
		{
			SetVolumeStyle(WinFormChartConstant.GraphType.VolumePlus);
		}

		/// <summary>
		/// The advanced option open interest: the OI study is added through the add-study path.
		/// </summary>
		private void mnuGraph_OI_Click(object sender, EventArgs e)
		{
			AddStudyFromMenu(Constants.StudyType.OI);
		}

		/// <summary>
		/// The advanced option volatility: the Volatility study is added through the add-study path.
		/// </summary>
		private void mnuGraph_Volatility_Click(object sender, EventArgs e)
		{
			AddStudyFromMenu(Constants.StudyType.Volatility);
		}

		/// <summary>
		/// The advanced option put/call ratio: the PutCallRatio study is added through the add-study path.
		/// </summary>
		private void mnuGraph_PutCallRatio_Click(object sender, EventArgs e)
		{
			AddStudyFromMenu(Constants.StudyType.PutCallRatio);
		}

		/// <summary>
		/// The advanced option delivery percentage: the DeliveryPercentage study is added through the add-study path.
		/// </summary>
		private void mnuGraph_DeliveryPercentage_Click(object sender, EventArgs e)
		{
			AddStudyFromMenu(Constants.StudyType.DeliveryPercentage);
		}

		/// <summary>
		/// The advanced option delivery quantity: the DeliveryQuantity study is added through the add-study path.
		/// </summary>
		private void mnuGraph_DeliveryQuantity_Click(object sender, EventArgs e)
		{
			AddStudyFromMenu(Constants.StudyType.DeliveryQuantity);
		}

		/// <summary>
		/// The advanced option weighted average: the Weighted study is added through the add-study path.
		/// </summary>
		private void mnuGraph_WeightedAverage_Click(object sender, EventArgs e)
		{
			AddStudyFromMenu(Constants.StudyType.Weighted);
		}

		/// <summary>
		/// The information item time and trade, which has the text and image of the tick listing item: it opens the
		/// tick listing (mnuGraph_TickListing).
		/// </summary>
		private void mnuGraph_TimeTrade_Click(object sender, EventArgs e)
		{
			mnuGraph_TickListing.PerformClick();
		}

		/// <summary>
		/// The tools item; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Tools_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Tools_Click");
		}

		/// <summary>
		/// The replay item record history; the chart holds no replay recorder: the click
		/// is logged only.
		/// </summary>
		private void toolStripRecordHistory_Click(object sender, EventArgs e)
		{
			LogMenuClick("toolStripRecordHistory_Click");
		}

		/// <summary>
		/// The replay item playback; the chart holds no replay player: the click is logged
		/// only.
		/// </summary>
		private void toolStripPlayback_Click(object sender, EventArgs e)
		{
			LogMenuClick("toolStripPlayback_Click");
		}

		/// <summary>
		/// The replay item stop playback; the chart holds no replay player: the click is
		/// logged only.
		/// </summary>
		private void toolStripStopPlayback_Click(object sender, EventArgs e)
		{
			LogMenuClick("toolStripStopPlayback_Click");
		}

		/// <summary>
		/// The replay item replay template; the chart holds no replay player: the click
		/// is logged only.
		/// </summary>
		private void toolStripReplayTemplate_Click(object sender, EventArgs e)
		{
			LogMenuClick("toolStripReplayTemplate_Click");
		}

		/// <summary>
		/// Context menu item 1; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item1_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item1_Click");
		}

		/// <summary>
		/// Context menu item 2; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item2_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item2_Click");
		}

		/// <summary>
		/// Context menu item 4; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item4_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item4_Click");
		}

		/// <summary>
		/// Context menu item 5; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item5_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item5_Click");
		}

		/// <summary>
		/// Context menu item 6; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item6_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item6_Click");
		}

		/// <summary>
		/// Context menu item 7; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item7_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item7_Click");
		}

		/// <summary>
		/// Context menu item 8; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuGraph_Item8_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuGraph_Item8_Click");
		}

		/// <summary>
		/// The daily chart menu's item 7 (after the periods); its text is a hidden string and
		/// the click is logged only.
		/// </summary>
		private void mnuDaily_Item7_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuDaily_Item7_Click");
		}

		/// <summary>
		/// Analytics item 1; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuAnalytics_Item1_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuAnalytics_Item1_Click");
		}

		/// <summary>
		/// Analytics item 2; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuAnalytics_Item2_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuAnalytics_Item2_Click");
		}

		/// <summary>
		/// Analytics item 3; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuAnalytics_Item3_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuAnalytics_Item3_Click");
		}

		/// <summary>
		/// Analytics options item 1; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptions_Item1_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptions_Item1_Click");
		}

		/// <summary>
		/// Analytics options item 2; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptions_Item2_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptions_Item2_Click");
		}
	

		/// <summary>
		/// Option strategy item 1; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item1_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item1_Click");
		}

		/// <summary>
		/// Option strategy item 2; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item2_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item2_Click");
		}

		/// <summary>
		/// Option strategy item 3; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item3_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item3_Click");
		}

		/// <summary>
		/// Option strategy item 4; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item4_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item4_Click");
		}

		/// <summary>
		/// Option strategy item 5; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item5_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item5_Click");
		}

		/// <summary>
		/// Option strategy item 6; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item6_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item6_Click");
		}

		/// <summary>
		/// Option strategy item 7; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item7_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item7_Click");
		}

		/// <summary>
		/// Option strategy item 8; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item8_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item8_Click");
		}

		/// <summary>
		/// Option strategy item 9; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item9_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item9_Click");
		}

		/// <summary>
		/// Option strategy item 10; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item10_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item10_Click");
		}

		/// <summary>
		/// Option strategy item 11; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item11_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item11_Click");
		}

		/// <summary>
		/// Option strategy item 12; its text is a hidden string and the click is only logged.
		/// </summary>
		private void mnuOptionStrategy_Item12_Click(object sender, EventArgs e)
		{
			LogMenuClick("mnuOptionStrategy_Item12_Click");
		}
	}
}
