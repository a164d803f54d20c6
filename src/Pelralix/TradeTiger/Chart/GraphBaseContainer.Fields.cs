using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite;
using System.Timers;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        public List<IgniteCallTemp> lstTempCalls = new List<IgniteCallTemp>();

        public IgniteCall igcUpdateCall;

        public IgniteHitList igcUpdateHL;

        public int _IgCallIndex;

        public int xltOptCallIndex;

        public int IgniteUpdateCount = 0;

        public System.Timers.Timer CBTimer;

        public XltOptCall xltoptUpdateCall;

        public IgniteCall IgcUpdateCall
        {
            get { return igcUpdateCall; }
        }

        private int chartPageIndex;

        public int ChartPageIndex
        {
            set { chartPageIndex = value; }
            get { return chartPageIndex; }
        }

        public event OnATCReportWindowOpenHandler OnATCReportWindowOpen;

        public event OnChangeScripForChartBookHandler OnChangeScripForChartBook;

        public DateTime sDate, eDate;
        public int RsiDivergenceStartIndex = 0;
        public int RsiDivergenceEndIndex = 0;
        public float STRsi = 0;
        public float EPrice = 0;
        public float ERsi = 0;
        public float SPrice = 0;

        /// <summary>The chart container this book works on (the active one, or the one a menu was opened from).</summary>
        internal GraphContainer anz;

        public string PrevMode = string.Empty;
        public Pelralix.TradeTiger.TradeHunter.THCallDetails thUpdateCalls;
        public Pelralix.TradeTiger.TradeHunter.THZoneDetails thZoneUpdateDetails;
        public List<TradeHunterCallTemp> lstTempThCalls = new List<TradeHunterCallTemp>();
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolStripContainer ChartContentContainer;
        public System.Windows.Forms.ToolStripDropDownButton tsMode;
        public System.Windows.Forms.ToolStripMenuItem iGLevelsToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem tsMyAnalysis;
        public System.Windows.Forms.ToolStripLabel tsCurrentMode;
        public System.Windows.Forms.ToolStripButton tsUpdate;
        public System.Windows.Forms.ToolStripButton tsChangeScripMain;
        public System.Windows.Forms.ToolStripDropDownButton tsToolsMain;
        public System.Windows.Forms.ToolStripLabel tsMTM;
        public System.Windows.Forms.ToolStripButton tsParallelMain;
        public System.Windows.Forms.ToolStripButton tsRetracementLineMain;
        public System.Windows.Forms.ToolStripButton tsFreeLineMain;
        public System.Windows.Forms.ToolStripButton tVerticalLineMain;
        public System.Windows.Forms.ToolStripButton tsHorizontalLineMain;
        public System.Windows.Forms.ToolStripButton tsFibonacciLineMain;
        public System.Windows.Forms.ToolStripButton tsFibonacciFanMain;
        public System.Windows.Forms.ToolStripButton tsFibonacciArcMain;
        public System.Windows.Forms.ToolStripButton tsMeasureToolMain;
        public System.Windows.Forms.ToolStripMenuItem crossHairToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem trackerBallToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem tsSupplyZoneMain;
        public System.Windows.Forms.ToolStripMenuItem tsStoplossMain;
        public System.Windows.Forms.ToolStripMenuItem tsTargetMain;
        public System.Windows.Forms.ToolStripMenuItem tsRemoveToolsMain;
        public System.Windows.Forms.ToolStripButton tsATCOrderReport;
        public System.Windows.Forms.ToolStripButton toolStripRemoveToolsMain;
        public System.Windows.Forms.ToolStripMenuItem tsCopyTo;
        public System.Windows.Forms.ToolStripButton tsPitchForkMain;
        public System.Windows.Forms.ToolStripDropDownButton tsChartBookListMain;
        public System.Windows.Forms.ToolStripButton tsFavoriteMain;
        public System.Windows.Forms.ToolStripButton tsPlay;
        public System.Windows.Forms.ToolStripButton tsPause;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripButton tsTrendLineMain;
        public System.Windows.Forms.ToolStripMenuItem stockInvestorToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem tsDemandZoneMain;
        public System.Windows.Forms.ToolStripSplitButton tsIntervalMain;
        public System.Windows.Forms.ToolStripMenuItem customIntervalToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem tsMousePointerMain;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        public System.Windows.Forms.ToolStripDropDownButton tsChartTypeMain;
        public System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem barToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem candleStickToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem heikinAshiToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem renkoToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripDropDownButton tsChartLinkingMain;
        public System.Windows.Forms.ToolStripMenuItem tsLinkByScripSub;
        public System.Windows.Forms.ToolStripMenuItem tsLinkByPeriodSub;
        public System.Windows.Forms.ToolStripMenuItem tsLinkByExchangeSub;
        public System.Windows.Forms.ToolStripMenuItem tsLinkByNoneSub;
        public System.Windows.Forms.ToolStripSplitButton tsStudyMain1;
        public System.Windows.Forms.ToolStripMenuItem tsRemoveStudySub;
        public System.Windows.Forms.ToolStripMenuItem tsModifyStudySub;
        public System.Windows.Forms.ToolStripMenuItem tsHideUnhideStudySub;
        public System.Windows.Forms.ToolStripMenuItem tspredefinedMarketWatchToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem tsLastViewd10ScripsSub;
        public System.Windows.Forms.ToolStripMenuItem tsSavedMarketWatchSub;
        public System.Windows.Forms.ToolStripMenuItem tsFavoriteStocksSub;
        public System.Windows.Forms.ToolStripMenuItem tsNewsSub;
        public System.Windows.Forms.ToolStripMenuItem tsFNA;
        public System.Windows.Forms.ToolStripMenuItem tsEarnings;
        public System.Windows.Forms.ToolStripMenuItem tsCorporateActionEvents;
        public System.Windows.Forms.ToolStripMenuItem tsNewsType;
        public System.Windows.Forms.ToolStripMenuItem tsIPO;
        public System.Windows.Forms.ToolStripMenuItem tsFutureCorporateEvents;
        public System.Windows.Forms.ToolStripMenuItem tsChartBookSettingsSub;
        public System.Windows.Forms.ToolStripTextBox toolStripTextBox2;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        public System.Windows.Forms.ToolStripDropDownButton tsBuySellFromChartMain;
        public System.Windows.Forms.ToolStripMenuItem tsEntryM1;
        public System.Windows.Forms.ToolStripMenuItem tsEntrySub;
        public System.Windows.Forms.ToolStripMenuItem tsStopLossSub;
        public System.Windows.Forms.ToolStripMenuItem tsTargetSub;
        public System.Windows.Forms.ToolStripMenuItem tsDemandZoneSub;
        public System.Windows.Forms.ToolStripMenuItem tsSupplyZoneSub;
        public System.Windows.Forms.ToolStripMenuItem tsRemoveIgniteToolsSub;
        public System.Windows.Forms.ToolStripDropDownButton tsSettingsMain;
        public System.Windows.Forms.ToolStripMenuItem tsGeneralSettings;
        public System.Windows.Forms.ToolStripMenuItem tsToolBarSettings;
        public System.Windows.Forms.ToolStripMenuItem tsAllStudiesSub;
        public System.Windows.Forms.ToolStripMenuItem tsRecentFourStudiesSub;
        public System.Windows.Forms.ToolStripMenuItem mnuVolumeMain;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_ScripSummaryM1;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_AddPriceAlertMain;
        public System.Windows.Forms.ToolStripMenuItem tsRenkoMain;
        public System.Windows.Forms.ToolStripMenuItem tsHeikinAshiMain;
        public System.Windows.Forms.ToolStripMenuItem tsCandleStickMain;
        public System.Windows.Forms.ToolStripMenuItem tsBarMain;
        public System.Windows.Forms.ToolStripMenuItem tsLineMain;
        public System.Windows.Forms.ToolStripMenuItem tsRemoveStudyMain;
        public System.Windows.Forms.ToolStripMenuItem tsZoomInMain;
        public System.Windows.Forms.ToolStripMenuItem tsZoomOutMain;
        public System.Windows.Forms.ToolStripMenuItem tsZoomBoxMain;
        public System.Windows.Forms.ToolStripMenuItem tsZoomResetMain;
        public System.Windows.Forms.ToolStripMenuItem tsModifyStudyMain;
        public System.Windows.Forms.ToolStripMenuItem tsTextMain;
        public System.Windows.Forms.ToolStripMenuItem tsSymbolMain;
        public System.Windows.Forms.ToolStrip toolStripChartToolsMenuVisible;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_VerticalLineSub;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_HorizontalLineSub;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_TrendLineSub;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_RetracementLineSub;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_FreeLineSub;
        public System.Windows.Forms.ToolStripMenuItem fibonacciExtensionToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_SymbolSub;
        public System.Windows.Forms.ToolStripMenuItem mnuGraph_TextSub;
        public System.Windows.Forms.ToolStripMenuItem pitchForkToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem tsHideUnHide;
        public System.Windows.Forms.ToolStripMenuItem tsZoomInSub;
        public System.Windows.Forms.ToolStripMenuItem tsZoomOutSub;
        public System.Windows.Forms.ToolStripMenuItem tsZoomBoxSub;
        public System.Windows.Forms.ToolStripMenuItem tsZoomResetSub;
        public System.Windows.Forms.ToolStripMenuItem tsDateRangeSub;
        public System.Windows.Forms.ToolStripMenuItem tsRemoveLinesSub;
        public System.Windows.Forms.ToolStripMenuItem tsOpenChartsub;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        public System.Windows.Forms.ToolStripMenuItem tsfivedaySixtyMin;
        public System.Windows.Forms.ToolStripMenuItem tsfivedayThirtyMin;
        public System.Windows.Forms.ToolStripMenuItem tsfivedayFifteenMin;
        public System.Windows.Forms.ToolStripMenuItem tsfivedayFiveMin;
        public System.Windows.Forms.ToolStripMenuItem tsDaily;
        public System.Windows.Forms.ToolStripMenuItem freeHandToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem tsParallelMain_tsToolsMain;
        public System.Windows.Forms.ToolStripDropDownButton tsIGTools;
        public System.Windows.Forms.ToolStripMenuItem tsGenerateIGCall;
        public System.Windows.Forms.ToolStripMenuItem tsUpdateIGCall;
        public System.Windows.Forms.ToolStripMenuItem tsGenerateIGLevel;
        public System.Windows.Forms.ToolStripMenuItem tsUpdateIGLevel;
        public System.Windows.Forms.ToolStripMenuItem tsGenerateXltCall;
        public System.Windows.Forms.ToolStripMenuItem enhancedCandleStickChartToolStripMenuItemSub;
        public System.Windows.Forms.ToolStripMenuItem tsEnhancedCandleStickMain;
    }
}
