/*
 * Builds the chart control's popup menus, hidden note box and event handlers, then starts a
 * 180-second timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{

    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Layout stays suspended until every menu item is configured, so the menus are laid out
		/// only once.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			txtNote = new RichTextBox();
			toolTip = new ToolTip(components);
			mnuPopUp = new ContextMenuStrip(components);
			mnuGraph_Item1 = new ToolStripMenuItem();
			toolStripSeparator1 = new ToolStripSeparator();
			mnuGraph_Item4 = new ToolStripMenuItem();
			mnuGraph_Item5 = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			mnuGraph_AdjustCorpAction = new ToolStripMenuItem();
			toolStripSeparator3 = new ToolStripSeparator();
			toolStripShowToolMenu = new ToolStripMenuItem();
			toolStripSeparator4 = new ToolStripSeparator();
			mnuGraph_DepthByPrice = new ToolStripMenuItem();
			mnuGraph_SalesTrades = new ToolStripMenuItem();
			mnuGraph_SelectionTool = new ToolStripMenuItem();
			toolStripSeparator5 = new ToolStripSeparator();
			contextMenuStrip1 = new ContextMenuStrip(components);
			toolStripMenuItem1 = new ToolStripMenuItem();
			toolStripSeparator6 = new ToolStripSeparator();
			mnuDailyChrtPopup = new ContextMenuStrip(components);
			mnuDaily_Period1 = new ToolStripMenuItem();
			mnuDaily_Period2 = new ToolStripMenuItem();
			mnuDaily_Period3 = new ToolStripMenuItem();
			mnuDaily_Period4 = new ToolStripMenuItem();
			mnuDaily_Period5 = new ToolStripMenuItem();
			mnuDaily_Period6 = new ToolStripMenuItem();
			toolStripSeparator7 = new ToolStripSeparator();
			mnuDaily_Item7 = new ToolStripMenuItem();
			toolStripMenuItem2 = new ToolStripMenuItem();
			mnuGraph_ChangeScrip = new ToolStripMenuItem();
			mnuGraph_Period = new ToolStripMenuItem();
			mnuGraph_Period1 = new ToolStripMenuItem();
			mnuGraph_Period2 = new ToolStripMenuItem();
			mnuGraph_Period3 = new ToolStripMenuItem();
			mnuGraph_Period4 = new ToolStripMenuItem();
			mnuGraph_Period5 = new ToolStripMenuItem();
			mnuGraph_Period6 = new ToolStripMenuItem();
			mnuGraph_Item2 = new ToolStripMenuItem();
			mnuGraph_Item3 = new ToolStripMenuItem();
			mnuGraph_SaveLoadChart = new ToolStripMenuItem();
			mnuGraph_SaveChart = new ToolStripMenuItem();
			mnuGraph_LoadChart = new ToolStripMenuItem();
			mnuGraph_SChtToJPEG = new ToolStripMenuItem();
			mnuGraph_SaveData2File = new ToolStripMenuItem();
			mnuGraph_SaveTemplate = new ToolStripMenuItem();
			mnuGraph_LoadTemplate = new ToolStripMenuItem();
			mnuGraph_SelectChartStyle = new ToolStripMenuItem();
			mnuGraph_Line = new ToolStripMenuItem();
			mnuGraph_Bar = new ToolStripMenuItem();
			mnuGraph_CandleStick = new ToolStripMenuItem();
			mnuGraph_HeikinAshi = new ToolStripMenuItem();
			mnuGraph_Renko = new ToolStripMenuItem();
			mnuGraph_EnhancedCandleStick = new ToolStripMenuItem();
			tsChartLinkingContextMenu = new ToolStripMenuItem();
			noneToolStripMenuItem = new ToolStripMenuItem();
			scripToolStripMenuItem = new ToolStripMenuItem();
			periodToolStripMenuItem = new ToolStripMenuItem();
			exchangeToolStripMenuItem = new ToolStripMenuItem();
			toolStripLineChart = new ToolStripMenuItem();
			trackerBallToolStripMenuItem = new ToolStripMenuItem();
			crossHairToolStripMenuItem = new ToolStripMenuItem();
			mnuVolume = new ToolStripMenuItem();
			mnuVolumePlus = new ToolStripMenuItem();
			mnuGraph_Tools = new ToolStripMenuItem();
			addPriceAlertToolStripMenuItem = new ToolStripMenuItem();
			mnuGraph_Study = new ToolStripMenuItem();
			mnuGraph_AddStudy = new ToolStripMenuItem();
			mnuGraph_RemoveStudy = new ToolStripMenuItem();
			mnuGraph_ModifyStudy = new ToolStripMenuItem();
			mnuGraph_HideUnHide = new ToolStripMenuItem();
			linesToolStripMenuItem = new ToolStripMenuItem();
			mnuGraph_VerticalLine = new ToolStripMenuItem();
			mnuGraph_HorizontalLine = new ToolStripMenuItem();
			mnuGraph_TrendLine = new ToolStripMenuItem();
			mnuGraph_RetracementLine = new ToolStripMenuItem();
			mnuGraph_FreeLine = new ToolStripMenuItem();
			fibonacciExtensionToolStripMenuItem = new ToolStripMenuItem();
			mnuGraph_Symbol = new ToolStripMenuItem();
			mnuGraph_Text = new ToolStripMenuItem();
			freeHandToolStripMenuItem = new ToolStripMenuItem();
			mnuGraph_FibTime = new ToolStripMenuItem();
			mnuGraph_DemandZone = new ToolStripMenuItem();
			mnuGraph_SupplyZone = new ToolStripMenuItem();
			mnuGraph_EntryLine = new ToolStripMenuItem();
			mnuGraph_StopLoss = new ToolStripMenuItem();
			mnuGraph_TargetLine = new ToolStripMenuItem();
			mnuGraph_PitchFork = new ToolStripMenuItem();
			mnuGraph_FibFan = new ToolStripMenuItem();
			mnuGraph_FibArc = new ToolStripMenuItem();
			mnuGraph_MeasureTool = new ToolStripMenuItem();
			hideUnhideToolsToolStripMenuItem = new ToolStripMenuItem();
			mnuGraph_AdvanceGraphOptions = new ToolStripMenuItem();
			mnuGraph_OI = new ToolStripMenuItem();
			mnuGraph_Volatility = new ToolStripMenuItem();
			mnuGraph_PutCallRatio = new ToolStripMenuItem();
			mnuGraph_DeliveryPercentage = new ToolStripMenuItem();
			mnuGraph_DeliveryQuantity = new ToolStripMenuItem();
			mnuGraph_WeightedAverage = new ToolStripMenuItem();
			mnuGraph_RemoveLines = new ToolStripMenuItem();
			toolStripInformation = new ToolStripMenuItem();
			mnuGraph_TimeTrade = new ToolStripMenuItem();
			mnuGraph_TickListing = new ToolStripMenuItem();
			mnuGraph_ScripSummary = new ToolStripMenuItem();
			toolStripDataWindow = new ToolStripMenuItem();
			toolStripPrevClose = new ToolStripMenuItem();
			toolStripPrevOpen = new ToolStripMenuItem();
			toolStripPrevHigh = new ToolStripMenuItem();
			toolStripPrevLow = new ToolStripMenuItem();
			toolStripTickAverageLine = new ToolStripMenuItem();
			noteToolStripMenuItem = new ToolStripMenuItem();
			bidAskPanelToolStripMenuItem = new ToolStripMenuItem();
			toolStripShowPurchaseTime = new ToolStripMenuItem();
			mnuGraph_ZoomArea = new ToolStripMenuItem();
			mnuGraph_ZoomIn = new ToolStripMenuItem();
			mnuGraph_ZoomOut = new ToolStripMenuItem();
			mnuGraph_ZoomBox = new ToolStripMenuItem();
			mnuGraph_DateRange = new ToolStripMenuItem();
			mnuGraph_ZoomReset = new ToolStripMenuItem();
			mnuGraph_ShowDepthWindow = new ToolStripMenuItem();
			mnuGraph_Item6 = new ToolStripMenuItem();
			toolStripAnalytics = new ToolStripMenuItem();
			mnuAnalytics_Item1 = new ToolStripMenuItem();
			mnuAnalytics_Item2 = new ToolStripMenuItem();
			mnuAnalytics_Item3 = new ToolStripMenuItem();
			mnuGraph_OptionStrategy = new ToolStripMenuItem();
			mnuOptionStrategy_Item1 = new ToolStripMenuItem();
			mnuOptionStrategy_Item2 = new ToolStripMenuItem();
			mnuOptionStrategy_Item3 = new ToolStripMenuItem();
			mnuOptionStrategy_Item4 = new ToolStripMenuItem();
			mnuOptionStrategy_Item5 = new ToolStripMenuItem();
			mnuOptionStrategy_Item6 = new ToolStripMenuItem();
			mnuOptionStrategy_Item7 = new ToolStripMenuItem();
			mnuOptionStrategy_Item8 = new ToolStripMenuItem();
			mnuOptionStrategy_Item9 = new ToolStripMenuItem();
			mnuOptionStrategy_Item10 = new ToolStripMenuItem();
			mnuOptionStrategy_Item11 = new ToolStripMenuItem();
			mnuOptionStrategy_Item12 = new ToolStripMenuItem();
			toolStripOptions = new ToolStripMenuItem();
			mnuOptions_Item1 = new ToolStripMenuItem();
			mnuOptions_Item2 = new ToolStripMenuItem();
			mnuGraph_ClearSelection = new ToolStripMenuItem();
			mnuGraph_Item7 = new ToolStripMenuItem();
			mnuSettings = new ToolStripMenuItem();
			toolStripReplayChart = new ToolStripMenuItem();
			toolStripRecordHistory = new ToolStripMenuItem();
			toolStripPlayback = new ToolStripMenuItem();
			toolStripStopPlayback = new ToolStripMenuItem();
			toolStripReplayTemplate = new ToolStripMenuItem();
			mnuGraph_Item8 = new ToolStripMenuItem();
			mnuGraph_RectangleBox = new ToolStripMenuItem();
			mnuPopUp.SuspendLayout();
			mnuDailyChrtPopup.SuspendLayout();
			SuspendLayout();
			txtNote.Location = new Point(399, 3);
			txtNote.Name = StringResources.Get(98803);
			txtNote.ScrollBars = RichTextBoxScrollBars.None;
			txtNote.Size = new Size(150, 40);
			txtNote.TabIndex = 12;
			txtNote.Text = "";
			txtNote.Visible = false;
			txtNote.KeyDown += new KeyEventHandler(txtNote_KeyDown);
			txtNote.Leave += new EventHandler(txtNote_Leave);
			txtNote.MouseDown += new MouseEventHandler(txtNote_MouseDown);
			txtNote.MouseMove += new MouseEventHandler(txtNote_MouseMove);
			txtNote.MouseUp += new MouseEventHandler(txtNote_MouseUp);
			mnuPopUp.Items.AddRange(new ToolStripItem[]
			{
				mnuGraph_Item1,
				mnuGraph_ChangeScrip,
				mnuGraph_Period,
				mnuGraph_Item2,
				mnuGraph_Item3,
				toolStripSeparator1,
				mnuGraph_SaveLoadChart,
				mnuGraph_SelectChartStyle,
				tsChartLinkingContextMenu,
				toolStripLineChart,
				mnuVolume,
				mnuVolumePlus,
				mnuGraph_Item4,
				mnuGraph_Item5,
				mnuGraph_Tools,
				toolStripSeparator2,
				mnuGraph_AdjustCorpAction,
				addPriceAlertToolStripMenuItem,
				mnuGraph_Study,
				linesToolStripMenuItem,
				mnuGraph_AdvanceGraphOptions,
				mnuGraph_RemoveLines,
				toolStripSeparator3,
				toolStripInformation,
				mnuGraph_ZoomArea,
				mnuGraph_ShowDepthWindow,
				toolStripShowToolMenu,
				mnuGraph_Item6,
				toolStripSeparator4,
				mnuGraph_DepthByPrice,
				mnuGraph_SalesTrades,
				mnuGraph_SelectionTool,
				toolStripAnalytics,
				toolStripSeparator5,
				mnuGraph_ClearSelection,
				mnuGraph_Item7,
				mnuSettings,
				toolStripReplayChart,
				mnuGraph_Item8
			});
			mnuPopUp.Name = StringResources.Get(98820);
			mnuPopUp.Size = new Size(236, 872);
			mnuPopUp.Closing += new ToolStripDropDownClosingEventHandler(mnuPopUp_Closing);
			mnuPopUp.Opening += new CancelEventHandler(mnuPopUp_Opening);
			mnuGraph_Item1.Name = StringResources.Get(98855);
			mnuGraph_Item1.Size = new Size(235, 24);
			mnuGraph_Item1.Text = StringResources.Get(98894);
			mnuGraph_Item1.Click += new EventHandler(mnuGraph_Item1_Click);
			toolStripSeparator1.Name = StringResources.Get(98935);
			toolStripSeparator1.Size = new Size(232, 6);
			mnuGraph_Item4.Name = StringResources.Get(98976);
			mnuGraph_Item4.Size = new Size(235, 24);
			mnuGraph_Item4.Text = StringResources.Get(88243);
			mnuGraph_Item4.Click += new EventHandler(mnuGraph_Item4_Click);
			mnuGraph_Item5.Name = StringResources.Get(98993);
			mnuGraph_Item5.Size = new Size(235, 24);
			mnuGraph_Item5.Text = StringResources.Get(88254);
			mnuGraph_Item5.Click += new EventHandler(mnuGraph_Item5_Click);
			toolStripSeparator2.Name = StringResources.Get(99012);
			toolStripSeparator2.Size = new Size(232, 6);
			mnuGraph_AdjustCorpAction.Name = StringResources.Get(99053);
			mnuGraph_AdjustCorpAction.Size = new Size(235, 24);
			mnuGraph_AdjustCorpAction.Text = StringResources.Get(93068);
			mnuGraph_AdjustCorpAction.Click += new EventHandler(mnuGraph_AdjustCorpAction_Click);
			toolStripSeparator3.Name = StringResources.Get(99104);
			toolStripSeparator3.Size = new Size(232, 6);
			toolStripShowToolMenu.Checked = true;
			toolStripShowToolMenu.CheckState = CheckState.Checked;
			toolStripShowToolMenu.Name = StringResources.Get(99145);
			toolStripShowToolMenu.Size = new Size(235, 24);
			toolStripShowToolMenu.Text = StringResources.Get(99188);
			toolStripShowToolMenu.Click += new EventHandler(toolStripShowToolMenu_Click);
			toolStripSeparator4.Name = StringResources.Get(99217);
			toolStripSeparator4.Size = new Size(232, 6);
			mnuGraph_DepthByPrice.Name = StringResources.Get(99258);
			mnuGraph_DepthByPrice.Size = new Size(235, 24);
			mnuGraph_DepthByPrice.Text = StringResources.Get(99293);
			mnuGraph_DepthByPrice.Visible = false;
			mnuGraph_SalesTrades.Name = StringResources.Get(99324);
			mnuGraph_SalesTrades.Size = new Size(235, 24);
			mnuGraph_SalesTrades.Text = StringResources.Get(99361);
			mnuGraph_SalesTrades.Visible = false;
			mnuGraph_SelectionTool.Name = StringResources.Get(99394);
			mnuGraph_SelectionTool.Size = new Size(235, 24);
			mnuGraph_SelectionTool.Text = StringResources.Get(99439);
			mnuGraph_SelectionTool.Visible = false;
			toolStripSeparator5.Name = StringResources.Get(99478);
			toolStripSeparator5.Size = new Size(232, 6);
			toolStripSeparator5.Visible = false;
			contextMenuStrip1.Name = StringResources.Get(99519);
			contextMenuStrip1.Size = new Size(61, 4);
			toolStripMenuItem1.Name = StringResources.Get(99544);
			toolStripMenuItem1.Size = new Size(32, 19);
			toolStripSeparator6.Name = StringResources.Get(99581);
			toolStripSeparator6.Size = new Size(203, 6);
			mnuDailyChrtPopup.Items.AddRange(new ToolStripItem[]
			{
				mnuDaily_Period1,
				mnuDaily_Period2,
				mnuDaily_Period3,
				mnuDaily_Period4,
				mnuDaily_Period5,
				mnuDaily_Period6,
				toolStripSeparator7,
				mnuDaily_Item7
			});
			mnuDailyChrtPopup.Name = StringResources.Get(99622);
			mnuDailyChrtPopup.Size = new Size(150, 178);
			mnuDaily_Period1.Name = StringResources.Get(99657);
			mnuDaily_Period1.Size = new Size(149, 24);
			mnuDaily_Period1.Text = StringResources.Get(36501);
			mnuDaily_Period1.Click += new EventHandler(mnuGraph_Period1_Click);
			mnuDaily_Period2.Name = StringResources.Get(99682);
			mnuDaily_Period2.Size = new Size(149, 24);
			mnuDaily_Period2.Text = StringResources.Get(36512);
			mnuDaily_Period2.Click += new EventHandler(mnuGraph_Period2_Click);
			mnuDaily_Period3.Name = StringResources.Get(99709);
			mnuDaily_Period3.Size = new Size(149, 24);
			mnuDaily_Period3.Text = StringResources.Get(36525);
			mnuDaily_Period3.Click += new EventHandler(mnuGraph_Period3_Click);
			mnuDaily_Period4.Name = StringResources.Get(99738);
			mnuDaily_Period4.Size = new Size(149, 24);
			mnuDaily_Period4.Text = StringResources.Get(36540);
			mnuDaily_Period4.Click += new EventHandler(mnuGraph_Period4_Click);
			mnuDaily_Period5.Name = StringResources.Get(99771);
			mnuDaily_Period5.Size = new Size(149, 24);
			mnuDaily_Period5.Text = StringResources.Get(64569);
			mnuDaily_Period5.Click += new EventHandler(mnuGraph_Period5_Click);
			mnuDaily_Period6.Name = StringResources.Get(99806);
			mnuDaily_Period6.Size = new Size(149, 24);
			mnuDaily_Period6.Text = StringResources.Get(36580);
			mnuDaily_Period6.Click += new EventHandler(mnuGraph_Period6_Click);
			toolStripSeparator7.Name = StringResources.Get(99833);
			toolStripSeparator7.Size = new Size(146, 6);
			mnuDaily_Item7.Name = StringResources.Get(99874);
			mnuDaily_Item7.Size = new Size(149, 24);
			mnuDaily_Item7.Text = StringResources.Get(99905);
			mnuDaily_Item7.Click += new EventHandler(mnuDaily_Item7_Click);
			toolStripMenuItem2.Name = StringResources.Get(99924);
			toolStripMenuItem2.Size = new Size(211, 22);
			toolStripMenuItem2.Text = StringResources.Get(99965);
			mnuGraph_ChangeScrip.Image = Properties.Resources._1_Change_Scrip;
			mnuGraph_ChangeScrip.Name = StringResources.Get(100012);
			mnuGraph_ChangeScrip.Size = new Size(235, 24);
			mnuGraph_ChangeScrip.Text = StringResources.Get(77980);
			mnuGraph_ChangeScrip.Click += new EventHandler(mnuGraph_ChangeScrip_Click);
			mnuGraph_Period.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_Period1,
				mnuGraph_Period2,
				mnuGraph_Period3,
				mnuGraph_Period4,
				mnuGraph_Period5,
				mnuGraph_Period6
			});
			mnuGraph_Period.Image = Properties.Resources.Period;
			mnuGraph_Period.Name = StringResources.Get(100053);
			mnuGraph_Period.Size = new Size(235, 24);
			mnuGraph_Period.Text = StringResources.Get(100096);
			mnuGraph_Period1.Name = StringResources.Get(100123);
			mnuGraph_Period1.Size = new Size(149, 24);
			mnuGraph_Period1.Text = StringResources.Get(36501);
			mnuGraph_Period1.Click += new EventHandler(mnuGraph_Period1_Click);
			mnuGraph_Period2.Name = StringResources.Get(100152);
			mnuGraph_Period2.Size = new Size(149, 24);
			mnuGraph_Period2.Text = StringResources.Get(36512);
			mnuGraph_Period2.Click += new EventHandler(mnuGraph_Period2_Click);
			mnuGraph_Period3.Name = StringResources.Get(100183);
			mnuGraph_Period3.Size = new Size(149, 24);
			mnuGraph_Period3.Text = StringResources.Get(36525);
			mnuGraph_Period3.Click += new EventHandler(mnuGraph_Period3_Click);
			mnuGraph_Period4.Name = StringResources.Get(100216);
			mnuGraph_Period4.Size = new Size(149, 24);
			mnuGraph_Period4.Text = StringResources.Get(64552);
			mnuGraph_Period4.Click += new EventHandler(mnuGraph_Period4_Click);
			mnuGraph_Period5.Name = StringResources.Get(100253);
			mnuGraph_Period5.Size = new Size(149, 24);
			mnuGraph_Period5.Text = StringResources.Get(64569);
			mnuGraph_Period5.Click += new EventHandler(mnuGraph_Period5_Click);
			mnuGraph_Period6.Name = StringResources.Get(100292);
			mnuGraph_Period6.Size = new Size(149, 24);
			mnuGraph_Period6.Text = StringResources.Get(36580);
			mnuGraph_Period6.Click += new EventHandler(mnuGraph_Period6_Click);
			mnuGraph_Item2.Image = Properties.Resources.GraphItem2;
			mnuGraph_Item2.Name = StringResources.Get(100323);
			mnuGraph_Item2.Size = new Size(235, 24);
			mnuGraph_Item2.Text = StringResources.Get(100368);
			mnuGraph_Item2.Click += new EventHandler(mnuGraph_Item2_Click);
			mnuGraph_Item3.Enabled = false;
			mnuGraph_Item3.Image = Properties.Resources.GraphItem3;
			mnuGraph_Item3.Name = StringResources.Get(100399);
			mnuGraph_Item3.Size = new Size(235, 24);
			mnuGraph_Item3.Text = StringResources.Get(100436);
			mnuGraph_Item3.Visible = false;
			mnuGraph_SaveLoadChart.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_SaveChart,
				mnuGraph_LoadChart,
				mnuGraph_SChtToJPEG,
				mnuGraph_SaveData2File,
				mnuGraph_SaveTemplate,
				mnuGraph_LoadTemplate
			});
			mnuGraph_SaveLoadChart.Image = Properties.Resources.SaveLoadChart;
			mnuGraph_SaveLoadChart.Name = StringResources.Get(100483);
			mnuGraph_SaveLoadChart.Size = new Size(235, 24);
			mnuGraph_SaveLoadChart.Text = StringResources.Get(100512);
			mnuGraph_SaveChart.Image = Properties.Resources._3_Save_chart;
			mnuGraph_SaveChart.Name = StringResources.Get(100523);
			mnuGraph_SaveChart.Size = new Size(216, 24);
			mnuGraph_SaveChart.Text = StringResources.Get(100560);
			mnuGraph_SaveChart.Click += new EventHandler(mnuGraph_SaveChart_Click);
			mnuGraph_LoadChart.Image = Properties.Resources._4_Load_Chart;
			mnuGraph_LoadChart.Name = StringResources.Get(100581);
			mnuGraph_LoadChart.Size = new Size(216, 24);
			mnuGraph_LoadChart.Text = StringResources.Get(100618);
			mnuGraph_LoadChart.Click += new EventHandler(mnuGraph_LoadChart_Click);
			mnuGraph_SChtToJPEG.Image = Properties.Resources._6_Save_Chart_to_Image;
			mnuGraph_SChtToJPEG.Name = StringResources.Get(100639);
			mnuGraph_SChtToJPEG.Size = new Size(216, 24);
			mnuGraph_SChtToJPEG.Text = StringResources.Get(89169);
			mnuGraph_SChtToJPEG.Click += new EventHandler(mnuGraph_SChtToJPEG_Click);
			mnuGraph_SaveData2File.Image = Properties.Resources._19_save_data_to_file;
			mnuGraph_SaveData2File.Name = StringResources.Get(100678);
			mnuGraph_SaveData2File.Size = new Size(216, 24);
			mnuGraph_SaveData2File.Text = StringResources.Get(100723);
			mnuGraph_SaveData2File.Click += new EventHandler(mnuGraph_SaveData2File_Click);
			mnuGraph_SaveTemplate.Image = Properties.Resources._24_save_graph_template;
			mnuGraph_SaveTemplate.Name = StringResources.Get(100758);
			mnuGraph_SaveTemplate.Size = new Size(216, 24);
			mnuGraph_SaveTemplate.Text = StringResources.Get(100801);
			mnuGraph_SaveTemplate.Click += new EventHandler(mnuGraph_SaveTemplate_Click);
			mnuGraph_LoadTemplate.Image = Properties.Resources._25_load_graph_template;
			mnuGraph_LoadTemplate.Name = StringResources.Get(100840);
			mnuGraph_LoadTemplate.Size = new Size(216, 24);
			mnuGraph_LoadTemplate.Text = StringResources.Get(100883);
			mnuGraph_LoadTemplate.Click += new EventHandler(mnuGraph_LoadTemplate_Click);
			mnuGraph_SelectChartStyle.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_Line,
				mnuGraph_Bar,
				mnuGraph_CandleStick,
				mnuGraph_HeikinAshi,
				mnuGraph_Renko,
				mnuGraph_EnhancedCandleStick
			});
			mnuGraph_SelectChartStyle.Image = Properties.Resources.ChartStyle;
			mnuGraph_SelectChartStyle.Name = StringResources.Get(100922);
			mnuGraph_SelectChartStyle.Size = new Size(235, 24);
			mnuGraph_SelectChartStyle.Text = StringResources.Get(74571);
			mnuGraph_Line.BackgroundImageLayout = ImageLayout.Center;
			mnuGraph_Line.Image = Properties.Resources.Chart_Line;
			mnuGraph_Line.Name = StringResources.Get(100947);
			mnuGraph_Line.Size = new Size(223, 24);
			mnuGraph_Line.Text = StringResources.Get(10735);
			mnuGraph_Line.Click += new EventHandler(mnuDGr_Line_Click);
			mnuGraph_Bar.Image = Properties.Resources.Chart_bar;
			mnuGraph_Bar.Name = StringResources.Get(100974);
			mnuGraph_Bar.Size = new Size(223, 24);
			mnuGraph_Bar.Text = StringResources.Get(37009);
			mnuGraph_Bar.Click += new EventHandler(mnuDGr_Bar_Click);
			mnuGraph_CandleStick.Image = Properties.Resources.Candlestick;
			mnuGraph_CandleStick.Name = StringResources.Get(100999);
			mnuGraph_CandleStick.Size = new Size(223, 24);
			mnuGraph_CandleStick.Text = StringResources.Get(36963);
			mnuGraph_CandleStick.Click += new EventHandler(mnuDGr_Candlestick_Click);
			mnuGraph_HeikinAshi.Image = Properties.Resources.HeikinAshi;
			mnuGraph_HeikinAshi.Name = StringResources.Get(101040);
			mnuGraph_HeikinAshi.Size = new Size(223, 24);
			mnuGraph_HeikinAshi.Text = StringResources.Get(38365);
			mnuGraph_HeikinAshi.Click += new EventHandler(mnuGraph_HeikinAshi_Click);
			mnuGraph_Renko.Image = Properties.Resources.Renko;
			mnuGraph_Renko.Name = StringResources.Get(101079);
			mnuGraph_Renko.Size = new Size(223, 24);
			mnuGraph_Renko.Text = StringResources.Get(78305);
			mnuGraph_Renko.Click += new EventHandler(mnuGraph_Renko_Click);
			mnuGraph_EnhancedCandleStick.Image = Properties.Resources.EnhancedCandleStick;
			mnuGraph_EnhancedCandleStick.Name = StringResources.Get(101108);
			mnuGraph_EnhancedCandleStick.Size = new Size(223, 24);
			mnuGraph_EnhancedCandleStick.Text = StringResources.Get(4481);
			mnuGraph_EnhancedCandleStick.Click += new EventHandler(mnuGraph_EnhancedCandleStick_Click);
			tsChartLinkingContextMenu.DropDownItems.AddRange(new ToolStripItem[]
			{
				noneToolStripMenuItem,
				scripToolStripMenuItem,
				periodToolStripMenuItem,
				exchangeToolStripMenuItem
			});
			tsChartLinkingContextMenu.Image = Properties.Resources.ChartLinking;
			tsChartLinkingContextMenu.Name = StringResources.Get(101165);
			tsChartLinkingContextMenu.Size = new Size(235, 24);
			tsChartLinkingContextMenu.Text = StringResources.Get(76635);
			noneToolStripMenuItem.Checked = true;
			noneToolStripMenuItem.CheckState = CheckState.Checked;
			noneToolStripMenuItem.Name = StringResources.Get(101216);
			noneToolStripMenuItem.Size = new Size(141, 24);
			noneToolStripMenuItem.Text = StringResources.Get(65025);
			noneToolStripMenuItem.Click += new EventHandler(noneToolStripMenuItem_Click);
			scripToolStripMenuItem.Name = StringResources.Get(101259);
			scripToolStripMenuItem.Size = new Size(141, 24);
			scripToolStripMenuItem.Text = StringResources.Get(31218);
			scripToolStripMenuItem.Click += new EventHandler(scripToolStripMenuItem_Click);
			periodToolStripMenuItem.Name = StringResources.Get(101304);
			periodToolStripMenuItem.Size = new Size(141, 24);
			periodToolStripMenuItem.Text = StringResources.Get(26715);
			periodToolStripMenuItem.Click += new EventHandler(periodToolStripMenuItem_Click);
			exchangeToolStripMenuItem.Name = StringResources.Get(101351);
			exchangeToolStripMenuItem.Size = new Size(141, 24);
			exchangeToolStripMenuItem.Text = StringResources.Get(65008);
			exchangeToolStripMenuItem.Click += new EventHandler(exchangeToolStripMenuItem_Click);
			toolStripLineChart.DropDownItems.AddRange(new ToolStripItem[]
			{
				trackerBallToolStripMenuItem,
				crossHairToolStripMenuItem
			});
			toolStripLineChart.Image = Properties.Resources.Cursor;
			toolStripLineChart.Name = StringResources.Get(74122);
			toolStripLineChart.Size = new Size(235, 24);
			toolStripLineChart.Text = StringResources.Get(71248);
			toolStripLineChart.DropDownOpening += new EventHandler(toolStripLineChart_DropDownOpening);
			trackerBallToolStripMenuItem.Image = Properties.Resources.TrackerBall;
			trackerBallToolStripMenuItem.Name = StringResources.Get(101402);
			trackerBallToolStripMenuItem.Size = new Size(154, 24);
			trackerBallToolStripMenuItem.Text = StringResources.Get(64897);
			trackerBallToolStripMenuItem.Click += new EventHandler(trackerBallToolStripMenuItem_Click);
			crossHairToolStripMenuItem.Checked = true;
			crossHairToolStripMenuItem.CheckState = CheckState.Checked;
			crossHairToolStripMenuItem.Image = Properties.Resources.CrossHair;
			crossHairToolStripMenuItem.Name = StringResources.Get(101459);
			crossHairToolStripMenuItem.Size = new Size(154, 24);
			crossHairToolStripMenuItem.Text = StringResources.Get(101512);
			crossHairToolStripMenuItem.Click += new EventHandler(crossHairToolStripMenuItem_Click);
			mnuVolume.Checked = true;
			mnuVolume.CheckState = CheckState.Checked;
			mnuVolume.Image = Properties.Resources._5_volume;
			mnuVolume.Name = StringResources.Get(101531);
			mnuVolume.Size = new Size(235, 24);
			mnuVolume.Text = StringResources.Get(70519);
			mnuVolume.Click += new EventHandler(mnuVolume_Click);
			mnuVolumePlus.Image = Properties.Resources.VolumePlus;
			mnuVolumePlus.Name = StringResources.Get(101550);
			mnuVolumePlus.Size = new Size(235, 24);
			mnuVolumePlus.Text = StringResources.Get(101577);
			mnuVolumePlus.Click += new EventHandler(mnuVolumePlus_Click);
			mnuGraph_Tools.Image = Properties.Resources.Tools;
			mnuGraph_Tools.Name = StringResources.Get(101610);
			mnuGraph_Tools.Size = new Size(235, 24);
			mnuGraph_Tools.Text = StringResources.Get(101645);
			mnuGraph_Tools.Click += new EventHandler(mnuGraph_Tools_Click);
			addPriceAlertToolStripMenuItem.Image = Properties.Resources.PriceAlert;
			addPriceAlertToolStripMenuItem.Name = StringResources.Get(101664);
			addPriceAlertToolStripMenuItem.Size = new Size(235, 24);
			addPriceAlertToolStripMenuItem.Text = StringResources.Get(78529);
			addPriceAlertToolStripMenuItem.Click += new EventHandler(mnuGraph_AddPriceAlert_Click);
			mnuGraph_Study.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_AddStudy,
				mnuGraph_RemoveStudy,
				mnuGraph_ModifyStudy,
				mnuGraph_HideUnHide
			});
			mnuGraph_Study.Image = Properties.Resources._7_Add_study;
			mnuGraph_Study.Name = StringResources.Get(101709);
			mnuGraph_Study.Size = new Size(235, 24);
			mnuGraph_Study.Text = StringResources.Get(54604);
			mnuGraph_AddStudy.Image = Properties.Resources._7_Add_study;
			mnuGraph_AddStudy.Name = StringResources.Get(101738);
			mnuGraph_AddStudy.Size = new Size(212, 24);
			mnuGraph_AddStudy.Text = StringResources.Get(1965);
			mnuGraph_AddStudy.Click += new EventHandler(mnuGraph_AddStudy_Click);
			mnuGraph_RemoveStudy.Image = Properties.Resources._10_Remove_study;
			mnuGraph_RemoveStudy.Name = StringResources.Get(101773);
			mnuGraph_RemoveStudy.Size = new Size(212, 24);
			mnuGraph_RemoveStudy.Text = StringResources.Get(71438);
			mnuGraph_RemoveStudy.Click += new EventHandler(mnuGraph_RemoveStudy_Click);
			mnuGraph_ModifyStudy.Image = Properties.Resources._9_Modify_study;
			mnuGraph_ModifyStudy.Name = StringResources.Get(101814);
			mnuGraph_ModifyStudy.Size = new Size(212, 24);
			mnuGraph_ModifyStudy.Text = StringResources.Get(71413);
			mnuGraph_ModifyStudy.Click += new EventHandler(mnuGraph_ModifyStudy_Click);
			mnuGraph_HideUnHide.Image = Properties.Resources._11_Hideunhide_study;
			mnuGraph_HideUnHide.Name = StringResources.Get(101855);
			mnuGraph_HideUnHide.Size = new Size(212, 24);
			mnuGraph_HideUnHide.Text = StringResources.Get(101894);
			mnuGraph_HideUnHide.Click += new EventHandler(mnuGraph_HideUnHide_Click);
			linesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_VerticalLine,
				mnuGraph_HorizontalLine,
				mnuGraph_TrendLine,
				mnuGraph_RetracementLine,
				mnuGraph_FreeLine,
				fibonacciExtensionToolStripMenuItem,
				mnuGraph_Symbol,
				mnuGraph_Text,
				freeHandToolStripMenuItem,
				mnuGraph_FibTime,
				mnuGraph_DemandZone,
				mnuGraph_SupplyZone,
				mnuGraph_EntryLine,
				mnuGraph_StopLoss,
				mnuGraph_TargetLine,
				mnuGraph_PitchFork,
				mnuGraph_FibFan,
				mnuGraph_FibArc,
				mnuGraph_MeasureTool,
				mnuGraph_RectangleBox,
				hideUnhideToolsToolStripMenuItem
			});
			linesToolStripMenuItem.Image = Properties.Resources._13_Lines;
			linesToolStripMenuItem.Name = StringResources.Get(101933);
			linesToolStripMenuItem.Size = new Size(235, 24);
			linesToolStripMenuItem.Text = StringResources.Get(71490);
			mnuGraph_VerticalLine.Image = Properties.Resources.VerticalLine;
			mnuGraph_VerticalLine.Name = StringResources.Get(101978);
			mnuGraph_VerticalLine.Size = new Size(208, 24);
			mnuGraph_VerticalLine.Text = StringResources.Get(54148);
			mnuGraph_VerticalLine.Click += new EventHandler(mnuGraph_VerticalLine_Click);
			mnuGraph_HorizontalLine.Image = Properties.Resources.HorizantalLine;
			mnuGraph_HorizontalLine.Name = StringResources.Get(102021);
			mnuGraph_HorizontalLine.Size = new Size(208, 24);
			mnuGraph_HorizontalLine.Text = StringResources.Get(54175);
			mnuGraph_HorizontalLine.Click += new EventHandler(mnuGraph_HorizontalLine_Click);
			mnuGraph_TrendLine.Image = Properties.Resources.TrendLine;
			mnuGraph_TrendLine.Name = StringResources.Get(102068);
			mnuGraph_TrendLine.Size = new Size(208, 24);
			mnuGraph_TrendLine.Text = StringResources.Get(54206);
			mnuGraph_TrendLine.Click += new EventHandler(mnuGraph_TrendLine_Click);
			mnuGraph_RetracementLine.Image = Properties.Resources.RetracementLine;
			mnuGraph_RetracementLine.Name = StringResources.Get(102105);
			mnuGraph_RetracementLine.Size = new Size(208, 24);
			mnuGraph_RetracementLine.Text = StringResources.Get(54227);
			mnuGraph_RetracementLine.Click += new EventHandler(mnuGraph_RetracementLine_Click);
			mnuGraph_FreeLine.Image = Properties.Resources.FreeLine;
			mnuGraph_FreeLine.Name = StringResources.Get(102154);
			mnuGraph_FreeLine.Size = new Size(208, 24);
			mnuGraph_FreeLine.Text = StringResources.Get(54277);
			mnuGraph_FreeLine.Click += new EventHandler(mnuGraph_FreeLine_Click);
			fibonacciExtensionToolStripMenuItem.Image = Properties.Resources.FibonacciExtension;
			fibonacciExtensionToolStripMenuItem.Name = StringResources.Get(102189);
			fibonacciExtensionToolStripMenuItem.Size = new Size(208, 24);
			fibonacciExtensionToolStripMenuItem.Text = StringResources.Get(79754);
			fibonacciExtensionToolStripMenuItem.Click += new EventHandler(fibonacciExtensionToolStripMenuItem_Click);
			mnuGraph_Symbol.Image = Properties.Resources._15_symbol;
			mnuGraph_Symbol.Name = StringResources.Get(102260);
			mnuGraph_Symbol.Size = new Size(208, 24);
			mnuGraph_Symbol.Text = StringResources.Get(54333);
			mnuGraph_Symbol.Click += new EventHandler(mnuGraph_Symbol_Click);
			mnuGraph_Text.Image = Properties.Resources._16_Text;
			mnuGraph_Text.Name = StringResources.Get(102291);
			mnuGraph_Text.Size = new Size(208, 24);
			mnuGraph_Text.Text = StringResources.Get(75727);
			mnuGraph_Text.Click += new EventHandler(mnuGraph_Text_Click);
			freeHandToolStripMenuItem.Image = Properties.Resources.FreeHand;
			freeHandToolStripMenuItem.Name = StringResources.Get(75736);
			freeHandToolStripMenuItem.Size = new Size(208, 24);
			freeHandToolStripMenuItem.Text = StringResources.Get(54359);
			freeHandToolStripMenuItem.Click += new EventHandler(mnuGraph_FreeHand_Click);
			mnuGraph_FibTime.Image = Properties.Resources.FibTime;
			mnuGraph_FibTime.Name = StringResources.Get(102318);
			mnuGraph_FibTime.Size = new Size(208, 24);
			mnuGraph_FibTime.Text = StringResources.Get(76147);
			mnuGraph_FibTime.Click += new EventHandler(mnuGraph_FibTime_Click);
			mnuGraph_DemandZone.Image = Properties.Resources.DemandZone;
			mnuGraph_DemandZone.Name = StringResources.Get(102351);
			mnuGraph_DemandZone.Size = new Size(208, 24);
			mnuGraph_DemandZone.Text = StringResources.Get(54372);
			mnuGraph_DemandZone.Click += new EventHandler(mnuGraph_DemandZone_Click);
			mnuGraph_SupplyZone.Image = Properties.Resources.SupplyZone;
			mnuGraph_SupplyZone.Name = StringResources.Get(102390);
			mnuGraph_SupplyZone.Size = new Size(208, 24);
			mnuGraph_SupplyZone.Text = StringResources.Get(54395);
			mnuGraph_SupplyZone.Click += new EventHandler(mnuGraph_SupplyZone_Click);
			mnuGraph_EntryLine.Image = Properties.Resources.EntryLine;
			mnuGraph_EntryLine.Name = StringResources.Get(102429);
			mnuGraph_EntryLine.Size = new Size(208, 24);
			mnuGraph_EntryLine.Text = StringResources.Get(54418);
			mnuGraph_EntryLine.Click += new EventHandler(mnuGraph_EntryLine_Click);
			mnuGraph_StopLoss.Image = Properties.Resources.StopLoss;
			mnuGraph_StopLoss.Name = StringResources.Get(102466);
			mnuGraph_StopLoss.Size = new Size(208, 24);
			mnuGraph_StopLoss.Text = StringResources.Get(54439);
			mnuGraph_StopLoss.Click += new EventHandler(mnuGraph_StopLoss_Click);
			mnuGraph_TargetLine.Image = Properties.Resources.TargetLine;
			mnuGraph_TargetLine.Name = StringResources.Get(102501);
			mnuGraph_TargetLine.Size = new Size(208, 24);
			mnuGraph_TargetLine.Text = StringResources.Get(54468);
			mnuGraph_TargetLine.Click += new EventHandler(mnuGraph_TargetLine_Click);
			mnuGraph_PitchFork.Image = Properties.Resources.PitchFork;
			mnuGraph_PitchFork.Name = StringResources.Get(102540);
			mnuGraph_PitchFork.Size = new Size(208, 24);
			mnuGraph_PitchFork.Text = StringResources.Get(54491);
			mnuGraph_PitchFork.Click += new EventHandler(pitchForkToolStripMenuItem_Click);
			mnuGraph_FibFan.Image = Properties.Resources.FibFan;
			mnuGraph_FibFan.Name = StringResources.Get(102577);
			mnuGraph_FibFan.Size = new Size(208, 24);
			mnuGraph_FibFan.Text = StringResources.Get(75916);
			mnuGraph_FibFan.Click += new EventHandler(mnuGraph_FibFan_Click);
			mnuGraph_FibArc.Image = Properties.Resources.FibArc;
			mnuGraph_FibArc.Name = StringResources.Get(102608);
			mnuGraph_FibArc.Size = new Size(208, 24);
			mnuGraph_FibArc.Text = StringResources.Get(76002);
			mnuGraph_FibArc.Click += new EventHandler(mnuGraph_FibArc_Click);
			mnuGraph_MeasureTool.Image = Properties.Resources.MeasureTool;
			mnuGraph_MeasureTool.Name = StringResources.Get(102639);
			mnuGraph_MeasureTool.Size = new Size(208, 24);
			mnuGraph_MeasureTool.Text = StringResources.Get(54542);
			mnuGraph_MeasureTool.Click += new EventHandler(mnuGraph_MeasureTool_Click);
			hideUnhideToolsToolStripMenuItem.Name = StringResources.Get(102680);
			hideUnhideToolsToolStripMenuItem.Size = new Size(208, 24);
			hideUnhideToolsToolStripMenuItem.Text = StringResources.Get(102745);
			hideUnhideToolsToolStripMenuItem.Click += new EventHandler(hideUnhideToolsToolStripMenuItem_Click);
			mnuGraph_AdvanceGraphOptions.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_OI,
				mnuGraph_Volatility,
				mnuGraph_PutCallRatio,
				mnuGraph_DeliveryPercentage,
				mnuGraph_DeliveryQuantity,
				mnuGraph_WeightedAverage
			});
			mnuGraph_AdvanceGraphOptions.Image = Properties.Resources.AdvOptions;
			mnuGraph_AdvanceGraphOptions.Name = StringResources.Get(102780);
			mnuGraph_AdvanceGraphOptions.Size = new Size(235, 24);
			mnuGraph_AdvanceGraphOptions.Text = StringResources.Get(102837);
			mnuGraph_OI.Name = StringResources.Get(102880);
			mnuGraph_OI.Size = new Size(209, 24);
			mnuGraph_OI.Tag = 14;
			mnuGraph_OI.Text = StringResources.Get(4114);
			mnuGraph_OI.Visible = false;
			mnuGraph_OI.Click += new EventHandler(mnuGraph_OI_Click);
			mnuGraph_Volatility.Name = StringResources.Get(102903);
			mnuGraph_Volatility.Size = new Size(209, 24);
			mnuGraph_Volatility.Tag = 15;
			mnuGraph_Volatility.Text = StringResources.Get(37214);
			mnuGraph_Volatility.Visible = false;
			mnuGraph_Volatility.Click += new EventHandler(mnuGraph_Volatility_Click);
			mnuGraph_PutCallRatio.Name = StringResources.Get(102942);
			mnuGraph_PutCallRatio.Size = new Size(209, 24);
			mnuGraph_PutCallRatio.Tag = 17;
			mnuGraph_PutCallRatio.Text = StringResources.Get(102985);
			mnuGraph_PutCallRatio.Visible = false;
			mnuGraph_PutCallRatio.Click += new EventHandler(mnuGraph_PutCallRatio_Click);
			mnuGraph_DeliveryPercentage.Name = StringResources.Get(103012);
			mnuGraph_DeliveryPercentage.Size = new Size(209, 24);
			mnuGraph_DeliveryPercentage.Tag = 16;
			mnuGraph_DeliveryPercentage.Text = StringResources.Get(103067);
			mnuGraph_DeliveryPercentage.Visible = false;
			mnuGraph_DeliveryPercentage.Click += new EventHandler(mnuGraph_DeliveryPercentage_Click);
			mnuGraph_DeliveryQuantity.Name = StringResources.Get(103106);
			mnuGraph_DeliveryQuantity.Size = new Size(209, 24);
			mnuGraph_DeliveryQuantity.Text = StringResources.Get(103157);
			mnuGraph_DeliveryQuantity.Click += new EventHandler(mnuGraph_DeliveryQuantity_Click);
			mnuGraph_WeightedAverage.Image = Properties.Resources._8_Weighted_average;
			mnuGraph_WeightedAverage.Name = StringResources.Get(103192);
			mnuGraph_WeightedAverage.ShowShortcutKeys = false;
			mnuGraph_WeightedAverage.Size = new Size(209, 24);
			mnuGraph_WeightedAverage.Tag = 17;
			mnuGraph_WeightedAverage.Text = StringResources.Get(103241);
			mnuGraph_WeightedAverage.Click += new EventHandler(mnuGraph_WeightedAverage_Click);
			mnuGraph_RemoveLines.Image = Properties.Resources._14_Remove_all_tools;
			mnuGraph_RemoveLines.Name = StringResources.Get(103274);
			mnuGraph_RemoveLines.Size = new Size(235, 24);
			mnuGraph_RemoveLines.Text = StringResources.Get(75218);
			mnuGraph_RemoveLines.Click += new EventHandler(mnuGraph_RemoveLines_Click);
			toolStripInformation.Checked = true;
			toolStripInformation.CheckState = CheckState.Checked;
			toolStripInformation.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_TimeTrade,
				mnuGraph_TickListing,
				mnuGraph_ScripSummary,
				toolStripDataWindow,
				toolStripPrevClose,
				toolStripPrevOpen,
				toolStripPrevHigh,
				toolStripPrevLow,
				toolStripTickAverageLine,
				noteToolStripMenuItem,
				bidAskPanelToolStripMenuItem,
				toolStripShowPurchaseTime
			});
			toolStripInformation.Image = Properties.Resources.Information;
			toolStripInformation.Name = StringResources.Get(103315);
			toolStripInformation.Size = new Size(235, 24);
			toolStripInformation.Text = StringResources.Get(7933);
			mnuGraph_TimeTrade.Image = Properties.Resources._17_Ticklisting;
			mnuGraph_TimeTrade.Name = StringResources.Get(103330);
			mnuGraph_TimeTrade.Size = new Size(204, 24);
			mnuGraph_TimeTrade.Text = StringResources.Get(103371);
			mnuGraph_TimeTrade.Click += new EventHandler(mnuGraph_TimeTrade_Click);
			mnuGraph_TickListing.Image = Properties.Resources._17_Ticklisting;
			mnuGraph_TickListing.Name = StringResources.Get(103396);
			mnuGraph_TickListing.Size = new Size(204, 24);
			mnuGraph_TickListing.Text = StringResources.Get(103371);
			mnuGraph_TickListing.Click += new EventHandler(mnuGraph_TickListing_Click);
			mnuGraph_ScripSummary.Image = Properties.Resources._20_scrip_summary;
			mnuGraph_ScripSummary.Name = StringResources.Get(103437);
			mnuGraph_ScripSummary.Size = new Size(204, 24);
			mnuGraph_ScripSummary.Text = StringResources.Get(80708);
			mnuGraph_ScripSummary.Click += new EventHandler(mnuGraph_ScripSummary_Click);
			toolStripDataWindow.Image = Properties.Resources._22_data_window;
			toolStripDataWindow.Name = StringResources.Get(103480);
			toolStripDataWindow.Size = new Size(204, 24);
			toolStripDataWindow.Text = StringResources.Get(89285);
			toolStripDataWindow.Click += new EventHandler(ToggleDataWindow);
			toolStripPrevClose.Checked = true;
			toolStripPrevClose.CheckState = CheckState.Checked;
			toolStripPrevClose.Name = StringResources.Get(103519);
			toolStripPrevClose.Size = new Size(204, 24);
			toolStripPrevClose.Text = StringResources.Get(103556);
			toolStripPrevClose.Click += new EventHandler(mnuGraph_PrevClose_Click);
			toolStripPrevOpen.Name = StringResources.Get(103595);
			toolStripPrevOpen.Size = new Size(204, 24);
			toolStripPrevOpen.Text = StringResources.Get(103630);
			toolStripPrevOpen.Click += new EventHandler(mnuGraph_PrevOpen_Click);
			toolStripPrevHigh.Name = StringResources.Get(103667);
			toolStripPrevHigh.Size = new Size(204, 24);
			toolStripPrevHigh.Text = StringResources.Get(103702);
			toolStripPrevHigh.Click += new EventHandler(mnuGraph_PrevHigh_Click);
			toolStripPrevLow.Name = StringResources.Get(103739);
			toolStripPrevLow.Size = new Size(204, 24);
			toolStripPrevLow.Text = StringResources.Get(103772);
			toolStripPrevLow.Click += new EventHandler(mnuGraph_PrevLow_Click);
			toolStripTickAverageLine.Checked = true;
			toolStripTickAverageLine.CheckState = CheckState.Checked;
			toolStripTickAverageLine.Name = StringResources.Get(103807);
			toolStripTickAverageLine.Size = new Size(204, 24);
			toolStripTickAverageLine.Text = StringResources.Get(103848);
			toolStripTickAverageLine.Click += new EventHandler(mnuGraph_TickAvgLine_Click);
			noteToolStripMenuItem.Name = StringResources.Get(103883);
			noteToolStripMenuItem.Size = new Size(204, 24);
			noteToolStripMenuItem.Text = StringResources.Get(24733);
			noteToolStripMenuItem.Click += new EventHandler(noteToolStripMenuItem_Click);
			bidAskPanelToolStripMenuItem.Name = StringResources.Get(103926);
			bidAskPanelToolStripMenuItem.Size = new Size(204, 24);
			bidAskPanelToolStripMenuItem.Text = StringResources.Get(103983);
			bidAskPanelToolStripMenuItem.Click += new EventHandler(bidAskPanelToolStripMenuItem_Click);
			toolStripShowPurchaseTime.Name = StringResources.Get(104010);
			toolStripShowPurchaseTime.Size = new Size(204, 24);
			toolStripShowPurchaseTime.Text = StringResources.Get(104065);
			toolStripShowPurchaseTime.Visible = false;
			toolStripShowPurchaseTime.Click += new EventHandler(toolStripShowPurchaseTime_Click);
			mnuGraph_ZoomArea.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuGraph_ZoomIn,
				mnuGraph_ZoomOut,
				mnuGraph_ZoomBox,
				mnuGraph_DateRange,
				mnuGraph_ZoomReset
			});
			mnuGraph_ZoomArea.Image = Properties.Resources._12_Zoom;
			mnuGraph_ZoomArea.Name = StringResources.Get(104096);
			mnuGraph_ZoomArea.Size = new Size(235, 24);
			mnuGraph_ZoomArea.Text = StringResources.Get(73708);
			mnuGraph_ZoomIn.Image = Properties.Resources.Zoom_In;
			mnuGraph_ZoomIn.Name = StringResources.Get(104139);
			mnuGraph_ZoomIn.Size = new Size(158, 24);
			mnuGraph_ZoomIn.Text = StringResources.Get(73751);
			mnuGraph_ZoomIn.Click += new EventHandler(mnuGraph_ZoomIn_Click);
			mnuGraph_ZoomOut.Image = Properties.Resources.Zoom_out;
			mnuGraph_ZoomOut.Name = StringResources.Get(104170);
			mnuGraph_ZoomOut.Size = new Size(158, 24);
			mnuGraph_ZoomOut.Text = StringResources.Get(73791);
			mnuGraph_ZoomOut.Click += new EventHandler(mnuGraph_ZoomOut_Click);
			mnuGraph_ZoomBox.Image = Properties.Resources.Zoom_box;
			mnuGraph_ZoomBox.Name = StringResources.Get(104203);
			mnuGraph_ZoomBox.Size = new Size(158, 24);
			mnuGraph_ZoomBox.Text = StringResources.Get(73833);
			mnuGraph_ZoomBox.Click += new EventHandler(mnuGraph_ZoomBox_Click);
			mnuGraph_DateRange.Name = StringResources.Get(104236);
			mnuGraph_DateRange.Size = new Size(158, 24);
			mnuGraph_DateRange.Text = StringResources.Get(73929);
			mnuGraph_DateRange.Click += new EventHandler(mnuGraph_DateRange_Click);
			mnuGraph_ZoomReset.Image = Properties.Resources.Reset_chart;
			mnuGraph_ZoomReset.Name = StringResources.Get(104273);
			mnuGraph_ZoomReset.Size = new Size(158, 24);
			mnuGraph_ZoomReset.Text = StringResources.Get(73879);
			mnuGraph_ZoomReset.Click += new EventHandler(mnuGraph_ZoomReset_Click);
			mnuGraph_ShowDepthWindow.Image = Properties.Resources.DepthWindow;
			mnuGraph_ShowDepthWindow.Name = StringResources.Get(104310);
			mnuGraph_ShowDepthWindow.Size = new Size(235, 24);
			mnuGraph_ShowDepthWindow.Text = StringResources.Get(104349);
			mnuGraph_ShowDepthWindow.Click += new EventHandler(mnuGraph_ShowDepthWindow_Click);
			mnuGraph_Item6.Image = Properties.Resources.GraphItem6;
			mnuGraph_Item6.Name = StringResources.Get(104384);
			mnuGraph_Item6.Size = new Size(235, 24);
			mnuGraph_Item6.Text = StringResources.Get(49883);
			mnuGraph_Item6.Click += new EventHandler(mnuGraph_Item6_Click);
			toolStripAnalytics.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuAnalytics_Item1,
				mnuAnalytics_Item2,
				mnuAnalytics_Item3,
				mnuGraph_OptionStrategy,
				toolStripOptions
			});
			toolStripAnalytics.Image = Properties.Resources.Analytics;
			toolStripAnalytics.Name = StringResources.Get(104433);
			toolStripAnalytics.Size = new Size(235, 24);
			toolStripAnalytics.Text = StringResources.Get(104464);
			mnuAnalytics_Item1.Image = Properties.Resources.AnalyticsItem1;
			mnuAnalytics_Item1.Name = StringResources.Get(104477);
			mnuAnalytics_Item1.Size = new Size(207, 24);
			mnuAnalytics_Item1.Text = StringResources.Get(104512);
			mnuAnalytics_Item1.Click += new EventHandler(mnuAnalytics_Item1_Click);
			mnuAnalytics_Item2.Image = Properties.Resources.AnalyticsItem2;
			mnuAnalytics_Item2.Name = StringResources.Get(104531);
			mnuAnalytics_Item2.Size = new Size(207, 24);
			mnuAnalytics_Item2.Text = StringResources.Get(104568);
			mnuAnalytics_Item2.Click += new EventHandler(mnuAnalytics_Item2_Click);
			mnuAnalytics_Item3.Image = Properties.Resources.AnalyticsItem3;
			mnuAnalytics_Item3.Name = StringResources.Get(104589);
			mnuAnalytics_Item3.Size = new Size(207, 24);
			mnuAnalytics_Item3.Text = StringResources.Get(104642);
			mnuAnalytics_Item3.Click += new EventHandler(mnuAnalytics_Item3_Click);
			mnuGraph_OptionStrategy.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuOptionStrategy_Item1,
				mnuOptionStrategy_Item2,
				mnuOptionStrategy_Item3,
				mnuOptionStrategy_Item4,
				mnuOptionStrategy_Item5,
				mnuOptionStrategy_Item6,
				mnuOptionStrategy_Item7,
				mnuOptionStrategy_Item8,
				mnuOptionStrategy_Item9,
				mnuOptionStrategy_Item10,
				mnuOptionStrategy_Item11,
				mnuOptionStrategy_Item12
			});
			mnuGraph_OptionStrategy.Image = Properties.Resources.OptionStrategy;
			mnuGraph_OptionStrategy.Name = StringResources.Get(104681);
			mnuGraph_OptionStrategy.Size = new Size(207, 24);
			mnuGraph_OptionStrategy.Text = StringResources.Get(104726);
			mnuOptionStrategy_Item1.Image = Properties.Resources.OptionStrategy1;
			mnuOptionStrategy_Item1.Name = StringResources.Get(104755);
			mnuOptionStrategy_Item1.Size = new Size(216, 24);
			mnuOptionStrategy_Item1.Text = StringResources.Get(104786);
			mnuOptionStrategy_Item1.Click += new EventHandler(mnuOptionStrategy_Item1_Click);
			mnuOptionStrategy_Item2.Image = Properties.Resources.OptionStrategy2;
			mnuOptionStrategy_Item2.Name = StringResources.Get(104801);
			mnuOptionStrategy_Item2.Size = new Size(216, 24);
			mnuOptionStrategy_Item2.Text = StringResources.Get(104834);
			mnuOptionStrategy_Item2.Click += new EventHandler(mnuOptionStrategy_Item2_Click);
			mnuOptionStrategy_Item3.Image = Properties.Resources.OptionStrategy3;
			mnuOptionStrategy_Item3.Name = StringResources.Get(104851);
			mnuOptionStrategy_Item3.Size = new Size(216, 24);
			mnuOptionStrategy_Item3.Text = StringResources.Get(104882);
			mnuOptionStrategy_Item3.Click += new EventHandler(mnuOptionStrategy_Item3_Click);
			mnuOptionStrategy_Item4.Image = Properties.Resources.OptionStrategy4;
			mnuOptionStrategy_Item4.Name = StringResources.Get(104909);
			mnuOptionStrategy_Item4.Size = new Size(216, 24);
			mnuOptionStrategy_Item4.Text = StringResources.Get(104942);
			mnuOptionStrategy_Item4.Click += new EventHandler(mnuOptionStrategy_Item4_Click);
			mnuOptionStrategy_Item5.Image = Properties.Resources.OptionStrategy5;
			mnuOptionStrategy_Item5.Name = StringResources.Get(104971);
			mnuOptionStrategy_Item5.Size = new Size(216, 24);
			mnuOptionStrategy_Item5.Text = StringResources.Get(105020);
			mnuOptionStrategy_Item5.Click += new EventHandler(mnuOptionStrategy_Item5_Click);
			mnuOptionStrategy_Item6.Image = Properties.Resources.OptionStrategy6;
			mnuOptionStrategy_Item6.Name = StringResources.Get(105051);
			mnuOptionStrategy_Item6.Size = new Size(216, 24);
			mnuOptionStrategy_Item6.Text = StringResources.Get(105102);
			mnuOptionStrategy_Item6.Click += new EventHandler(mnuOptionStrategy_Item6_Click);
			mnuOptionStrategy_Item7.Image = Properties.Resources.OptionStrategy5;
			mnuOptionStrategy_Item7.Name = StringResources.Get(105133);
			mnuOptionStrategy_Item7.Size = new Size(216, 24);
			mnuOptionStrategy_Item7.Text = StringResources.Get(105188);
			mnuOptionStrategy_Item7.Click += new EventHandler(mnuOptionStrategy_Item7_Click);
			mnuOptionStrategy_Item8.Image = Properties.Resources.OptionStrategy6;
			mnuOptionStrategy_Item8.Name = StringResources.Get(105229);
			mnuOptionStrategy_Item8.Size = new Size(216, 24);
			mnuOptionStrategy_Item8.Text = StringResources.Get(105286);
			mnuOptionStrategy_Item8.Click += new EventHandler(mnuOptionStrategy_Item8_Click);
			mnuOptionStrategy_Item9.Image = Properties.Resources.OptionStrategy9;
			mnuOptionStrategy_Item9.Name = StringResources.Get(105329);
			mnuOptionStrategy_Item9.Size = new Size(216, 24);
			mnuOptionStrategy_Item9.Text = StringResources.Get(105356);
			mnuOptionStrategy_Item9.Click += new EventHandler(mnuOptionStrategy_Item9_Click);
			mnuOptionStrategy_Item10.Image = Properties.Resources.OptionStrategy10;
			mnuOptionStrategy_Item10.Name = StringResources.Get(105379);
			mnuOptionStrategy_Item10.Size = new Size(216, 24);
			mnuOptionStrategy_Item10.Text = StringResources.Get(105408);
			mnuOptionStrategy_Item10.Click += new EventHandler(mnuOptionStrategy_Item10_Click);
			mnuOptionStrategy_Item11.Image = Properties.Resources.OptionStrategy11;
			mnuOptionStrategy_Item11.Name = StringResources.Get(105433);
			mnuOptionStrategy_Item11.Size = new Size(216, 24);
			mnuOptionStrategy_Item11.Text = StringResources.Get(105466);
			mnuOptionStrategy_Item11.Click += new EventHandler(mnuOptionStrategy_Item11_Click);
			mnuOptionStrategy_Item12.Image = Properties.Resources.OptionStrategy12;
			mnuOptionStrategy_Item12.Name = StringResources.Get(105501);
			mnuOptionStrategy_Item12.Size = new Size(216, 24);
			mnuOptionStrategy_Item12.Text = StringResources.Get(105536);
			mnuOptionStrategy_Item12.Click += new EventHandler(mnuOptionStrategy_Item12_Click);
			toolStripOptions.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuOptions_Item1,
				mnuOptions_Item2
			});
			toolStripOptions.Name = StringResources.Get(105573);
			toolStripOptions.Size = new Size(207, 24);
			toolStripOptions.Text = StringResources.Get(105616);
			mnuOptions_Item1.Image = Properties.Resources.OptionsItem1;
			mnuOptions_Item1.Name = StringResources.Get(105653);
			mnuOptions_Item1.Size = new Size(181, 24);
			mnuOptions_Item1.Text = StringResources.Get(105690);
			mnuOptions_Item1.Click += new EventHandler(mnuOptions_Item1_Click);
			mnuOptions_Item2.Image = Properties.Resources.OptionsItem2;
			mnuOptions_Item2.Name = StringResources.Get(105723);
			mnuOptions_Item2.Size = new Size(181, 24);
			mnuOptions_Item2.Text = StringResources.Get(105762);
			mnuOptions_Item2.Click += new EventHandler(mnuOptions_Item2_Click);
			mnuGraph_ClearSelection.Image = Properties.Resources.ClearSelection;
			mnuGraph_ClearSelection.Name = StringResources.Get(105797);
			mnuGraph_ClearSelection.Size = new Size(235, 24);
			mnuGraph_ClearSelection.Text = StringResources.Get(105854);
			mnuGraph_ClearSelection.Click += new EventHandler(mnuGraph_ClearSelection_Click);
			mnuGraph_Item7.Image = Properties.Resources.GraphItem7;
			mnuGraph_Item7.Name = StringResources.Get(105897);
			mnuGraph_Item7.Size = new Size(235, 24);
			mnuGraph_Item7.Text = StringResources.Get(105928);
			mnuGraph_Item7.Click += new EventHandler(mnuGraph_Item7_Click);
			mnuSettings.Image = Properties.Resources.Settings;
			mnuSettings.Name = StringResources.Get(105955);
			mnuSettings.Size = new Size(235, 24);
			mnuSettings.Text = StringResources.Get(79093);
			mnuSettings.Click += new EventHandler(mnuSettings_Click);
			toolStripReplayChart.DropDownItems.AddRange(new ToolStripItem[]
			{
				toolStripRecordHistory,
				toolStripPlayback,
				toolStripStopPlayback,
				toolStripReplayTemplate
			});
			toolStripReplayChart.Image = Properties.Resources.ReplayChart;
			toolStripReplayChart.Name = StringResources.Get(105978);
			toolStripReplayChart.Size = new Size(235, 24);
			toolStripReplayChart.Text = StringResources.Get(106023);
			toolStripRecordHistory.Name = StringResources.Get(106062);
			toolStripRecordHistory.Size = new Size(185, 24);
			toolStripRecordHistory.Text = StringResources.Get(5909);
			toolStripRecordHistory.Click += new EventHandler(toolStripRecordHistory_Click);
			toolStripPlayback.Name = StringResources.Get(106095);
			toolStripPlayback.Size = new Size(185, 24);
			toolStripPlayback.Text = StringResources.Get(6188);
			toolStripPlayback.Click += new EventHandler(toolStripPlayback_Click);
			toolStripStopPlayback.Name = StringResources.Get(106128);
			toolStripStopPlayback.Size = new Size(185, 24);
			toolStripStopPlayback.Text = StringResources.Get(106177);
			toolStripStopPlayback.Click += new EventHandler(toolStripStopPlayback_Click);
			toolStripReplayTemplate.Name = StringResources.Get(106210);
			toolStripReplayTemplate.Size = new Size(185, 24);
			toolStripReplayTemplate.Text = StringResources.Get(106259);
			toolStripReplayTemplate.Click += new EventHandler(toolStripReplayTemplate_Click);
			mnuGraph_Item8.Image = Properties.Resources.GraphItem8;
			mnuGraph_Item8.Name = StringResources.Get(106292);
			mnuGraph_Item8.Size = new Size(235, 24);
			mnuGraph_Item8.Text = StringResources.Get(106335);
			mnuGraph_Item8.Click += new EventHandler(mnuGraph_Item8_Click);
			mnuGraph_RectangleBox.Image = Properties.Resources.RectangleBox;
			mnuGraph_RectangleBox.Name = StringResources.Get(106362);
			mnuGraph_RectangleBox.Size = new Size(208, 24);
			mnuGraph_RectangleBox.Text = StringResources.Get(76235);
			mnuGraph_RectangleBox.Click += new EventHandler(mnuGraph_RectangleBox_Click);
			AllowDrop = true;
			AutoScaleMode = AutoScaleMode.Inherit;
			BackColor = Color.Black;
			Controls.Add(txtNote);
			DoubleBuffered = true;
			Name = StringResources.Get(106405);
			Size = new Size(489, 248);
			Click += new EventHandler(GraphContainer_Click);
			ClientSizeChanged += new EventHandler(GraphContainer_ClientSizeChanged);
			DoubleClick += new EventHandler(GraphContainer_DoubleClick);
			DragDrop += new DragEventHandler(GraphContainer_DragDrop);
			DragEnter += new DragEventHandler(GraphContainer_DragEnter);
			Enter += new EventHandler(GraphContainer_Enter);
			KeyDown += new KeyEventHandler(GraphContainer_KeyDown);
			KeyUp += new KeyEventHandler(GraphContainer_KeyUp);
			Leave += new EventHandler(GraphContainer_Leave);
			MouseDown += new MouseEventHandler(GraphContainer_MouseDown);
			MouseEnter += new EventHandler(GraphContainer_MouseEnter);
			MouseLeave += new EventHandler(GraphContainer_MouseLeave);
			MouseMove += new MouseEventHandler(GraphContainer_MouseMove);
			MouseUp += new MouseEventHandler(GraphContainer_MouseUp);
			MouseWheel += new MouseEventHandler(GraphContainer_MouseWheel);
			Resize += new EventHandler(GraphContainer_Resize);
			mnuPopUp.ResumeLayout(false);
			mnuDailyChrtPopup.ResumeLayout(false);
			ResumeLayout(false);
			OIDataTimer = new System.Timers.Timer();
			OIDataTimer.Interval = 180000d;
			OIDataTimer.Elapsed += new System.Timers.ElapsedEventHandler(OIDataTimer_Elapsed);
			OIDataTimer.Start();
			OIDataTimer.AutoReset = false;
		}
	}
}
