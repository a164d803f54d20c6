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
        /// <summary>
        /// Static, so the elapsed handlers of every GraphBaseContainer instance take this one lock,
        /// not only the two timers of a single panel.
        /// </summary>
        private static readonly object timerSync = new object();

        GraphContainer graphContainer;

        private List<XltOptCall> xltCallList;

        private List<string> nameList = new List<string>();

        private int sequenceCounter = 3;

        public List<IgniteCallTemp> lstTempCalls = new List<IgniteCallTemp>();

        public IgniteCall igcUpdateCall;

        public IgniteHitList igcUpdateHL;

        public int _IgCallIndex;

        public int xltOptCallIndex;

        public int atcCallIndex;

        public int IgniteUpdateCount = 0;

        public System.Timers.Timer CBTimer;

        public System.Timers.Timer TmpCBTimer;

        public XltOptCall xltoptUpdateCall;

        public IgniteCall IgcUpdateCall
        {
            get { return igcUpdateCall; }
        }

        /// <summary>
        /// Every read builds a fresh copy of CommonData.XltOptCalls and filters it. Callers get a
        /// new list each time, and later changes to the shared list do not reach a list already
        /// returned.
        /// </summary>
        public List<XltOptCall> lstTempXLTCalls
        {
            get
            {
                xltCallList = new List<XltOptCall>(CommonData.XltOptCalls);
                // The list is new on every read, so its default view is new too, and this sort
                // description never stacks up across reads. The sort only orders the view's
                // enumeration by CallId, highest first. The returned list keeps the order of
                // CommonData.XltOptCalls.
                ICollectionView view = CollectionViewSource.GetDefaultView(xltCallList);
                view.SortDescriptions.Add(new SortDescription("CallId", ListSortDirection.Descending));
                xltCallList.TrimExcess();
                // The loop walks the sorted view, but removals go to the underlying list. A call
                // survives only when its strategy is one of the eight names below and that
                // strategy's status is Open.
                foreach (XltOptCall xltOptCall in CollectionViewSource.GetDefaultView(xltCallList))
                {
                    // A null strategy skips the switch and goes straight to removal.
                    if (xltOptCall.Strategy != null)
                    {
                        // Names must match exactly, including case; any other text falls out of
                        // the switch and is removed. The status is read from a static member of
                        // XltOptCall chosen by strategy name, not from the call itself. All calls
                        // of one strategy are therefore kept or dropped together.
                        switch (xltOptCall.Strategy)
                        {
                            case "Bullish call spread": if (XltOptCall.BcsCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bearish put spread": if (XltOptCall.BpsCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Long Straddle": if (XltOptCall.EouCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Short Straddle": if (XltOptCall.ExuCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bullish ratio call back spread": if (XltOptCall.LrbCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bearish ratio put back spread": if (XltOptCall.LprCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bullish ratio call spread": if (XltOptCall.LrsCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bearish ratio put spread": if (XltOptCall.LrpCallStatus == Constants.TradeStatus.Open) continue; break;
                        }
                    }
                    // Reached after a case breaks (status not Open) or when no case matched.
                    xltCallList.Remove(xltOptCall);
                }
                return xltCallList;
            }
        }

        public int IgCallIndex
        {
            set { _IgCallIndex = value; }
            get { return _IgCallIndex; }
        }
        

        public int XltOptCallIndex
        {
            set { xltOptCallIndex = value;  }
            get { return xltOptCallIndex; }
        }

        public int AtcCallIndex
        {
            set { atcCallIndex = value; }
            get { return atcCallIndex; }
        }

        private int chartPageIndex;

        public int ChartPageIndex
        {
            set { chartPageIndex = value; }
            get { return chartPageIndex; }
        }

        public string CurrentCBName
        {
            get { return chartBookNameToolStripMenuItem.Text; }
            set
            {
                // Assigns only when the text differs, so setting the same name again does not
                // touch the menu item.
                if (chartBookNameToolStripMenuItem.Text != value)
                    chartBookNameToolStripMenuItem.Text = value;
            }
        }

        public event OnATCReportWindowOpenHandler OnATCReportWindowOpen;

        public event OnChangeScripForChartBookHandler OnChangeScripForChartBook;

        public event OnChangeScripForIgniteHandler OnChangeScripForIgnite;

        public DateTime sDate, eDate;
        public int RsiDivergenceStartIndex = 0;
        public int RsiDivergenceEndIndex = 0;
        public float STRsi = 0;
        public float EPrice = 0;
        public float ERsi = 0;
        public float SPrice = 0;
        public string[] strategyInfoArr = new string[] { };
        public string[] strategyInfoStudyWiseArr = new string[] { };
        public string[] strategyInfoDollorArr = new string[] { };

        /// <summary>The chart container this book works on (the active one, or the one a menu was opened from).</summary>
        internal GraphContainer anz;

        public string PrevMode = string.Empty;
        public Pelralix.TradeTiger.TradeHunter.THCallDetails thUpdateCalls;
        public Pelralix.TradeTiger.TradeHunter.THZoneDetails thZoneUpdateDetails;
        public List<TradeHunterCallTemp> lstTempThCalls = new List<TradeHunterCallTemp>();

        public GraphBaseContainer()
        {
            InitializeComponent();
            // Set after InitializeComponent so this height replaces the one from the designer.
            toolStripChartToolsMenuVisible.Height = 50;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            IndicatorLib.ChangeIndicatorType(IndicatorType.Select);
            graphContainer = (GraphContainer)this.ParentForm;
            // The stock investor item is shown only when the ResearchModule key exists and maps to
            // true. A missing key hides it, the same as false.
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ResearchModule))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.ResearchModule])
                {
                    stockInvestorToolStripMenuItem.Visible = true;
                }
                else
                {
                    stockInvestorToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                stockInvestorToolStripMenuItem.Visible = false;
            }
            SetPortfolioWatchlist();
            // Both timers are created stopped; SetCurrentScripTimer starts and stops them. CBTimer
            // fires every 3000 ms and runs BindCurrentScrip. TmpCBTimer fires every 1000 ms and
            // runs winRefresh.
            CBTimer = new System.Timers.Timer(3000);
            CBTimer.Elapsed += new ElapsedEventHandler(OnCBTimer_Elapsed);
            TmpCBTimer = new System.Timers.Timer(1000);
            TmpCBTimer.Elapsed += new ElapsedEventHandler(opnTimer_Elapsed);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the UI work is marshalled
        /// onto the UI thread with Invoke.
        /// </summary>
        void opnTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                lock (timerSync)
                {
                    // Invoke throws when the control has no window handle, as before it is shown
                    // or after it is disposed, so the tick is skipped then.
                    if (!this.IsHandleCreated)
                        return;
                    // Invoke blocks until winRefresh finishes on the UI thread, and timerSync
                    // stays held meanwhile. A tick from the other timer, or from another panel,
                    // waits for it. An exception thrown inside winRefresh comes back through
                    // Invoke and is reported as Error 631.
                    this.Invoke(new MethodInvoker(winRefresh));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(null, "Error 631," + ex.Message + "\nStackTrace=" + ex.StackTrace);
            }
        }

        public void OnCBTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                lock (timerSync)
                {
                    if (!this.IsHandleCreated)
                        return;
                    // Same pattern as the 1000 ms timer. An exception from BindCurrentScrip is
                    // reported as Error 632.
                    this.Invoke(new MethodInvoker(BindCurrentScrip));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(null, "Error 632," + ex.Message + "\nStackTrace=" + ex.StackTrace);
            }
        }

        /// <summary>
        /// True resets sequenceCounter to 3, runs SignChange and starts both timers. False acts
        /// only while CBTimer is running: it sets sequenceCounter to 0, runs ReverseSign and stops
        /// both timers. A false call with CBTimer already stopped changes nothing.
        /// </summary>
        public void SetCurrentScripTimer(bool timerStatus)
        {
            try
            {
                if (timerStatus)
                {
                    // The counter is set before the handle check, so it changes even when the
                    // method returns early.
                    sequenceCounter = 3;
                    // Without a handle this returns before Start, so both timers stay stopped.
                    if (!this.IsHandleCreated)
                        return;
                    // Invoke runs SignChange on the UI thread and waits for it. The timers
                    // therefore start only after it has finished, and the first tick comes after
                    // the sign change.
                    this.Invoke(new MethodInvoker(SignChange));
                    TmpCBTimer.Start();
                    CBTimer.Start();
                }
                else
                {
                    if (CBTimer.Enabled)
                    {
                        // The counter is already 0 when the handle check below returns early. In
                        // that case Stop is never reached and both timers keep running.
                        sequenceCounter = 0;
                        if (!this.IsHandleCreated)
                            return;
                        // ReverseSign runs and completes on the UI thread before the timers are
                        // stopped.
                        this.Invoke(new MethodInvoker(ReverseSign));
                        TmpCBTimer.Stop();
                        CBTimer.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(this, "SetCurrentScripTimer " + ex.Message + "\nStackTrace=" + ex.StackTrace);
            }
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // With no chart in the content panel, a message is shown and nothing is refreshed.
                if (ChartContentContainer.ContentPanel.Controls.Count == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("No Chart available under current profile.");
                    return;
                }
                // Copies the checked state and tooltip of the parent form's tsRefresh so both
                // buttons show the same state. The cast expects the parent to be a GraphContainer.
                // Any other parent, or none, throws, and the catch reports it as Error 633.
                this.tsUpdate.Checked = ((GraphContainer)this.ParentForm).tsRefresh.Checked;
                this.tsUpdate.ToolTipText = ((GraphContainer)this.ParentForm).tsRefresh.ToolTipText;
                // Refresh repaints this control at once, before RefreshChart runs.
                this.Refresh();
                RefreshChart();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(this, "Error 633:" + ex.ToString());
            }
        }

        private System.Windows.Forms.ToolStripMenuItem scanToolStripMenuItem;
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
        private System.Windows.Forms.ToolStripMenuItem chartBookNameToolStripMenuItem;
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
        private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
        public System.Windows.Forms.ToolStripDropDownButton tsIGTools;
        public System.Windows.Forms.ToolStripMenuItem tsGenerateIGCall;
        public System.Windows.Forms.ToolStripMenuItem tsUpdateIGCall;
        public System.Windows.Forms.ToolStripMenuItem tsGenerateIGLevel;
        public System.Windows.Forms.ToolStripMenuItem tsUpdateIGLevel;
        public System.Windows.Forms.ToolStripMenuItem tsGenerateXltCall;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem1;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem2;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem3;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem4;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem5;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem6;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem7;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem8;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem9;
        public System.Windows.Forms.ToolStripMenuItem enhancedCandleStickChartToolStripMenuItemSub;
        private System.Windows.Forms.ToolStripButton toolButton1;
        private System.Windows.Forms.ToolStripButton toolButton2;
        private System.Windows.Forms.ToolStripButton toolButton3;
        private System.Windows.Forms.ToolStripButton toolButton4;
        private System.Windows.Forms.ToolStripSeparator toolSeparator1;
        private System.Windows.Forms.ToolStripButton toolButton5;
        private System.Windows.Forms.ToolStripButton toolButton6;
        private System.Windows.Forms.ToolStripButton toolButton7;
        private System.Windows.Forms.ToolStripSeparator toolSeparator2;
        private System.Windows.Forms.ToolStripButton toolButton8;
        private System.Windows.Forms.ToolStripButton toolButton9;
        private System.Windows.Forms.ToolStripButton toolButton10;
        private System.Windows.Forms.ToolStripButton toolButton11;
        private System.Windows.Forms.ToolStripButton toolButton12;
        private System.Windows.Forms.ToolStripSeparator toolSeparator3;
        private System.Windows.Forms.ToolStripButton toolButton13;
        private System.Windows.Forms.ToolStripButton toolButton14;
        private System.Windows.Forms.ToolStripButton toolButton15;
        private System.Windows.Forms.ToolStripSeparator toolSeparator4;
        private System.Windows.Forms.ToolStripButton toolButton16;
        public System.Windows.Forms.ToolStripMenuItem tsEnhancedCandleStickMain;
        private System.Windows.Forms.ToolStripButton toolButton17;
        private System.Windows.Forms.ToolStripButton toolButton18;
        private System.Windows.Forms.ToolStripMenuItem extraMenuItem;
        private System.Windows.Forms.ToolStripButton toolButton19;
    }
}
