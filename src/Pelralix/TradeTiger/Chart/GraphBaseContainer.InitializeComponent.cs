namespace Pelralix.TradeTiger.Chart
{
    partial class GraphBaseContainer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ToolStripDropDownButton tsZoomMain;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphBaseContainer));
            this.tsZoomInSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomOutSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomBoxSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomResetSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDateRangeSub = new System.Windows.Forms.ToolStripMenuItem();
            this.ChartContentContainer = new System.Windows.Forms.ToolStripContainer();
            this.toolStripChartToolsMenuVisible = new System.Windows.Forms.ToolStrip();
            this.tsIntervalMain = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsfivedaySixtyMin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsfivedayThirtyMin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsfivedayFifteenMin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsfivedayFiveMin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDaily = new System.Windows.Forms.ToolStripMenuItem();
            this.customIntervalToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMousePointerMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsChartTypeMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.lineToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.barToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.candleStickToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.heikinAshiToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.renkoToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.enhancedCandleStickChartToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsToolsMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsHideUnHide = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRemoveLinesSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_VerticalLineSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_HorizontalLineSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_TrendLineSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_RetracementLineSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_FreeLineSub = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacciExtensionToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.pitchForkToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_SymbolSub = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_TextSub = new System.Windows.Forms.ToolStripMenuItem();
            this.freeHandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsParallelMain_tsToolsMain = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacci_Fan = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacci_Arc = new System.Windows.Forms.ToolStripMenuItem();
            this.measureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.igniteEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.igniteExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDrawingToolsMain = new System.Windows.Forms.ToolStripButton();
            this.tsStudyMain1 = new System.Windows.Forms.ToolStripSplitButton();
            this.tsRemoveStudySub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsModifyStudySub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsHideUnhideStudySub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRecentFourStudiesSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAllStudiesSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsChartLinkingMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsLinkByNoneSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLinkByScripSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLinkByPeriodSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLinkByExchangeSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsChartBookListMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsOpenChartsub = new System.Windows.Forms.ToolStripMenuItem();
            this.btnChartBookName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tspredefinedMarketWatchToolStripMenuItemSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLastViewd10ScripsSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSavedMarketWatchSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFavoriteStocksSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsNewsSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFNA = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEarnings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCorporateActionEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.tsNewsType = new System.Windows.Forms.ToolStripMenuItem();
            this.tsIPO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFutureCorporateEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.tsChartBookSettingsSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFreeHandMain = new System.Windows.Forms.ToolStripButton();
            this.tsFavoriteMain = new System.Windows.Forms.ToolStripButton();
            this.tsBuySellFromChartMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsEntrySub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsStopLossSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTargetSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDemandZoneSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSupplyZoneSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRemoveIgniteToolsSub = new System.Windows.Forms.ToolStripMenuItem();
            this.tsChangeScripMain = new System.Windows.Forms.ToolStripButton();
            this.tsTextMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSymbolMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRemoveStudyMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomInMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomOutMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomBoxMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsZoomResetMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsModifyStudyMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEnhancedCandleStickMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRenkoMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsHeikinAshiMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCandleStickMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLineMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsBarMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVolumeMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_AddPriceAlertMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.iGLevelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMyAnalysis = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCopyTo = new System.Windows.Forms.ToolStripMenuItem();
            this.stockInvestorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mGInvestorToolStripMenuItem_ = new System.Windows.Forms.ToolStripMenuItem();
            this.mGTraderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interactiveTraderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCurrentMode = new System.Windows.Forms.ToolStripLabel();
            this.tsUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripRemoveToolsMain = new System.Windows.Forms.ToolStripButton();
            this.tsSettingsMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsGeneralSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsToolBarSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTargetMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRemoveToolsMain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPlay = new System.Windows.Forms.ToolStripButton();
            this.tsPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMTM = new System.Windows.Forms.ToolStripLabel();
            this.tsParallelMain = new System.Windows.Forms.ToolStripButton();
            this.tsTrendLineMain = new System.Windows.Forms.ToolStripButton();
            this.tsRetracementLineMain = new System.Windows.Forms.ToolStripButton();
            this.tsFreeLineMain = new System.Windows.Forms.ToolStripButton();
            this.tVerticalLineMain = new System.Windows.Forms.ToolStripButton();
            this.tsHorizontalLineMain = new System.Windows.Forms.ToolStripButton();
            this.tsFibonacciLineMain = new System.Windows.Forms.ToolStripButton();
            this.tsFibonacciFanMain = new System.Windows.Forms.ToolStripButton();
            this.tsFibonacciArcMain = new System.Windows.Forms.ToolStripButton();
            this.tsMeasureToolMain = new System.Windows.Forms.ToolStripButton();
            this.tsIgniteEntry = new System.Windows.Forms.ToolStripButton();
            this.tsIgniteExit = new System.Windows.Forms.ToolStripButton();
            this.tsIGTools = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsGenerateIGCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsUpdateIGCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsGenerateIGLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsUpdateIGLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsGenerateXltCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsUpdateXLTCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsATCOrderReport = new System.Windows.Forms.ToolStripButton();
            this.tsPitchForkMain = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEntryM1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDemandZoneMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSupplyZoneMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsStoplossMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGraph_ScripSummaryM1 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.zoomBox = new System.Windows.Forms.ToolStripButton();
            this.btnZoomReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btn4Charts = new System.Windows.Forms.ToolStripButton();
            this.btn9Charts = new System.Windows.Forms.ToolStripButton();
            this.btn16Charts = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDaily = new System.Windows.Forms.ToolStripButton();
            this.btnZoomIn2 = new System.Windows.Forms.ToolStripButton();
            this.btnZoomOut2 = new System.Windows.Forms.ToolStripButton();
            this.zoomBox2 = new System.Windows.Forms.ToolStripButton();
            this.btnZoomReset2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btn4Charts2 = new System.Windows.Forms.ToolStripButton();
            this.btn9Charts2 = new System.Windows.Forms.ToolStripButton();
            this.btn16Charts2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDaily2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBox2 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            tsZoomMain = new System.Windows.Forms.ToolStripDropDownButton();
            this.ChartContentContainer.TopToolStripPanel.SuspendLayout();
            this.ChartContentContainer.SuspendLayout();
            this.toolStripChartToolsMenuVisible.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsZoomMain
            // 
            tsZoomMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsZoomMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsZoomInSub,
            this.tsZoomOutSub,
            this.tsZoomBoxSub,
            this.tsZoomResetSub,
            this.tsDateRangeSub});
            tsZoomMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom;
            tsZoomMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            tsZoomMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsZoomMain.Name = "tsZoomMain";
            tsZoomMain.Size = new System.Drawing.Size(36, 28);
            tsZoomMain.Tag = "Main";
            tsZoomMain.Text = "Zoom";
            tsZoomMain.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            tsZoomMain.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsZoomInSub
            // 
            this.tsZoomInSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Plus;
            this.tsZoomInSub.Name = "tsZoomInSub";
            this.tsZoomInSub.Size = new System.Drawing.Size(172, 26);
            this.tsZoomInSub.Tag = "Sub";
            this.tsZoomInSub.Text = "Zoom In";
            this.tsZoomInSub.Click += new System.EventHandler(this.tsZoomInMain_Click_1);
            // 
            // tsZoomOutSub
            // 
            this.tsZoomOutSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Subtract;
            this.tsZoomOutSub.Name = "tsZoomOutSub";
            this.tsZoomOutSub.Size = new System.Drawing.Size(172, 26);
            this.tsZoomOutSub.Tag = "Sub";
            this.tsZoomOutSub.Text = "Zoom Out";
            this.tsZoomOutSub.Click += new System.EventHandler(this.tsZoomOutMain_Click);
            // 
            // tsZoomBoxSub
            // 
            this.tsZoomBoxSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Window_100x100;
            this.tsZoomBoxSub.Name = "tsZoomBoxSub";
            this.tsZoomBoxSub.Size = new System.Drawing.Size(172, 26);
            this.tsZoomBoxSub.Tag = "Sub";
            this.tsZoomBoxSub.Text = "Zoom Box";
            this.tsZoomBoxSub.Click += new System.EventHandler(this.tsZoomBoxMain_Click);
            // 
            // tsZoomResetSub
            // 
            this.tsZoomResetSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Reset_100x100;
            this.tsZoomResetSub.Name = "tsZoomResetSub";
            this.tsZoomResetSub.Size = new System.Drawing.Size(172, 26);
            this.tsZoomResetSub.Tag = "Sub";
            this.tsZoomResetSub.Text = "Zoom Reset";
            this.tsZoomResetSub.Click += new System.EventHandler(this.tsZoomResetMain_Click);
            // 
            // tsDateRangeSub
            // 
            this.tsDateRangeSub.Name = "tsDateRangeSub";
            this.tsDateRangeSub.Size = new System.Drawing.Size(172, 26);
            this.tsDateRangeSub.Tag = "Sub";
            this.tsDateRangeSub.Text = "Date Range";
            this.tsDateRangeSub.Click += new System.EventHandler(this.tsDateRangeSub_Click);
            // 
            // ChartContentContainer
            // 
            // 
            // ChartContentContainer.BottomToolStripPanel
            // 
            this.ChartContentContainer.BottomToolStripPanel.BackColor = System.Drawing.Color.Transparent;
            this.ChartContentContainer.BottomToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.BottomToolStripPanel_ControlAdded);
            // 
            // ChartContentContainer.ContentPanel
            // 
            this.ChartContentContainer.ContentPanel.Size = new System.Drawing.Size(825, 219);
            this.ChartContentContainer.ContentPanel.Load += new System.EventHandler(this.ContentPanel_Load);
            this.ChartContentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // ChartContentContainer.LeftToolStripPanel
            // 
            this.ChartContentContainer.LeftToolStripPanel.BackColor = System.Drawing.Color.Transparent;
            this.ChartContentContainer.LeftToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.LeftToolStripPanel_ControlAdded);
            this.ChartContentContainer.Location = new System.Drawing.Point(0, 0);
            this.ChartContentContainer.Name = "ChartContentContainer";
            // 
            // ChartContentContainer.RightToolStripPanel
            // 
            this.ChartContentContainer.RightToolStripPanel.BackColor = System.Drawing.Color.Transparent;
            this.ChartContentContainer.RightToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.RightToolStripPanel_ControlAdded);
            this.ChartContentContainer.Size = new System.Drawing.Size(825, 248);
            this.ChartContentContainer.TabIndex = 0;
            this.ChartContentContainer.Text = "toolStripContainer1";
            // 
            // ChartContentContainer.TopToolStripPanel
            // 
            this.ChartContentContainer.TopToolStripPanel.BackColor = System.Drawing.Color.Transparent;
            this.ChartContentContainer.TopToolStripPanel.Controls.Add(this.toolStripChartToolsMenuVisible);
            this.ChartContentContainer.TopToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.TopToolStripPanel_ControlAdded);
            // 
            // toolStripChartToolsMenuVisible
            // 
            this.toolStripChartToolsMenuVisible.BackColor = System.Drawing.Color.Transparent;
            this.toolStripChartToolsMenuVisible.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripChartToolsMenuVisible.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripChartToolsMenuVisible.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsIntervalMain,
            tsZoomMain,
            this.tsMousePointerMain,
            this.tsChartTypeMain,
            this.tsToolsMain,
            this.tsDrawingToolsMain,
            this.tsStudyMain1,
            this.tsChartLinkingMain,
            this.tsChartBookListMain,
            this.tsFreeHandMain,
            this.tsFavoriteMain,
            this.tsBuySellFromChartMain,
            this.tsChangeScripMain,
            this.tsTextMain,
            this.tsSymbolMain,
            this.tsRemoveStudyMain,
            this.tsZoomInMain,
            this.tsZoomOutMain,
            this.tsZoomBoxMain,
            this.tsZoomResetMain,
            this.tsModifyStudyMain,
            this.tsEnhancedCandleStickMain,
            this.tsRenkoMain,
            this.tsHeikinAshiMain,
            this.tsCandleStickMain,
            this.tsLineMain,
            this.tsBarMain,
            this.mnuVolumeMain,
            this.mnuGraph_AddPriceAlertMain,
            this.tsMode,
            this.tsCurrentMode,
            this.tsUpdate,
            this.toolStripRemoveToolsMain,
            this.tsSettingsMain,
            this.tsTargetMain,
            this.tsRemoveToolsMain,
            this.toolStripSeparator2,
            this.tsPlay,
            this.tsPause,
            this.toolStripSeparator3,
            this.tsMTM,
            this.tsParallelMain,
            this.tsTrendLineMain,
            this.tsRetracementLineMain,
            this.tsFreeLineMain,
            this.tVerticalLineMain,
            this.tsHorizontalLineMain,
            this.tsFibonacciLineMain,
            this.tsFibonacciFanMain,
            this.tsFibonacciArcMain,
            this.tsMeasureToolMain,
            this.tsIgniteEntry,
            this.tsIgniteExit,
            this.tsIGTools,
            this.tsATCOrderReport,
            this.tsPitchForkMain,
            this.toolStripSeparator1,
            this.toolStripSeparator6,
            this.tsEntryM1,
            this.tsDemandZoneMain,
            this.tsSupplyZoneMain,
            this.tsStoplossMain,
            this.mnuGraph_ScripSummaryM1,
            this.btnZoomIn,
            this.btnZoomOut,
            this.zoomBox,
            this.btnZoomReset,
            this.toolStripSeparator7,
            this.btn4Charts,
            this.btn9Charts,
            this.btn16Charts,
            this.toolStripSeparator8,
            this.btnDaily,
            this.btnZoomIn2,
            this.btnZoomOut2,
            this.zoomBox2,
            this.btnZoomReset2,
            this.toolStripSeparator9,
            this.btn4Charts2,
            this.btn9Charts2,
            this.btn16Charts2,
            this.toolStripSeparator10,
            this.btnDaily2});
            this.toolStripChartToolsMenuVisible.Location = new System.Drawing.Point(4, 0);
            this.toolStripChartToolsMenuVisible.Name = "toolStripChartToolsMenuVisible";
            this.toolStripChartToolsMenuVisible.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripChartToolsMenuVisible.Size = new System.Drawing.Size(821, 29);
            this.toolStripChartToolsMenuVisible.TabIndex = 0;
            this.toolStripChartToolsMenuVisible.Text = "toolStrip1";
            this.toolStripChartToolsMenuVisible.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolStripChartToolsMenuVisible_ItemClicked);
            this.toolStripChartToolsMenuVisible.Leave += new System.EventHandler(this.ToolStripChartToolsMenuVisible_Leave);
            this.toolStripChartToolsMenuVisible.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            this.toolStripChartToolsMenuVisible.MouseLeave += new System.EventHandler(this.ToolStripChartToolsMenuVisible_MouseLeave);
            // 
            // tsIntervalMain
            // 
            this.tsIntervalMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsIntervalMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripSeparator5,
            this.toolStripMenuItem2,
            this.tsfivedaySixtyMin,
            this.tsfivedayThirtyMin,
            this.tsfivedayFifteenMin,
            this.tsfivedayFiveMin,
            this.tsDaily,
            this.customIntervalToolStripMenuItemSub});
            this.tsIntervalMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.NewInterval;
            this.tsIntervalMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsIntervalMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsIntervalMain.Name = "tsIntervalMain";
            this.tsIntervalMain.Size = new System.Drawing.Size(41, 28);
            this.tsIntervalMain.Tag = "Main";
            this.tsIntervalMain.Text = "2 day";
            this.tsIntervalMain.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsIntervalMain.ButtonClick += new System.EventHandler(this.tsIntervalMain_ButtonClick);
            this.tsIntervalMain.DropDownOpened += new System.EventHandler(this.tsIntervalMain_DropDownOpened);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.Color.LightGray;
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(183, 28);
            this.toolStripMenuItem1.Tag = "Sub";
            this.toolStripMenuItem1.Text = "Minutes";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(180, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.BackColor = System.Drawing.Color.LightGray;
            this.toolStripMenuItem2.Enabled = false;
            this.toolStripMenuItem2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(183, 28);
            this.toolStripMenuItem2.Tag = "Sub";
            this.toolStripMenuItem2.Text = "Hour";
            // 
            // tsfivedaySixtyMin
            // 
            this.tsfivedaySixtyMin.Name = "tsfivedaySixtyMin";
            this.tsfivedaySixtyMin.Size = new System.Drawing.Size(183, 28);
            this.tsfivedaySixtyMin.Text = "5 Days 60 Min";
            // 
            // tsfivedayThirtyMin
            // 
            this.tsfivedayThirtyMin.Name = "tsfivedayThirtyMin";
            this.tsfivedayThirtyMin.Size = new System.Drawing.Size(183, 28);
            this.tsfivedayThirtyMin.Text = "5 Days 30 Min";
            // 
            // tsfivedayFifteenMin
            // 
            this.tsfivedayFifteenMin.Name = "tsfivedayFifteenMin";
            this.tsfivedayFifteenMin.Size = new System.Drawing.Size(183, 28);
            this.tsfivedayFifteenMin.Text = "5 Days  15 Min";
            // 
            // tsfivedayFiveMin
            // 
            this.tsfivedayFiveMin.Name = "tsfivedayFiveMin";
            this.tsfivedayFiveMin.Size = new System.Drawing.Size(183, 28);
            this.tsfivedayFiveMin.Text = "5 Days  5 Min";
            // 
            // tsDaily
            // 
            this.tsDaily.Name = "tsDaily";
            this.tsDaily.Size = new System.Drawing.Size(183, 28);
            this.tsDaily.Text = "Daily";
            // 
            // customIntervalToolStripMenuItemSub
            // 
            this.customIntervalToolStripMenuItemSub.Name = "customIntervalToolStripMenuItemSub";
            this.customIntervalToolStripMenuItemSub.Size = new System.Drawing.Size(183, 28);
            this.customIntervalToolStripMenuItemSub.Tag = "Sub";
            this.customIntervalToolStripMenuItemSub.Text = "Custom...";
            // 
            // tsMousePointerMain
            // 
            this.tsMousePointerMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMousePointerMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Point;
            this.tsMousePointerMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsMousePointerMain.Name = "tsMousePointerMain";
            this.tsMousePointerMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsMousePointerMain.Size = new System.Drawing.Size(36, 31);
            this.tsMousePointerMain.Tag = "Main";
            this.tsMousePointerMain.Text = "Mouse Tool";
            this.tsMousePointerMain.ToolTipText = "Mouse Tool";
            this.tsMousePointerMain.Click += new System.EventHandler(this.tsMousePointerMain_Click);
            this.tsMousePointerMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsMousePointerMain_MouseDown);
            // 
            // tsChartTypeMain
            // 
            this.tsChartTypeMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsChartTypeMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineToolStripMenuItemSub,
            this.barToolStripMenuItemSub,
            this.candleStickToolStripMenuItemSub,
            this.heikinAshiToolStripMenuItemSub,
            this.renkoToolStripMenuItemSub,
            this.enhancedCandleStickChartToolStripMenuItemSub});
            this.tsChartTypeMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Candle_Stick_36;
            this.tsChartTypeMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsChartTypeMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsChartTypeMain.Name = "tsChartTypeMain";
            this.tsChartTypeMain.Size = new System.Drawing.Size(36, 28);
            this.tsChartTypeMain.Tag = "Main";
            this.tsChartTypeMain.Text = "tsChartTypeMain";
            this.tsChartTypeMain.ToolTipText = "Chart Type";
            // 
            // lineToolStripMenuItemSub
            // 
            this.lineToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Line_36;
            this.lineToolStripMenuItemSub.Name = "lineToolStripMenuItemSub";
            this.lineToolStripMenuItemSub.Size = new System.Drawing.Size(276, 26);
            this.lineToolStripMenuItemSub.Tag = "Sub";
            this.lineToolStripMenuItemSub.Text = "Line Chart";
            this.lineToolStripMenuItemSub.Click += new System.EventHandler(this.lineToolStripMenuItemSub_Click);
            // 
            // barToolStripMenuItemSub
            // 
            this.barToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Bar_36;
            this.barToolStripMenuItemSub.Name = "barToolStripMenuItemSub";
            this.barToolStripMenuItemSub.Size = new System.Drawing.Size(276, 26);
            this.barToolStripMenuItemSub.Tag = "Sub";
            this.barToolStripMenuItemSub.Text = "Bar Chart";
            this.barToolStripMenuItemSub.Click += new System.EventHandler(this.barToolStripMenuItemSub_Click);
            // 
            // candleStickToolStripMenuItemSub
            // 
            this.candleStickToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Candle_STICK_52x80;
            this.candleStickToolStripMenuItemSub.Name = "candleStickToolStripMenuItemSub";
            this.candleStickToolStripMenuItemSub.Size = new System.Drawing.Size(276, 26);
            this.candleStickToolStripMenuItemSub.Tag = "Sub";
            this.candleStickToolStripMenuItemSub.Text = "&Candle Stick";
            this.candleStickToolStripMenuItemSub.Click += new System.EventHandler(this.candleStickToolStripMenuItemSub_Click);
            // 
            // heikinAshiToolStripMenuItemSub
            // 
            this.heikinAshiToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.HiekinAshi_36;
            this.heikinAshiToolStripMenuItemSub.Name = "heikinAshiToolStripMenuItemSub";
            this.heikinAshiToolStripMenuItemSub.Size = new System.Drawing.Size(276, 26);
            this.heikinAshiToolStripMenuItemSub.Tag = "Sub";
            this.heikinAshiToolStripMenuItemSub.Text = "Heikin Ashi";
            this.heikinAshiToolStripMenuItemSub.Click += new System.EventHandler(this.heikinAshiToolStripMenuItemSub_Click);
            // 
            // renkoToolStripMenuItemSub
            // 
            this.renkoToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Renko_Chart;
            this.renkoToolStripMenuItemSub.Name = "renkoToolStripMenuItemSub";
            this.renkoToolStripMenuItemSub.Size = new System.Drawing.Size(276, 26);
            this.renkoToolStripMenuItemSub.Tag = "Sub";
            this.renkoToolStripMenuItemSub.Text = "&Renko";
            this.renkoToolStripMenuItemSub.Click += new System.EventHandler(this.renkoToolStripMenuItemSub_Click);
            // 
            // enhancedCandleStickChartToolStripMenuItemSub
            // 
            this.enhancedCandleStickChartToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.ECS_36;
            this.enhancedCandleStickChartToolStripMenuItemSub.Name = "enhancedCandleStickChartToolStripMenuItemSub";
            this.enhancedCandleStickChartToolStripMenuItemSub.Size = new System.Drawing.Size(276, 26);
            this.enhancedCandleStickChartToolStripMenuItemSub.Text = "Enhanced Candle Stick Chart";
            this.enhancedCandleStickChartToolStripMenuItemSub.Click += new System.EventHandler(this.enhancedCandleStickChartToolStripMenuItemSub_Click);
            // 
            // tsToolsMain
            // 
            this.tsToolsMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsToolsMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsHideUnHide,
            this.tsRemoveLinesSub,
            this.mnuGraph_VerticalLineSub,
            this.mnuGraph_HorizontalLineSub,
            this.mnuGraph_TrendLineSub,
            this.mnuGraph_RetracementLineSub,
            this.mnuGraph_FreeLineSub,
            this.fibonacciExtensionToolStripMenuItemSub,
            this.pitchForkToolStripMenuItemSub,
            this.mnuGraph_SymbolSub,
            this.mnuGraph_TextSub,
            this.freeHandToolStripMenuItem,
            this.tsParallelMain_tsToolsMain,
            this.fibonacci_Fan,
            this.fibonacci_Arc,
            this.measureToolStripMenuItem,
            this.igniteEntryToolStripMenuItem,
            this.igniteExitToolStripMenuItem});
            this.tsToolsMain.ForeColor = System.Drawing.Color.Black;
            this.tsToolsMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Tools;
            this.tsToolsMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsToolsMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsToolsMain.Name = "tsToolsMain";
            this.tsToolsMain.Size = new System.Drawing.Size(36, 28);
            this.tsToolsMain.Tag = "Main";
            this.tsToolsMain.Text = "Tools";
            this.tsToolsMain.ToolTipText = "Tools";
            this.tsToolsMain.DropDownOpened += new System.EventHandler(this.tsToolsMain_DropDownOpened);
            this.tsToolsMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsHideUnHide
            // 
            this.tsHideUnHide.Name = "tsHideUnHide";
            this.tsHideUnHide.Size = new System.Drawing.Size(219, 26);
            this.tsHideUnHide.Text = "Hide & Unhide";
            this.tsHideUnHide.Click += new System.EventHandler(this.tsHideUnHide_Click_1);
            // 
            // tsRemoveLinesSub
            // 
            this.tsRemoveLinesSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Remove_Line_36;
            this.tsRemoveLinesSub.Name = "tsRemoveLinesSub";
            this.tsRemoveLinesSub.Size = new System.Drawing.Size(219, 26);
            this.tsRemoveLinesSub.Text = "Remove Drawings";
            this.tsRemoveLinesSub.Click += new System.EventHandler(this.removeLinesToolStripMenuItem_Click);
            // 
            // mnuGraph_VerticalLineSub
            // 
            this.mnuGraph_VerticalLineSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.V_Line;
            this.mnuGraph_VerticalLineSub.Name = "mnuGraph_VerticalLineSub";
            this.mnuGraph_VerticalLineSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_VerticalLineSub.Text = "Vertical Line";
            this.mnuGraph_VerticalLineSub.Click += new System.EventHandler(this.mnuGraph_VerticalLineSub_Click);
            // 
            // mnuGraph_HorizontalLineSub
            // 
            this.mnuGraph_HorizontalLineSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.HorizontalLine_36;
            this.mnuGraph_HorizontalLineSub.Name = "mnuGraph_HorizontalLineSub";
            this.mnuGraph_HorizontalLineSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_HorizontalLineSub.Text = "Horizontal Line";
            this.mnuGraph_HorizontalLineSub.Click += new System.EventHandler(this.mnuGraph_HorizontalLineSub_Click);
            // 
            // mnuGraph_TrendLineSub
            // 
            this.mnuGraph_TrendLineSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Trend_36;
            this.mnuGraph_TrendLineSub.Name = "mnuGraph_TrendLineSub";
            this.mnuGraph_TrendLineSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_TrendLineSub.Text = "Trend Line";
            this.mnuGraph_TrendLineSub.Click += new System.EventHandler(this.mnuGraph_TrendLineSub_Click);
            // 
            // mnuGraph_RetracementLineSub
            // 
            this.mnuGraph_RetracementLineSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Retracement_36;
            this.mnuGraph_RetracementLineSub.Name = "mnuGraph_RetracementLineSub";
            this.mnuGraph_RetracementLineSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_RetracementLineSub.Text = "Retracement Line";
            this.mnuGraph_RetracementLineSub.Click += new System.EventHandler(this.mnuGraph_RetracementLineSub_Click);
            // 
            // mnuGraph_FreeLineSub
            // 
            this.mnuGraph_FreeLineSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.FreeLine_36;
            this.mnuGraph_FreeLineSub.Name = "mnuGraph_FreeLineSub";
            this.mnuGraph_FreeLineSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_FreeLineSub.Text = "Free Line";
            this.mnuGraph_FreeLineSub.Click += new System.EventHandler(this.mnuGraph_FreeLineSub_Click);
            // 
            // fibonacciExtensionToolStripMenuItemSub
            // 
            this.fibonacciExtensionToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fib_Extension_36;
            this.fibonacciExtensionToolStripMenuItemSub.Name = "fibonacciExtensionToolStripMenuItemSub";
            this.fibonacciExtensionToolStripMenuItemSub.Size = new System.Drawing.Size(219, 26);
            this.fibonacciExtensionToolStripMenuItemSub.Text = "Fibonacci &Extension";
            this.fibonacciExtensionToolStripMenuItemSub.Click += new System.EventHandler(this.fibonacciExtensionToolStripMenuItemSub_Click);
            // 
            // pitchForkToolStripMenuItemSub
            // 
            this.pitchForkToolStripMenuItemSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.pitchfork_30;
            this.pitchForkToolStripMenuItemSub.Name = "pitchForkToolStripMenuItemSub";
            this.pitchForkToolStripMenuItemSub.Size = new System.Drawing.Size(219, 26);
            this.pitchForkToolStripMenuItemSub.Text = "Pitchfork";
            this.pitchForkToolStripMenuItemSub.Click += new System.EventHandler(this.pitchForkToolStripMenuItemSub_Click);
            // 
            // mnuGraph_SymbolSub
            // 
            this.mnuGraph_SymbolSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Symbol;
            this.mnuGraph_SymbolSub.Name = "mnuGraph_SymbolSub";
            this.mnuGraph_SymbolSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_SymbolSub.Text = "Symbol";
            this.mnuGraph_SymbolSub.Click += new System.EventHandler(this.mnuGraph_SymbolSub_Click);
            // 
            // mnuGraph_TextSub
            // 
            this.mnuGraph_TextSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Text_36;
            this.mnuGraph_TextSub.Name = "mnuGraph_TextSub";
            this.mnuGraph_TextSub.Size = new System.Drawing.Size(219, 26);
            this.mnuGraph_TextSub.Text = "Text";
            this.mnuGraph_TextSub.Click += new System.EventHandler(this.mnuGraph_Text_Click);
            // 
            // freeHandToolStripMenuItem
            // 
            this.freeHandToolStripMenuItem.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.FreeHand;
            this.freeHandToolStripMenuItem.Name = "freeHandToolStripMenuItem";
            this.freeHandToolStripMenuItem.Size = new System.Drawing.Size(219, 26);
            this.freeHandToolStripMenuItem.Text = "FreeHand";
            this.freeHandToolStripMenuItem.Click += new System.EventHandler(this.freeHandToolStripMenuItem_Click);
            // 
            // tsParallelMain_tsToolsMain
            // 
            this.tsParallelMain_tsToolsMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.ParallelLines_36;
            this.tsParallelMain_tsToolsMain.Name = "tsParallelMain_tsToolsMain";
            this.tsParallelMain_tsToolsMain.Size = new System.Drawing.Size(219, 26);
            this.tsParallelMain_tsToolsMain.Text = "Parallel Lines";
            this.tsParallelMain_tsToolsMain.Click += new System.EventHandler(this.tsParallelMain_tsToolsMain_Click);
            this.tsParallelMain_tsToolsMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // fibonacci_Fan
            // 
            this.fibonacci_Fan.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fibonacci_Fan;
            this.fibonacci_Fan.Name = "fibonacci_Fan";
            this.fibonacci_Fan.Size = new System.Drawing.Size(219, 26);
            this.fibonacci_Fan.Text = "Fibonacci Fan";
            this.fibonacci_Fan.Click += new System.EventHandler(this.fibonacci_Fan_Click);
            // 
            // fibonacci_Arc
            // 
            this.fibonacci_Arc.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fibonacci_Arc;
            this.fibonacci_Arc.Name = "fibonacci_Arc";
            this.fibonacci_Arc.Size = new System.Drawing.Size(219, 26);
            this.fibonacci_Arc.Text = "Fibonacci Arc";
            this.fibonacci_Arc.Click += new System.EventHandler(this.fibonacci_Arc_Click);
            // 
            // measureToolStripMenuItem
            // 
            this.measureToolStripMenuItem.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Measure;
            this.measureToolStripMenuItem.Name = "measureToolStripMenuItem";
            this.measureToolStripMenuItem.Size = new System.Drawing.Size(219, 26);
            this.measureToolStripMenuItem.Text = "Measure";
            this.measureToolStripMenuItem.Click += new System.EventHandler(this.measureToolStripMenuItem_Click);
            // 
            // igniteEntryToolStripMenuItem
            // 
            this.igniteEntryToolStripMenuItem.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fibonacci_Extension1;
            this.igniteEntryToolStripMenuItem.Name = "igniteEntryToolStripMenuItem";
            this.igniteEntryToolStripMenuItem.Size = new System.Drawing.Size(219, 26);
            this.igniteEntryToolStripMenuItem.Text = "Ignite";
            this.igniteEntryToolStripMenuItem.Click += new System.EventHandler(this.igniteEntryToolStripMenuItem_Click);
            // 
            // igniteExitToolStripMenuItem
            // 
            this.igniteExitToolStripMenuItem.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Indi_26x26;
            this.igniteExitToolStripMenuItem.Name = "igniteExitToolStripMenuItem";
            this.igniteExitToolStripMenuItem.Size = new System.Drawing.Size(219, 26);
            this.igniteExitToolStripMenuItem.Text = "Ignite Exit";
            this.igniteExitToolStripMenuItem.Click += new System.EventHandler(this.measureIgniteExitToolStripMenuItem_Click);
            // 
            // tsDrawingToolsMain
            // 
            this.tsDrawingToolsMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDrawingToolsMain.Image = ((System.Drawing.Image)(resources.GetObject("tsDrawingToolsMain.Image")));
            this.tsDrawingToolsMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDrawingToolsMain.Name = "tsDrawingToolsMain";
            this.tsDrawingToolsMain.Size = new System.Drawing.Size(29, 26);
            this.tsDrawingToolsMain.Tag = "Main";
            this.tsDrawingToolsMain.Text = "Drawing Tools";
            this.tsDrawingToolsMain.Click += new System.EventHandler(this.tsDrawingToolsMain_Click);
            // 
            // tsStudyMain1
            // 
            this.tsStudyMain1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStudyMain1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRemoveStudySub,
            this.tsModifyStudySub,
            this.tsHideUnhideStudySub,
            this.tsRecentFourStudiesSub,
            this.tsAllStudiesSub});
            this.tsStudyMain1.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Indicator_36;
            this.tsStudyMain1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsStudyMain1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStudyMain1.Name = "tsStudyMain1";
            this.tsStudyMain1.Size = new System.Drawing.Size(41, 28);
            this.tsStudyMain1.Tag = "Main";
            this.tsStudyMain1.Text = "tsDownButton1";
            this.tsStudyMain1.ButtonClick += new System.EventHandler(this.tsStudyMain1_ButtonClick);
            this.tsStudyMain1.DropDownOpened += new System.EventHandler(this.tsStudyMain1_DropDownOpened);
            // 
            // tsRemoveStudySub
            // 
            this.tsRemoveStudySub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Indicator_Remove;
            this.tsRemoveStudySub.Name = "tsRemoveStudySub";
            this.tsRemoveStudySub.Size = new System.Drawing.Size(218, 26);
            this.tsRemoveStudySub.Tag = "Sub";
            this.tsRemoveStudySub.Text = "Remove Study";
            this.tsRemoveStudySub.Click += new System.EventHandler(this.tsRemoveStudySub_Click_1);
            // 
            // tsModifyStudySub
            // 
            this.tsModifyStudySub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Study_Property;
            this.tsModifyStudySub.Name = "tsModifyStudySub";
            this.tsModifyStudySub.Size = new System.Drawing.Size(218, 26);
            this.tsModifyStudySub.Tag = "Sub";
            this.tsModifyStudySub.Text = "Modify Study";
            this.tsModifyStudySub.Click += new System.EventHandler(this.tsModifyStudySub_Click_1);
            // 
            // tsHideUnhideStudySub
            // 
            this.tsHideUnhideStudySub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Hide_Unhide_Study;
            this.tsHideUnhideStudySub.Name = "tsHideUnhideStudySub";
            this.tsHideUnhideStudySub.Size = new System.Drawing.Size(218, 26);
            this.tsHideUnhideStudySub.Tag = "Sub";
            this.tsHideUnhideStudySub.Text = "Hide/Unhide Study";
            this.tsHideUnhideStudySub.Click += new System.EventHandler(this.tsHideUnhideStudySub_Click);
            // 
            // tsRecentFourStudiesSub
            // 
            this.tsRecentFourStudiesSub.Name = "tsRecentFourStudiesSub";
            this.tsRecentFourStudiesSub.Size = new System.Drawing.Size(218, 26);
            this.tsRecentFourStudiesSub.Tag = "Sub";
            this.tsRecentFourStudiesSub.Text = "Recent Four Studies";
            this.tsRecentFourStudiesSub.DropDownOpened += new System.EventHandler(this.tsRecentFourStudiesSub_DropDownOpened);
            // 
            // tsAllStudiesSub
            // 
            this.tsAllStudiesSub.BackColor = System.Drawing.Color.Transparent;
            this.tsAllStudiesSub.Name = "tsAllStudiesSub";
            this.tsAllStudiesSub.Size = new System.Drawing.Size(218, 26);
            this.tsAllStudiesSub.Tag = "Sub";
            this.tsAllStudiesSub.Text = "All Studies";
            this.tsAllStudiesSub.DropDownOpened += new System.EventHandler(this.tsAllStudiesSub_DropDownOpened);
            // 
            // tsChartLinkingMain
            // 
            this.tsChartLinkingMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsChartLinkingMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLinkByNoneSub,
            this.tsLinkByScripSub,
            this.tsLinkByPeriodSub,
            this.tsLinkByExchangeSub});
            this.tsChartLinkingMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.link;
            this.tsChartLinkingMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsChartLinkingMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsChartLinkingMain.Name = "tsChartLinkingMain";
            this.tsChartLinkingMain.Size = new System.Drawing.Size(36, 28);
            this.tsChartLinkingMain.Tag = "Main";
            this.tsChartLinkingMain.Text = "Interval Linking";
            this.tsChartLinkingMain.DropDownOpened += new System.EventHandler(this.tsChartLinkingMain_DropDownOpened);
            // 
            // tsLinkByNoneSub
            // 
            this.tsLinkByNoneSub.Name = "tsLinkByNoneSub";
            this.tsLinkByNoneSub.Size = new System.Drawing.Size(155, 26);
            this.tsLinkByNoneSub.Tag = "Sub";
            this.tsLinkByNoneSub.Text = "Link By None";
            this.tsLinkByNoneSub.Click += new System.EventHandler(this.tsLinkByNoneSub_Click);
            // 
            // tsLinkByScripSub
            // 
            this.tsLinkByScripSub.Name = "tsLinkByScripSub";
            this.tsLinkByScripSub.Size = new System.Drawing.Size(155, 26);
            this.tsLinkByScripSub.Tag = "Sub";
            this.tsLinkByScripSub.Text = "Link  By Scrip";
            this.tsLinkByScripSub.Click += new System.EventHandler(this.tsLinkByScripSub_Click);
            // 
            // tsLinkByPeriodSub
            // 
            this.tsLinkByPeriodSub.Name = "tsLinkByPeriodSub";
            this.tsLinkByPeriodSub.Size = new System.Drawing.Size(155, 26);
            this.tsLinkByPeriodSub.Tag = "Sub";
            this.tsLinkByPeriodSub.Text = "Link By Period";
            this.tsLinkByPeriodSub.Click += new System.EventHandler(this.tsLinkByPeriodSub_Click);
            // 
            // tsLinkByExchangeSub
            // 
            this.tsLinkByExchangeSub.Name = "tsLinkByExchangeSub";
            this.tsLinkByExchangeSub.Size = new System.Drawing.Size(155, 26);
            this.tsLinkByExchangeSub.Tag = "Sub";
            this.tsLinkByExchangeSub.Text = "Link By Exchange";
            this.tsLinkByExchangeSub.Click += new System.EventHandler(this.tsLinkByExchangeSub_Click);
            // 
            // tsChartBookListMain
            // 
            this.tsChartBookListMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsChartBookListMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsOpenChartsub,
            this.btnChartBookName,
            this.toolStripSeparator4,
            this.tspredefinedMarketWatchToolStripMenuItemSub,
            this.tsLastViewd10ScripsSub,
            this.tsSavedMarketWatchSub,
            this.tsFavoriteStocksSub,
            this.tsNewsSub,
            this.tsChartBookSettingsSub});
            this.tsChartBookListMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Chart;
            this.tsChartBookListMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsChartBookListMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsChartBookListMain.Name = "tsChartBookListMain";
            this.tsChartBookListMain.Size = new System.Drawing.Size(36, 28);
            this.tsChartBookListMain.Tag = "Main";
            this.tsChartBookListMain.Text = "Chart Book Setting";
            this.tsChartBookListMain.ToolTipText = "Chart Book Setting";
            this.tsChartBookListMain.DropDownOpened += new System.EventHandler(this.tsChartBookList_DropDownOpened);
            this.tsChartBookListMain.Click += new System.EventHandler(this.tsChartBookListMain_Click);
            this.tsChartBookListMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsBuy_MouseDown);
            // 
            // tsOpenChartsub
            // 
            this.tsOpenChartsub.BackColor = System.Drawing.Color.White;
            this.tsOpenChartsub.Enabled = false;
            this.tsOpenChartsub.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsOpenChartsub.Name = "tsOpenChartsub";
            this.tsOpenChartsub.Size = new System.Drawing.Size(259, 28);
            this.tsOpenChartsub.Tag = "Sub";
            this.tsOpenChartsub.Text = "Open Chart Book";
            // 
            // btnChartBookName
            // 
            this.btnChartBookName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnChartBookName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChartBookName.Name = "btnChartBookName";
            this.btnChartBookName.Size = new System.Drawing.Size(259, 28);
            this.btnChartBookName.Tag = "Sub";
            this.btnChartBookName.Text = "ChartBook";
            this.btnChartBookName.Click += new System.EventHandler(this.btnChartBookName_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(256, 6);
            // 
            // tspredefinedMarketWatchToolStripMenuItemSub
            // 
            this.tspredefinedMarketWatchToolStripMenuItemSub.Name = "tspredefinedMarketWatchToolStripMenuItemSub";
            this.tspredefinedMarketWatchToolStripMenuItemSub.Size = new System.Drawing.Size(259, 28);
            this.tspredefinedMarketWatchToolStripMenuItemSub.Tag = "Sub";
            this.tspredefinedMarketWatchToolStripMenuItemSub.Text = "Pre Defined Market Watch";
            // 
            // tsLastViewd10ScripsSub
            // 
            this.tsLastViewd10ScripsSub.Name = "tsLastViewd10ScripsSub";
            this.tsLastViewd10ScripsSub.Size = new System.Drawing.Size(259, 28);
            this.tsLastViewd10ScripsSub.Tag = "Sub";
            this.tsLastViewd10ScripsSub.Text = "Last Viewed 10 Scrips";
            this.tsLastViewd10ScripsSub.Click += new System.EventHandler(this.tsLastViewd10Scrips_Click);
            // 
            // tsSavedMarketWatchSub
            // 
            this.tsSavedMarketWatchSub.Name = "tsSavedMarketWatchSub";
            this.tsSavedMarketWatchSub.Size = new System.Drawing.Size(259, 28);
            this.tsSavedMarketWatchSub.Tag = "Sub";
            this.tsSavedMarketWatchSub.Text = "Saved Market Watch";
            // 
            // tsFavoriteStocksSub
            // 
            this.tsFavoriteStocksSub.Name = "tsFavoriteStocksSub";
            this.tsFavoriteStocksSub.Size = new System.Drawing.Size(259, 28);
            this.tsFavoriteStocksSub.Tag = "Sub";
            this.tsFavoriteStocksSub.Text = "Favorite Stocks";
            this.tsFavoriteStocksSub.Click += new System.EventHandler(this.tsFavoriteStocksSub_Click);
            // 
            // tsNewsSub
            // 
            this.tsNewsSub.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFNA,
            this.tsEarnings,
            this.tsCorporateActionEvents,
            this.tsNewsType,
            this.tsIPO,
            this.tsFutureCorporateEvents});
            this.tsNewsSub.Name = "tsNewsSub";
            this.tsNewsSub.Size = new System.Drawing.Size(259, 28);
            this.tsNewsSub.Tag = "Sub";
            this.tsNewsSub.Text = "News";
            this.tsNewsSub.Visible = false;
            // 
            // tsFNA
            // 
            this.tsFNA.Name = "tsFNA";
            this.tsFNA.Size = new System.Drawing.Size(252, 26);
            this.tsFNA.Text = "Financial Numbers & Analysis";
            this.tsFNA.Click += new System.EventHandler(this.tsFNA_Click);
            // 
            // tsEarnings
            // 
            this.tsEarnings.Name = "tsEarnings";
            this.tsEarnings.Size = new System.Drawing.Size(252, 26);
            this.tsEarnings.Text = "Earnings";
            this.tsEarnings.Click += new System.EventHandler(this.tsEarnings_Click);
            // 
            // tsCorporateActionEvents
            // 
            this.tsCorporateActionEvents.Name = "tsCorporateActionEvents";
            this.tsCorporateActionEvents.Size = new System.Drawing.Size(252, 26);
            this.tsCorporateActionEvents.Text = "Corporate Action Events";
            this.tsCorporateActionEvents.Click += new System.EventHandler(this.tsCorporateActionEvents_Click);
            // 
            // tsNewsType
            // 
            this.tsNewsType.Name = "tsNewsType";
            this.tsNewsType.Size = new System.Drawing.Size(252, 26);
            this.tsNewsType.Text = "News";
            this.tsNewsType.Click += new System.EventHandler(this.tsNewsType_Click);
            // 
            // tsIPO
            // 
            this.tsIPO.Name = "tsIPO";
            this.tsIPO.Size = new System.Drawing.Size(252, 26);
            this.tsIPO.Text = "IPO";
            this.tsIPO.Click += new System.EventHandler(this.tsIPO_Click);
            // 
            // tsFutureCorporateEvents
            // 
            this.tsFutureCorporateEvents.Name = "tsFutureCorporateEvents";
            this.tsFutureCorporateEvents.Size = new System.Drawing.Size(252, 26);
            this.tsFutureCorporateEvents.Text = "Future Corporate Events";
            this.tsFutureCorporateEvents.Click += new System.EventHandler(this.tsFutureCorporateEvents_Click);
            // 
            // tsChartBookSettingsSub
            // 
            this.tsChartBookSettingsSub.Name = "tsChartBookSettingsSub";
            this.tsChartBookSettingsSub.Size = new System.Drawing.Size(259, 28);
            this.tsChartBookSettingsSub.Tag = "Sub";
            this.tsChartBookSettingsSub.Text = "Chart Book Settings";
            this.tsChartBookSettingsSub.Click += new System.EventHandler(this.tsChartBookSettingsSub_Click);
            // 
            // tsFreeHandMain
            // 
            this.tsFreeHandMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFreeHandMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.FreeHand;
            this.tsFreeHandMain.Name = "tsFreeHandMain";
            this.tsFreeHandMain.Size = new System.Drawing.Size(36, 31);
            this.tsFreeHandMain.Tag = "Main";
            this.tsFreeHandMain.Text = "FreeHand";
            this.tsFreeHandMain.ToolTipText = "FreeHand";
            this.tsFreeHandMain.Click += new System.EventHandler(this.freeHandToolStripMenuItem_Click);
            // 
            // tsFavoriteMain
            // 
            this.tsFavoriteMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavoriteMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Favorites;
            this.tsFavoriteMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsFavoriteMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavoriteMain.Name = "tsFavoriteMain";
            this.tsFavoriteMain.Size = new System.Drawing.Size(29, 28);
            this.tsFavoriteMain.Tag = "Main";
            this.tsFavoriteMain.Text = "tsFavoriteMain";
            this.tsFavoriteMain.ToolTipText = "Favorite Stock List";
            this.tsFavoriteMain.Click += new System.EventHandler(this.tsFavoriteMain_Click);
            // 
            // tsBuySellFromChartMain
            // 
            this.tsBuySellFromChartMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBuySellFromChartMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEntrySub,
            this.tsStopLossSub,
            this.tsTargetSub,
            this.tsDemandZoneSub,
            this.tsSupplyZoneSub,
            this.tsRemoveIgniteToolsSub});
            this.tsBuySellFromChartMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Place_OrderPick;
            this.tsBuySellFromChartMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsBuySellFromChartMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBuySellFromChartMain.Name = "tsBuySellFromChartMain";
            this.tsBuySellFromChartMain.Size = new System.Drawing.Size(36, 28);
            this.tsBuySellFromChartMain.Tag = "Main";
            this.tsBuySellFromChartMain.Text = "Targets";
            this.tsBuySellFromChartMain.ToolTipText = "Targets";
            // 
            // tsEntrySub
            // 
            this.tsEntrySub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Entry;
            this.tsEntrySub.Name = "tsEntrySub";
            this.tsEntrySub.Size = new System.Drawing.Size(227, 26);
            this.tsEntrySub.Tag = "Sub";
            this.tsEntrySub.Text = "Entry";
            this.tsEntrySub.ToolTipText = "Entry";
            this.tsEntrySub.Click += new System.EventHandler(this.tsEntry_Click);
            // 
            // tsStopLossSub
            // 
            this.tsStopLossSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.StopLoss;
            this.tsStopLossSub.Name = "tsStopLossSub";
            this.tsStopLossSub.Size = new System.Drawing.Size(227, 26);
            this.tsStopLossSub.Tag = "Sub";
            this.tsStopLossSub.Text = "Stop Loss";
            this.tsStopLossSub.ToolTipText = "Stop Loss";
            this.tsStopLossSub.Click += new System.EventHandler(this.tsStopLoss_Click);
            // 
            // tsTargetSub
            // 
            this.tsTargetSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Target;
            this.tsTargetSub.Name = "tsTargetSub";
            this.tsTargetSub.Size = new System.Drawing.Size(227, 26);
            this.tsTargetSub.Tag = "Sub";
            this.tsTargetSub.Text = "Target";
            this.tsTargetSub.ToolTipText = "Target";
            this.tsTargetSub.Click += new System.EventHandler(this.tsTarget_Click);
            // 
            // tsDemandZoneSub
            // 
            this.tsDemandZoneSub.Font = new System.Drawing.Font("Arial", 9F);
            this.tsDemandZoneSub.ForeColor = System.Drawing.Color.Black;
            this.tsDemandZoneSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.DemandZone;
            this.tsDemandZoneSub.Name = "tsDemandZoneSub";
            this.tsDemandZoneSub.Size = new System.Drawing.Size(227, 26);
            this.tsDemandZoneSub.Tag = "Sub";
            this.tsDemandZoneSub.Text = "Demand Zone";
            this.tsDemandZoneSub.ToolTipText = "Demand Zone";
            this.tsDemandZoneSub.Click += new System.EventHandler(this.tsDemandZone_Click);
            // 
            // tsSupplyZoneSub
            // 
            this.tsSupplyZoneSub.ForeColor = System.Drawing.Color.Black;
            this.tsSupplyZoneSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.SupplyZone;
            this.tsSupplyZoneSub.Name = "tsSupplyZoneSub";
            this.tsSupplyZoneSub.Size = new System.Drawing.Size(227, 26);
            this.tsSupplyZoneSub.Tag = "Sub";
            this.tsSupplyZoneSub.Text = "Supply Zone";
            this.tsSupplyZoneSub.ToolTipText = "Supply Zone";
            this.tsSupplyZoneSub.Click += new System.EventHandler(this.tsSupplyZone_Click);
            // 
            // tsRemoveIgniteToolsSub
            // 
            this.tsRemoveIgniteToolsSub.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Remove_Tools;
            this.tsRemoveIgniteToolsSub.Name = "tsRemoveIgniteToolsSub";
            this.tsRemoveIgniteToolsSub.Size = new System.Drawing.Size(227, 26);
            this.tsRemoveIgniteToolsSub.Tag = "Sub";
            this.tsRemoveIgniteToolsSub.Text = "Remove Ignite Tools";
            this.tsRemoveIgniteToolsSub.ToolTipText = "Remove Ignite Tools";
            this.tsRemoveIgniteToolsSub.Click += new System.EventHandler(this.tsRemoveIgniteToolsSub_Click);
            // 
            // tsChangeScripMain
            // 
            this.tsChangeScripMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsChangeScripMain.ForeColor = System.Drawing.Color.Black;
            this.tsChangeScripMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Search;
            this.tsChangeScripMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsChangeScripMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsChangeScripMain.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.tsChangeScripMain.Name = "tsChangeScripMain";
            this.tsChangeScripMain.Size = new System.Drawing.Size(29, 31);
            this.tsChangeScripMain.Tag = "Main";
            this.tsChangeScripMain.Text = "Search";
            this.tsChangeScripMain.Click += new System.EventHandler(this.tsChangeScripMain_ButtonClick);
            this.tsChangeScripMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsTextMain
            // 
            this.tsTextMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTextMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Text_36;
            this.tsTextMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsTextMain.Name = "tsTextMain";
            this.tsTextMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsTextMain.Size = new System.Drawing.Size(36, 31);
            this.tsTextMain.Tag = "Main";
            this.tsTextMain.Text = "Text";
            this.tsTextMain.ToolTipText = "Text";
            this.tsTextMain.Click += new System.EventHandler(this.mnuGraph_Text_Click);
            // 
            // tsSymbolMain
            // 
            this.tsSymbolMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSymbolMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Symbol;
            this.tsSymbolMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsSymbolMain.Name = "tsSymbolMain";
            this.tsSymbolMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsSymbolMain.Size = new System.Drawing.Size(36, 31);
            this.tsSymbolMain.Tag = "Main";
            this.tsSymbolMain.Text = "Symbol";
            this.tsSymbolMain.ToolTipText = "Symbol";
            this.tsSymbolMain.Click += new System.EventHandler(this.mnuGraph_SymbolSub_Click);
            // 
            // tsRemoveStudyMain
            // 
            this.tsRemoveStudyMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRemoveStudyMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Indicator_Remove;
            this.tsRemoveStudyMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsRemoveStudyMain.Name = "tsRemoveStudyMain";
            this.tsRemoveStudyMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsRemoveStudyMain.Size = new System.Drawing.Size(36, 31);
            this.tsRemoveStudyMain.Tag = "Main";
            this.tsRemoveStudyMain.Text = "Remove Study";
            this.tsRemoveStudyMain.ToolTipText = "Remove Study";
            this.tsRemoveStudyMain.Click += new System.EventHandler(this.tsRemoveStudySub_Click_1);
            // 
            // tsZoomInMain
            // 
            this.tsZoomInMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomInMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Plus;
            this.tsZoomInMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsZoomInMain.Name = "tsZoomInMain";
            this.tsZoomInMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsZoomInMain.Size = new System.Drawing.Size(36, 31);
            this.tsZoomInMain.Tag = "Main";
            this.tsZoomInMain.Text = "Zoom In";
            this.tsZoomInMain.ToolTipText = "Zoom In";
            this.tsZoomInMain.Click += new System.EventHandler(this.tsZoomInMain_Click_1);
            // 
            // tsZoomOutMain
            // 
            this.tsZoomOutMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomOutMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Subtract;
            this.tsZoomOutMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsZoomOutMain.Name = "tsZoomOutMain";
            this.tsZoomOutMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsZoomOutMain.Size = new System.Drawing.Size(36, 31);
            this.tsZoomOutMain.Tag = "Main";
            this.tsZoomOutMain.Text = "Zoom Out";
            this.tsZoomOutMain.ToolTipText = "Zoom Out";
            this.tsZoomOutMain.Click += new System.EventHandler(this.tsZoomOutMain_Click);
            // 
            // tsZoomBoxMain
            // 
            this.tsZoomBoxMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomBoxMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Window_100x100;
            this.tsZoomBoxMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsZoomBoxMain.Name = "tsZoomBoxMain";
            this.tsZoomBoxMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsZoomBoxMain.Size = new System.Drawing.Size(36, 31);
            this.tsZoomBoxMain.Tag = "Main";
            this.tsZoomBoxMain.Text = "Zoom Box";
            this.tsZoomBoxMain.ToolTipText = "Zoom Box";
            this.tsZoomBoxMain.Click += new System.EventHandler(this.tsZoomBoxMain_Click);
            // 
            // tsZoomResetMain
            // 
            this.tsZoomResetMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomResetMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Zoom_Reset_100x100;
            this.tsZoomResetMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsZoomResetMain.Name = "tsZoomResetMain";
            this.tsZoomResetMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsZoomResetMain.Size = new System.Drawing.Size(36, 31);
            this.tsZoomResetMain.Tag = "Main";
            this.tsZoomResetMain.Text = "Zoom Reset";
            this.tsZoomResetMain.ToolTipText = "Zoom Reset";
            this.tsZoomResetMain.Click += new System.EventHandler(this.tsZoomResetMain_Click);
            // 
            // tsModifyStudyMain
            // 
            this.tsModifyStudyMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsModifyStudyMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Study_Property;
            this.tsModifyStudyMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsModifyStudyMain.Name = "tsModifyStudyMain";
            this.tsModifyStudyMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsModifyStudyMain.Size = new System.Drawing.Size(36, 31);
            this.tsModifyStudyMain.Tag = "Main";
            this.tsModifyStudyMain.Text = "Modify Study";
            this.tsModifyStudyMain.ToolTipText = "Modify Study";
            this.tsModifyStudyMain.Click += new System.EventHandler(this.tsModifyStudySub_Click_1);
            // 
            // tsEnhancedCandleStickMain
            // 
            this.tsEnhancedCandleStickMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEnhancedCandleStickMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.ECS_36;
            this.tsEnhancedCandleStickMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsEnhancedCandleStickMain.Name = "tsEnhancedCandleStickMain";
            this.tsEnhancedCandleStickMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsEnhancedCandleStickMain.Size = new System.Drawing.Size(36, 31);
            this.tsEnhancedCandleStickMain.Tag = "Main";
            this.tsEnhancedCandleStickMain.Text = "Enhanced Candle Stick Chart";
            this.tsEnhancedCandleStickMain.ToolTipText = "Enhanced Candle Stick Chart";
            this.tsEnhancedCandleStickMain.Click += new System.EventHandler(this.enhancedCandleStickChartToolStripMenuItemSub_Click);
            // 
            // tsRenkoMain
            // 
            this.tsRenkoMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRenkoMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Renko_Chart;
            this.tsRenkoMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsRenkoMain.Name = "tsRenkoMain";
            this.tsRenkoMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsRenkoMain.Size = new System.Drawing.Size(26, 28);
            this.tsRenkoMain.Tag = "Main";
            this.tsRenkoMain.Text = "&Renko";
            this.tsRenkoMain.ToolTipText = "Renko";
            this.tsRenkoMain.Click += new System.EventHandler(this.renkoToolStripMenuItemSub_Click);
            // 
            // tsHeikinAshiMain
            // 
            this.tsHeikinAshiMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsHeikinAshiMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.HiekinAshi_36;
            this.tsHeikinAshiMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsHeikinAshiMain.Name = "tsHeikinAshiMain";
            this.tsHeikinAshiMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsHeikinAshiMain.Size = new System.Drawing.Size(26, 28);
            this.tsHeikinAshiMain.Tag = "Main";
            this.tsHeikinAshiMain.Text = "Heikin Ashi";
            this.tsHeikinAshiMain.ToolTipText = "Heikin Ashi";
            this.tsHeikinAshiMain.Click += new System.EventHandler(this.heikinAshiToolStripMenuItemSub_Click);
            // 
            // tsCandleStickMain
            // 
            this.tsCandleStickMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCandleStickMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Candle_STICK_52x80;
            this.tsCandleStickMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsCandleStickMain.Name = "tsCandleStickMain";
            this.tsCandleStickMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsCandleStickMain.Size = new System.Drawing.Size(26, 28);
            this.tsCandleStickMain.Tag = "Main";
            this.tsCandleStickMain.Text = "&Candle Stick";
            this.tsCandleStickMain.ToolTipText = "Candle Stick";
            this.tsCandleStickMain.Click += new System.EventHandler(this.candleStickToolStripMenuItemSub_Click);
            // 
            // tsLineMain
            // 
            this.tsLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Line_36;
            this.tsLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsLineMain.Name = "tsLineMain";
            this.tsLineMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsLineMain.Size = new System.Drawing.Size(26, 28);
            this.tsLineMain.Tag = "Main";
            this.tsLineMain.Text = "Line Chart";
            this.tsLineMain.ToolTipText = "Line Chart";
            this.tsLineMain.Click += new System.EventHandler(this.lineToolStripMenuItemSub_Click);
            // 
            // tsBarMain
            // 
            this.tsBarMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBarMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Bar_36;
            this.tsBarMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsBarMain.Name = "tsBarMain";
            this.tsBarMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsBarMain.Size = new System.Drawing.Size(26, 28);
            this.tsBarMain.Tag = "Main";
            this.tsBarMain.Text = "Bar Chart";
            this.tsBarMain.ToolTipText = "Bar Chart";
            this.tsBarMain.Click += new System.EventHandler(this.barToolStripMenuItemSub_Click);
            // 
            // mnuVolumeMain
            // 
            this.mnuVolumeMain.Checked = true;
            this.mnuVolumeMain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuVolumeMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuVolumeMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.volume;
            this.mnuVolumeMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mnuVolumeMain.Name = "mnuVolumeMain";
            this.mnuVolumeMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.mnuVolumeMain.Size = new System.Drawing.Size(26, 28);
            this.mnuVolumeMain.Tag = "Main";
            this.mnuVolumeMain.Text = "Volume";
            this.mnuVolumeMain.ToolTipText = "Volume";
            this.mnuVolumeMain.Click += new System.EventHandler(this.mnuGraph_Volume_Click);
            // 
            // mnuGraph_AddPriceAlertMain
            // 
            this.mnuGraph_AddPriceAlertMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuGraph_AddPriceAlertMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.PriceAlert;
            this.mnuGraph_AddPriceAlertMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mnuGraph_AddPriceAlertMain.Name = "mnuGraph_AddPriceAlertMain";
            this.mnuGraph_AddPriceAlertMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.mnuGraph_AddPriceAlertMain.Size = new System.Drawing.Size(26, 28);
            this.mnuGraph_AddPriceAlertMain.Tag = "Main";
            this.mnuGraph_AddPriceAlertMain.Text = "Price Alert";
            this.mnuGraph_AddPriceAlertMain.ToolTipText = "Price Alert";
            this.mnuGraph_AddPriceAlertMain.Click += new System.EventHandler(this.mnuGraph_AddPriceAlert_Click);
            // 
            // tsMode
            // 
            this.tsMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iGLevelsToolStripMenuItem,
            this.tsMyAnalysis,
            this.tsCopyTo,
            this.stockInvestorToolStripMenuItem,
            this.mGInvestorToolStripMenuItem_,
            this.mGTraderToolStripMenuItem,
            this.interactiveTraderToolStripMenuItem});
            this.tsMode.ForeColor = System.Drawing.Color.Black;
            this.tsMode.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Analysis;
            this.tsMode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMode.Name = "tsMode";
            this.tsMode.Size = new System.Drawing.Size(36, 26);
            this.tsMode.Tag = "Sub";
            this.tsMode.Text = "SK Analysis";
            this.tsMode.ToolTipText = "Pelralix Analysis";
            this.tsMode.DropDownOpening += new System.EventHandler(this.tsMode_DropDownOpened);
            this.tsMode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // iGLevelsToolStripMenuItem
            // 
            this.iGLevelsToolStripMenuItem.Name = "iGLevelsToolStripMenuItem";
            this.iGLevelsToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.iGLevelsToolStripMenuItem.Tag = "Sub";
            this.iGLevelsToolStripMenuItem.Text = "SK Analysis";
            // 
            // tsMyAnalysis
            // 
            this.tsMyAnalysis.Checked = true;
            this.tsMyAnalysis.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsMyAnalysis.Name = "tsMyAnalysis";
            this.tsMyAnalysis.Size = new System.Drawing.Size(227, 26);
            this.tsMyAnalysis.Tag = "Sub";
            this.tsMyAnalysis.Text = "My Analysis";
            this.tsMyAnalysis.Click += new System.EventHandler(this.tsMyAnalysis_Click);
            // 
            // tsCopyTo
            // 
            this.tsCopyTo.Name = "tsCopyTo";
            this.tsCopyTo.Size = new System.Drawing.Size(227, 26);
            this.tsCopyTo.Tag = "Sub";
            this.tsCopyTo.Text = "Copy To...";
            this.tsCopyTo.Click += new System.EventHandler(this.tsCopyTo_Click);
            // 
            // stockInvestorToolStripMenuItem
            // 
            this.stockInvestorToolStripMenuItem.Name = "stockInvestorToolStripMenuItem";
            this.stockInvestorToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.stockInvestorToolStripMenuItem.Tag = "Sub";
            this.stockInvestorToolStripMenuItem.Text = "Stock Investor";
            this.stockInvestorToolStripMenuItem.Click += new System.EventHandler(this.stockInvestorToolStripMenuItem_Click);
            // 
            // mGInvestorToolStripMenuItem_
            // 
            this.mGInvestorToolStripMenuItem_.Name = "mGInvestorToolStripMenuItem_";
            this.mGInvestorToolStripMenuItem_.Size = new System.Drawing.Size(227, 26);
            this.mGInvestorToolStripMenuItem_.Tag = "Sub";
            this.mGInvestorToolStripMenuItem_.Text = "MG  Investor";
            // 
            // mGTraderToolStripMenuItem
            // 
            this.mGTraderToolStripMenuItem.Name = "mGTraderToolStripMenuItem";
            this.mGTraderToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.mGTraderToolStripMenuItem.Text = "MG  Trader";
            // 
            // interactiveTraderToolStripMenuItem
            // 
            this.interactiveTraderToolStripMenuItem.Name = "interactiveTraderToolStripMenuItem";
            this.interactiveTraderToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.interactiveTraderToolStripMenuItem.Text = "Pivot Traders";
            // 
            // tsCurrentMode
            // 
            this.tsCurrentMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsCurrentMode.ForeColor = System.Drawing.Color.Black;
            this.tsCurrentMode.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsCurrentMode.Name = "tsCurrentMode";
            this.tsCurrentMode.Size = new System.Drawing.Size(86, 20);
            this.tsCurrentMode.Tag = "Sub";
            this.tsCurrentMode.Text = "My Analysis";
            this.tsCurrentMode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsCurrentMode.ToolTipText = "Current Mode";
            this.tsCurrentMode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsUpdate
            // 
            this.tsUpdate.ForeColor = System.Drawing.Color.Black;
            this.tsUpdate.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Update;
            this.tsUpdate.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsUpdate.Name = "tsUpdate";
            this.tsUpdate.Size = new System.Drawing.Size(43, 26);
            this.tsUpdate.Tag = "Sub";
            this.tsUpdate.Text = "Update";
            this.tsUpdate.ToolTipText = "Update";
            this.tsUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            this.tsUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // toolStripRemoveToolsMain
            // 
            this.toolStripRemoveToolsMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRemoveToolsMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Remove_Line_36;
            this.toolStripRemoveToolsMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolStripRemoveToolsMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRemoveToolsMain.Name = "toolStripRemoveToolsMain";
            this.toolStripRemoveToolsMain.Size = new System.Drawing.Size(29, 26);
            this.toolStripRemoveToolsMain.Tag = "Main";
            this.toolStripRemoveToolsMain.Text = "Remove Drawings";
            this.toolStripRemoveToolsMain.Click += new System.EventHandler(this.toolStripRemoveToolsMain_Click);
            // 
            // tsSettingsMain
            // 
            this.tsSettingsMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSettingsMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsGeneralSettings,
            this.tsToolBarSettings});
            this.tsSettingsMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Settings;
            this.tsSettingsMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsSettingsMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSettingsMain.Name = "tsSettingsMain";
            this.tsSettingsMain.Size = new System.Drawing.Size(36, 26);
            this.tsSettingsMain.Tag = "Sub";
            this.tsSettingsMain.Text = "Settings";
            // 
            // tsGeneralSettings
            // 
            this.tsGeneralSettings.Name = "tsGeneralSettings";
            this.tsGeneralSettings.Size = new System.Drawing.Size(200, 26);
            this.tsGeneralSettings.Tag = "Sub";
            this.tsGeneralSettings.Text = "General Settings";
            this.tsGeneralSettings.Click += new System.EventHandler(this.tsGeneralSettings_Click);
            // 
            // tsToolBarSettings
            // 
            this.tsToolBarSettings.Name = "tsToolBarSettings";
            this.tsToolBarSettings.Size = new System.Drawing.Size(200, 26);
            this.tsToolBarSettings.Tag = "Sub";
            this.tsToolBarSettings.Text = "ToolBar Settings";
            this.tsToolBarSettings.Click += new System.EventHandler(this.tsToolBarSettings_Click);
            // 
            // tsTargetMain
            // 
            this.tsTargetMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTargetMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Target;
            this.tsTargetMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsTargetMain.Name = "tsTargetMain";
            this.tsTargetMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsTargetMain.Size = new System.Drawing.Size(26, 28);
            this.tsTargetMain.Tag = "Main";
            this.tsTargetMain.Text = "Target";
            this.tsTargetMain.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsTargetMain.ToolTipText = "Target";
            this.tsTargetMain.Visible = false;
            this.tsTargetMain.Click += new System.EventHandler(this.tsTarget_Click);
            this.tsTargetMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsRemoveToolsMain
            // 
            this.tsRemoveToolsMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRemoveToolsMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Remove_Tools;
            this.tsRemoveToolsMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsRemoveToolsMain.Name = "tsRemoveToolsMain";
            this.tsRemoveToolsMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsRemoveToolsMain.Size = new System.Drawing.Size(26, 28);
            this.tsRemoveToolsMain.Tag = "Main";
            this.tsRemoveToolsMain.Text = "Remove Ignite Tools";
            this.tsRemoveToolsMain.ToolTipText = "Remove Ignite Tools";
            this.tsRemoveToolsMain.Visible = false;
            this.tsRemoveToolsMain.Click += new System.EventHandler(this.tsRemoveIgniteToolsSub_Click);
            this.tsRemoveToolsMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
            this.toolStripSeparator2.Visible = false;
            // 
            // tsPlay
            // 
            this.tsPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPlay.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.tsPlay.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.PlayNew;
            this.tsPlay.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPlay.Name = "tsPlay";
            this.tsPlay.Size = new System.Drawing.Size(29, 26);
            this.tsPlay.Tag = "Sub";
            this.tsPlay.Text = "Start";
            this.tsPlay.ToolTipText = "Play Mode";
            this.tsPlay.Visible = false;
            this.tsPlay.Click += new System.EventHandler(this.toolStripButtonPlay_Click);
            // 
            // tsPause
            // 
            this.tsPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPause.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.tsPause.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.PauseNew;
            this.tsPause.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPause.Name = "tsPause";
            this.tsPause.Size = new System.Drawing.Size(29, 26);
            this.tsPause.Tag = "Sub";
            this.tsPause.Text = "Stop";
            this.tsPause.ToolTipText = "Pause";
            this.tsPause.Visible = false;
            this.tsPause.Click += new System.EventHandler(this.toolStripButtonPause_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 29);
            this.toolStripSeparator3.Visible = false;
            // 
            // tsMTM
            // 
            this.tsMTM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMTM.ForeColor = System.Drawing.Color.Black;
            this.tsMTM.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.MTM;
            this.tsMTM.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsMTM.Name = "tsMTM";
            this.tsMTM.Size = new System.Drawing.Size(22, 22);
            this.tsMTM.Tag = "Sub";
            this.tsMTM.Text = "----";
            this.tsMTM.ToolTipText = "MTM";
            this.tsMTM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsParallelMain
            // 
            this.tsParallelMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsParallelMain.ForeColor = System.Drawing.Color.Black;
            this.tsParallelMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.ParallelLines_36;
            this.tsParallelMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsParallelMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsParallelMain.Name = "tsParallelMain";
            this.tsParallelMain.Size = new System.Drawing.Size(29, 26);
            this.tsParallelMain.Tag = "Main";
            this.tsParallelMain.Text = "Parallel Lines";
            this.tsParallelMain.ToolTipText = "Parallel Line";
            this.tsParallelMain.Click += new System.EventHandler(this.tsParallelMain_tsToolsMain_Click);
            this.tsParallelMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsTrendLineMain
            // 
            this.tsTrendLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTrendLineMain.ForeColor = System.Drawing.Color.Black;
            this.tsTrendLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Trend_36;
            this.tsTrendLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsTrendLineMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsTrendLineMain.Name = "tsTrendLineMain";
            this.tsTrendLineMain.Size = new System.Drawing.Size(29, 26);
            this.tsTrendLineMain.Tag = "Main";
            this.tsTrendLineMain.Text = "Trend Line";
            this.tsTrendLineMain.Click += new System.EventHandler(this.tsTrendLineMain_Click);
            this.tsTrendLineMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsRetracementLineMain
            // 
            this.tsRetracementLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRetracementLineMain.ForeColor = System.Drawing.Color.Black;
            this.tsRetracementLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Retracement_36;
            this.tsRetracementLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsRetracementLineMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRetracementLineMain.Name = "tsRetracementLineMain";
            this.tsRetracementLineMain.Size = new System.Drawing.Size(29, 26);
            this.tsRetracementLineMain.Tag = "Main";
            this.tsRetracementLineMain.Text = "Retracement Line";
            this.tsRetracementLineMain.Click += new System.EventHandler(this.tsRetracementLineMain_Click);
            this.tsRetracementLineMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsFreeLineMain
            // 
            this.tsFreeLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFreeLineMain.ForeColor = System.Drawing.Color.Black;
            this.tsFreeLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.FreeLine_36;
            this.tsFreeLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsFreeLineMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFreeLineMain.Name = "tsFreeLineMain";
            this.tsFreeLineMain.Size = new System.Drawing.Size(29, 26);
            this.tsFreeLineMain.Tag = "Main";
            this.tsFreeLineMain.Text = "Free Line";
            this.tsFreeLineMain.Click += new System.EventHandler(this.tsFreeLineMain_Click);
            this.tsFreeLineMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tVerticalLineMain
            // 
            this.tVerticalLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tVerticalLineMain.ForeColor = System.Drawing.Color.Black;
            this.tVerticalLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.V_Line;
            this.tVerticalLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tVerticalLineMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tVerticalLineMain.Name = "tVerticalLineMain";
            this.tVerticalLineMain.Size = new System.Drawing.Size(29, 26);
            this.tVerticalLineMain.Tag = "Main";
            this.tVerticalLineMain.Text = "Vertical Line";
            this.tVerticalLineMain.Click += new System.EventHandler(this.tVerticalLineMain_Click);
            this.tVerticalLineMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsHorizontalLineMain
            // 
            this.tsHorizontalLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsHorizontalLineMain.ForeColor = System.Drawing.Color.Black;
            this.tsHorizontalLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.HorizontalLine_36;
            this.tsHorizontalLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsHorizontalLineMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsHorizontalLineMain.Name = "tsHorizontalLineMain";
            this.tsHorizontalLineMain.Size = new System.Drawing.Size(29, 26);
            this.tsHorizontalLineMain.Tag = "Main";
            this.tsHorizontalLineMain.Text = "Horizontal Line";
            this.tsHorizontalLineMain.Click += new System.EventHandler(this.tsHorizontalLineMain_Click);
            this.tsHorizontalLineMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsFibonacciLineMain
            // 
            this.tsFibonacciLineMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFibonacciLineMain.ForeColor = System.Drawing.Color.Black;
            this.tsFibonacciLineMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fib_Extension_36;
            this.tsFibonacciLineMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsFibonacciLineMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFibonacciLineMain.Name = "tsFibonacciLineMain";
            this.tsFibonacciLineMain.Size = new System.Drawing.Size(29, 26);
            this.tsFibonacciLineMain.Tag = "Main";
            this.tsFibonacciLineMain.Text = "Fibonacci Line";
            this.tsFibonacciLineMain.Click += new System.EventHandler(this.fibonacci_Line_Click);
            this.tsFibonacciLineMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsFibonacciFanMain
            // 
            this.tsFibonacciFanMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFibonacciFanMain.ForeColor = System.Drawing.Color.Black;
            this.tsFibonacciFanMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fibonacci_Fan;
            this.tsFibonacciFanMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsFibonacciFanMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFibonacciFanMain.Name = "tsFibonacciFanMain";
            this.tsFibonacciFanMain.Size = new System.Drawing.Size(29, 26);
            this.tsFibonacciFanMain.Tag = "Main";
            this.tsFibonacciFanMain.Text = "Fibonacci Fan";
            this.tsFibonacciFanMain.Click += new System.EventHandler(this.fibonacci_Fan_Click);
            this.tsFibonacciFanMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsFibonacciArcMain
            // 
            this.tsFibonacciArcMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFibonacciArcMain.ForeColor = System.Drawing.Color.Black;
            this.tsFibonacciArcMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fibonacci_Arc;
            this.tsFibonacciArcMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsFibonacciArcMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFibonacciArcMain.Name = "tsFibonacciArcMain";
            this.tsFibonacciArcMain.Size = new System.Drawing.Size(29, 26);
            this.tsFibonacciArcMain.Tag = "Main";
            this.tsFibonacciArcMain.Text = "Fibonacci Arc";
            this.tsFibonacciArcMain.Click += new System.EventHandler(this.fibonacci_Arc_Click);
            this.tsFibonacciArcMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsMeasureToolMain
            // 
            this.tsMeasureToolMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMeasureToolMain.ForeColor = System.Drawing.Color.Black;
            this.tsMeasureToolMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Measure;
            this.tsMeasureToolMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsMeasureToolMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMeasureToolMain.Name = "tsMeasureToolMain";
            this.tsMeasureToolMain.Size = new System.Drawing.Size(29, 26);
            this.tsMeasureToolMain.Tag = "Main";
            this.tsMeasureToolMain.Text = "Measure";
            this.tsMeasureToolMain.Click += new System.EventHandler(this.measureToolStripMenuItem_Click);
            this.tsMeasureToolMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsIgniteEntry
            // 
            this.tsIgniteEntry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsIgniteEntry.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Fibonacci_Extension1;
            this.tsIgniteEntry.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsIgniteEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsIgniteEntry.Name = "tsIgniteEntry";
            this.tsIgniteEntry.Size = new System.Drawing.Size(29, 26);
            this.tsIgniteEntry.Tag = "Main";
            this.tsIgniteEntry.Text = "Ignite";
            this.tsIgniteEntry.Click += new System.EventHandler(this.measureIgniteToolStripMenuItem_Click);
            this.tsIgniteEntry.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsIgniteExit
            // 
            this.tsIgniteExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsIgniteExit.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Indi_26x26;
            this.tsIgniteExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsIgniteExit.Name = "tsIgniteExit";
            this.tsIgniteExit.Size = new System.Drawing.Size(29, 26);
            this.tsIgniteExit.Tag = "Main";
            this.tsIgniteExit.Text = "Ignite Exit";
            this.tsIgniteExit.Click += new System.EventHandler(this.measureIgniteExitToolStripMenuItem_Click);
            this.tsIgniteExit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsFibonacciTradeLine_MouseDown);
            // 
            // tsIGTools
            // 
            this.tsIGTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsIGTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsGenerateIGCall,
            this.tsUpdateIGCall,
            this.tsGenerateIGLevel,
            this.tsUpdateIGLevel,
            this.tsGenerateXltCall,
            this.tsUpdateXLTCall});
            this.tsIGTools.ForeColor = System.Drawing.Color.Black;
            this.tsIGTools.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.IGTools;
            this.tsIGTools.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsIGTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsIGTools.Name = "tsIGTools";
            this.tsIGTools.Size = new System.Drawing.Size(36, 26);
            this.tsIGTools.Tag = "Sub";
            this.tsIGTools.Text = "IG Tools";
            this.tsIGTools.ToolTipText = "Intraday Guidance";
            this.tsIGTools.Click += new System.EventHandler(this.tsIGTools_Click);
            this.tsIGTools.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsGenerateIGCall
            // 
            this.tsGenerateIGCall.Name = "tsGenerateIGCall";
            this.tsGenerateIGCall.Size = new System.Drawing.Size(232, 26);
            // 
            // tsUpdateIGCall
            // 
            this.tsUpdateIGCall.Name = "tsUpdateIGCall";
            this.tsUpdateIGCall.Size = new System.Drawing.Size(232, 26);
            // 
            // tsGenerateIGLevel
            // 
            this.tsGenerateIGLevel.Name = "tsGenerateIGLevel";
            this.tsGenerateIGLevel.Size = new System.Drawing.Size(232, 26);
            this.tsGenerateIGLevel.Tag = "Sub";
            this.tsGenerateIGLevel.Text = "Generate IG Levels";
            // 
            // tsUpdateIGLevel
            // 
            this.tsUpdateIGLevel.Name = "tsUpdateIGLevel";
            this.tsUpdateIGLevel.Size = new System.Drawing.Size(232, 26);
            this.tsUpdateIGLevel.Tag = "Sub";
            this.tsUpdateIGLevel.Text = "Update IG Levels";
            this.tsUpdateIGLevel.Click += new System.EventHandler(this.tsUpdateIGLevel_Click);
            // 
            // tsGenerateXltCall
            // 
            this.tsGenerateXltCall.Name = "tsGenerateXltCall";
            this.tsGenerateXltCall.Size = new System.Drawing.Size(232, 26);
            this.tsGenerateXltCall.Text = "Generate XLT Call / Exit";
            // 
            // tsUpdateXLTCall
            // 
            this.tsUpdateXLTCall.Name = "tsUpdateXLTCall";
            this.tsUpdateXLTCall.Size = new System.Drawing.Size(232, 26);
            this.tsUpdateXLTCall.Text = "Update XLT Call / Exit";
            this.tsUpdateXLTCall.Click += new System.EventHandler(this.tsUpdateXLTCall_Click);
            // 
            // tsATCOrderReport
            // 
            this.tsATCOrderReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsATCOrderReport.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Report1;
            this.tsATCOrderReport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsATCOrderReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsATCOrderReport.Name = "tsATCOrderReport";
            this.tsATCOrderReport.Size = new System.Drawing.Size(29, 26);
            this.tsATCOrderReport.Tag = "Sub";
            this.tsATCOrderReport.Text = "Report";
            this.tsATCOrderReport.Visible = false;
            this.tsATCOrderReport.Click += new System.EventHandler(this.tsATCOrderReport_Click);
            // 
            // tsPitchForkMain
            // 
            this.tsPitchForkMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPitchForkMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.pitchfork_30;
            this.tsPitchForkMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsPitchForkMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPitchForkMain.Name = "tsPitchForkMain";
            this.tsPitchForkMain.Size = new System.Drawing.Size(29, 26);
            this.tsPitchForkMain.Tag = "Main";
            this.tsPitchForkMain.Text = "Pitchfork";
            this.tsPitchForkMain.Visible = false;
            this.tsPitchForkMain.Click += new System.EventHandler(this.pitchForkToolStripMenuItemSub_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 29);
            this.toolStripSeparator1.Visible = false;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 29);
            this.toolStripSeparator6.Visible = false;
            // 
            // tsEntryM1
            // 
            this.tsEntryM1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEntryM1.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Entry;
            this.tsEntryM1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsEntryM1.Name = "tsEntryM1";
            this.tsEntryM1.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsEntryM1.Size = new System.Drawing.Size(26, 28);
            this.tsEntryM1.Tag = "Main";
            this.tsEntryM1.Text = "Entry";
            this.tsEntryM1.ToolTipText = "Entry";
            this.tsEntryM1.Click += new System.EventHandler(this.tsEntry_Click);
            // 
            // tsDemandZoneMain
            // 
            this.tsDemandZoneMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDemandZoneMain.Font = new System.Drawing.Font("Arial", 9F);
            this.tsDemandZoneMain.ForeColor = System.Drawing.Color.Black;
            this.tsDemandZoneMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.DemandZone;
            this.tsDemandZoneMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsDemandZoneMain.Name = "tsDemandZoneMain";
            this.tsDemandZoneMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsDemandZoneMain.Size = new System.Drawing.Size(26, 28);
            this.tsDemandZoneMain.Tag = "Main";
            this.tsDemandZoneMain.Text = "Demand Zone";
            this.tsDemandZoneMain.ToolTipText = "Demand Zone";
            this.tsDemandZoneMain.Click += new System.EventHandler(this.tsDemandZone_Click);
            this.tsDemandZoneMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsSupplyZoneMain
            // 
            this.tsSupplyZoneMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSupplyZoneMain.ForeColor = System.Drawing.Color.Black;
            this.tsSupplyZoneMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.SupplyZone;
            this.tsSupplyZoneMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsSupplyZoneMain.Name = "tsSupplyZoneMain";
            this.tsSupplyZoneMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsSupplyZoneMain.Size = new System.Drawing.Size(26, 28);
            this.tsSupplyZoneMain.Tag = "Main";
            this.tsSupplyZoneMain.Text = "Supply Zone";
            this.tsSupplyZoneMain.ToolTipText = "Supply Zone";
            this.tsSupplyZoneMain.Click += new System.EventHandler(this.tsSupplyZone_Click);
            this.tsSupplyZoneMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // tsStoplossMain
            // 
            this.tsStoplossMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStoplossMain.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.StopLoss;
            this.tsStoplossMain.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tsStoplossMain.Name = "tsStoplossMain";
            this.tsStoplossMain.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.tsStoplossMain.Size = new System.Drawing.Size(26, 28);
            this.tsStoplossMain.Tag = "Main";
            this.tsStoplossMain.Text = "Stop Loss";
            this.tsStoplossMain.ToolTipText = "Stop Loss";
            this.tsStoplossMain.Click += new System.EventHandler(this.tsStopLoss_Click);
            this.tsStoplossMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsLineMain_MouseDown);
            // 
            // mnuGraph_ScripSummaryM1
            // 
            this.mnuGraph_ScripSummaryM1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuGraph_ScripSummaryM1.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Calculator_26;
            this.mnuGraph_ScripSummaryM1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mnuGraph_ScripSummaryM1.Name = "mnuGraph_ScripSummaryM1";
            this.mnuGraph_ScripSummaryM1.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.mnuGraph_ScripSummaryM1.Size = new System.Drawing.Size(26, 28);
            this.mnuGraph_ScripSummaryM1.Tag = "Main";
            this.mnuGraph_ScripSummaryM1.Text = "Manual Order Entry";
            this.mnuGraph_ScripSummaryM1.ToolTipText = "Manual Order Entry";
            this.mnuGraph_ScripSummaryM1.Click += new System.EventHandler(this.tsManualOrderEntry_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(29, 26);
            this.btnZoomIn.Text = "Zoom In";
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(29, 26);
            this.btnZoomOut.Text = "Zoom Out";
            // 
            // zoomBox
            // 
            this.zoomBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomBox.Image = ((System.Drawing.Image)(resources.GetObject("zoomBox.Image")));
            this.zoomBox.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomBox.Name = "zoomBox";
            this.zoomBox.Size = new System.Drawing.Size(29, 26);
            this.zoomBox.Text = "zoomBox";
            // 
            // btnZoomReset
            // 
            this.btnZoomReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomReset.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomReset.Image")));
            this.btnZoomReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomReset.Name = "btnZoomReset";
            this.btnZoomReset.Size = new System.Drawing.Size(29, 26);
            this.btnZoomReset.Text = "Zoom Reset";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 29);
            // 
            // btn4Charts
            // 
            this.btn4Charts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn4Charts.Image = ((System.Drawing.Image)(resources.GetObject("btn4Charts.Image")));
            this.btn4Charts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn4Charts.Name = "btn4Charts";
            this.btn4Charts.Size = new System.Drawing.Size(29, 26);
            this.btn4Charts.Text = "4Charts";
            // 
            // btn9Charts
            // 
            this.btn9Charts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn9Charts.Image = ((System.Drawing.Image)(resources.GetObject("btn9Charts.Image")));
            this.btn9Charts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn9Charts.Name = "btn9Charts";
            this.btn9Charts.Size = new System.Drawing.Size(29, 26);
            this.btn9Charts.Text = "9Charts";
            // 
            // btn16Charts
            // 
            this.btn16Charts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn16Charts.Image = ((System.Drawing.Image)(resources.GetObject("btn16Charts.Image")));
            this.btn16Charts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn16Charts.Name = "btn16Charts";
            this.btn16Charts.Size = new System.Drawing.Size(29, 26);
            this.btn16Charts.Text = "16Charts";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 29);
            // 
            // btnDaily
            // 
            this.btnDaily.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDaily.Image = ((System.Drawing.Image)(resources.GetObject("btnDaily.Image")));
            this.btnDaily.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDaily.Name = "btnDaily";
            this.btnDaily.Size = new System.Drawing.Size(29, 26);
            this.btnDaily.Text = "Daily";
            // 
            // btnZoomIn2
            // 
            this.btnZoomIn2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn2.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn2.Image")));
            this.btnZoomIn2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn2.Name = "btnZoomIn2";
            this.btnZoomIn2.Size = new System.Drawing.Size(29, 26);
            this.btnZoomIn2.Text = "Zoom In";
            // 
            // btnZoomOut2
            // 
            this.btnZoomOut2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut2.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut2.Image")));
            this.btnZoomOut2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut2.Name = "btnZoomOut2";
            this.btnZoomOut2.Size = new System.Drawing.Size(29, 26);
            this.btnZoomOut2.Text = "Zoom Out";
            // 
            // zoomBox2
            // 
            this.zoomBox2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomBox2.Image = ((System.Drawing.Image)(resources.GetObject("zoomBox2.Image")));
            this.zoomBox2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomBox2.Name = "zoomBox2";
            this.zoomBox2.Size = new System.Drawing.Size(29, 26);
            this.zoomBox2.Text = "zoomBox";
            // 
            // btnZoomReset2
            // 
            this.btnZoomReset2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomReset2.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomReset2.Image")));
            this.btnZoomReset2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomReset2.Name = "btnZoomReset2";
            this.btnZoomReset2.Size = new System.Drawing.Size(29, 26);
            this.btnZoomReset2.Text = "Zoom Reset";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 29);
            // 
            // btn4Charts2
            // 
            this.btn4Charts2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn4Charts2.Image = ((System.Drawing.Image)(resources.GetObject("btn4Charts2.Image")));
            this.btn4Charts2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn4Charts2.Name = "btn4Charts2";
            this.btn4Charts2.Size = new System.Drawing.Size(29, 26);
            this.btn4Charts2.Text = "4Charts";
            // 
            // btn9Charts2
            // 
            this.btn9Charts2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn9Charts2.Image = ((System.Drawing.Image)(resources.GetObject("btn9Charts2.Image")));
            this.btn9Charts2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn9Charts2.Name = "btn9Charts2";
            this.btn9Charts2.Size = new System.Drawing.Size(29, 26);
            this.btn9Charts2.Text = "9Charts";
            // 
            // btn16Charts2
            // 
            this.btn16Charts2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn16Charts2.Image = ((System.Drawing.Image)(resources.GetObject("btn16Charts2.Image")));
            this.btn16Charts2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn16Charts2.Name = "btn16Charts2";
            this.btn16Charts2.Size = new System.Drawing.Size(29, 26);
            this.btn16Charts2.Text = "16Charts";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 6);
            // 
            // btnDaily2
            // 
            this.btnDaily2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDaily2.Image = ((System.Drawing.Image)(resources.GetObject("btnDaily2.Image")));
            this.btnDaily2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDaily2.Name = "btnDaily2";
            this.btnDaily2.Size = new System.Drawing.Size(29, 26);
            this.btnDaily2.Text = "Daily";
            // 
            // toolStripTextBox2
            // 
            this.toolStripTextBox2.Font = new System.Drawing.Font("Arial", 9F);
            this.toolStripTextBox2.Name = "toolStripTextBox2";
            this.toolStripTextBox2.Size = new System.Drawing.Size(100, 23);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(214, 28);
            this.toolStripMenuItem6.Text = "Pre Defined Market Watch";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(214, 28);
            this.toolStripMenuItem7.Text = "Last Viewed 10 Scrips";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.tsLastViewd10Scrips_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(214, 28);
            this.toolStripMenuItem8.Text = "Saved Market Watch";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(214, 28);
            this.toolStripMenuItem9.Text = "Favorite Stocks";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.tsFavoriteStocksSub_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(214, 28);
            this.toolStripMenuItem10.Text = "News";
            this.toolStripMenuItem10.Visible = false;
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(214, 28);
            this.toolStripMenuItem11.Text = "Chart Book Settings";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.tsChartBookSettingsSub_Click);
            // 
            // GraphBaseContainer
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ChartContentContainer);
            this.DoubleBuffered = true;
            this.Name = "GraphBaseContainer";
            this.Size = new System.Drawing.Size(825, 248);
            this.ChartContentContainer.TopToolStripPanel.ResumeLayout(false);
            this.ChartContentContainer.TopToolStripPanel.PerformLayout();
            this.ChartContentContainer.ResumeLayout(false);
            this.ChartContentContainer.PerformLayout();
            this.toolStripChartToolsMenuVisible.ResumeLayout(false);
            this.toolStripChartToolsMenuVisible.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem fibonacci_Fan;
        private System.Windows.Forms.ToolStripMenuItem fibonacci_Arc;
        private System.Windows.Forms.ToolStripMenuItem igniteEntryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem igniteExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsDrawingToolsMain;
        private System.Windows.Forms.ToolStripMenuItem btnChartBookName;
        private System.Windows.Forms.ToolStripButton tsFreeHandMain;
        private System.Windows.Forms.ToolStripMenuItem mGInvestorToolStripMenuItem_;
        private System.Windows.Forms.ToolStripMenuItem mGTraderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interactiveTraderToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsIgniteEntry;
        private System.Windows.Forms.ToolStripButton tsIgniteExit;
        private System.Windows.Forms.ToolStripMenuItem tsUpdateXLTCall;
        private System.Windows.Forms.ToolStripButton btnZoomIn;
        private System.Windows.Forms.ToolStripButton btnZoomOut;
        private System.Windows.Forms.ToolStripButton zoomBox;
        private System.Windows.Forms.ToolStripButton btnZoomReset;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnDaily;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btn4Charts;
        private System.Windows.Forms.ToolStripButton btn9Charts;
        private System.Windows.Forms.ToolStripButton btn16Charts;
        private System.Windows.Forms.ToolStripButton btnZoomIn2;
        private System.Windows.Forms.ToolStripButton btnZoomOut2;
        private System.Windows.Forms.ToolStripButton zoomBox2;
        private System.Windows.Forms.ToolStripButton btnZoomReset2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton btn4Charts2;
        private System.Windows.Forms.ToolStripButton btn9Charts2;
        private System.Windows.Forms.ToolStripButton btn16Charts2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnDaily2;
        private System.Windows.Forms.ToolStripMenuItem measureToolStripMenuItem;
    }
}
