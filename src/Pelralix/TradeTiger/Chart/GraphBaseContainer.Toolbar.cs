using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The handlers of the chart window's tool strip that its designer (GraphBaseContainer.InitializeComponent) wires.
    /// An item of the strip that the chart's context menu (GraphContainer_Class) also holds
    /// does what the chart's item does: it clicks the chart's item, as the chart's keyboard shortcuts
    /// (GraphContainer.PerformAction) do. The chart is the one the window holds (anz, SetGraphContainerTagging).
    /// </summary>
    public partial class GraphBaseContainer
    {
        /// <summary>
        /// Lets a caller set the chart directly instead of going through the parent: the chart the window's tool strip
        /// works on.
        /// </summary>
        public void SetGraphContainerTagging(GraphContainer gc)
        {
            // Lets a caller set the chart directly instead of going through the parent.
            anz = gc;
        }

        /// <summary>
        /// The strip docked at the bottom shows the current mode centred (GraphBaseContainer.CenterCurrentMode).
        /// </summary>
        private void BottomToolStripPanel_ControlAdded(object a, ControlEventArgs e)
        {
            tsCurrentMode.TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// The strip docked at the left shows the current mode at the top left (GraphBaseContainer.TopLeftCurrentMode).
        /// </summary>
        private void LeftToolStripPanel_ControlAdded(object a, ControlEventArgs e)
        {
            tsCurrentMode.TextAlign = ContentAlignment.TopLeft;
        }

        /// <summary>
        /// The strip docked at the right shows the current mode at the top left (GraphBaseContainer.AlignCurrentModeTopLeft).
        /// </summary>
        private void RightToolStripPanel_ControlAdded(object a, ControlEventArgs e)
        {
            tsCurrentMode.TextAlign = ContentAlignment.TopLeft;
        }

        /// <summary>
        /// The strip docked at the top shows the current mode centred (GraphBaseContainer.AlignCurrentModeCenter).
        /// </summary>
        private void TopToolStripPanel_ControlAdded(object a, ControlEventArgs e)
        {
            tsCurrentMode.TextAlign = ContentAlignment.MiddleCenter;
        }

        private void tsMousePointerMain_MouseDown(object a, MouseEventArgs e)
        {
            try
            {
                // The item's Name and Text follow the tracker-ball check state. ArrangeToolBar
                // matches strip items by Name, so this renaming changes which saved entry the item
                // pairs with.
                if (anz.trackerBallToolStripMenuItem.Checked)
                {
                    tsMousePointerMain.Name = Constants.C_PERIODICITYMENU;
                    tsMousePointerMain.Text = Constants.C_PERIODICITYMENU;
                }
                else
                {
                    tsMousePointerMain.Name = Constants.C_PLAYLASTMINUTE;
                    tsMousePointerMain.Text = Constants.C_PLAYLASTMINUTE;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "tsHideUnHide_DropDownOpening(); " + ex);
            }
        }

        /// <summary>The chart window's content panel has loaded: the chart fills it.</summary>
        private void ContentPanel_Load(object sender, EventArgs e)
        {
            if (anz != null)
            {
                anz.Dock = DockStyle.Fill;
            }
        }

        /// <summary>An item of the tool strip is clicked: the window's cursor is the plain arrow again.</summary>
        private void ToolStripChartToolsMenuVisible_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SetupMouseCursor();
        }

        /// <summary>The tool strip loses the focus: the window's cursor is the plain arrow.</summary>
        private void ToolStripChartToolsMenuVisible_Leave(object sender, EventArgs e)
        {
            SetupMouseCursor();
        }

        /// <summary>The mouse leaves the tool strip: the window's cursor is the plain arrow.</summary>
        private void ToolStripChartToolsMenuVisible_MouseLeave(object sender, EventArgs e)
        {
            SetupMouseCursor();
        }

        /// <summary>The mouse is pressed on an item of the tool strip: the window's cursor is the plain arrow.</summary>
        private void tsLineMain_MouseDown(object sender, MouseEventArgs e)
        {
            SetupMouseCursor();
        }

        /// <summary>The mouse is pressed on the Ignite exit item: the window's cursor is the plain arrow.</summary>
        private void tsFibonacciTradeLine_MouseDown(object sender, MouseEventArgs e)
        {
            SetupMouseCursor();
        }

        /// <summary>The mouse is pressed on the chart book item: the window's cursor is the plain arrow.</summary>
        private void tsBuy_MouseDown(object sender, MouseEventArgs e)
        {
            SetupMouseCursor();
        }

        /// <summary>The interval button opens its list of intervals.</summary>
        private void tsIntervalMain_ButtonClick(object sender, EventArgs e)
        {
            tsIntervalMain.ShowDropDown();
        }

        /// <summary>The interval list opens with the chart's interval ticked (the chart's interval menu ticks it too).</summary>
        private void tsIntervalMain_DropDownOpened(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in tsIntervalMain.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.Checked = anz != null && string.Equals(menuItem.Text, anz.GraphKey.Interval, StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>The pointer button switches the chart between its tracker ball and its cross hair.</summary>
        private void tsMousePointerMain_Click(object sender, EventArgs e)
        {
            if (anz.trackerBallToolStripMenuItem.Checked)
            {
                anz.crossHairToolStripMenuItem.PerformClick();
            }
            else
            {
                anz.trackerBallToolStripMenuItem.PerformClick();
            }
        }

        private void tsZoomInMain_Click_1(object sender, EventArgs e)
        {
            anz.mnuGraph_ZoomIn.PerformClick();
        }

        private void tsZoomOutMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_ZoomOut.PerformClick();
        }

        private void tsZoomBoxMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_ZoomBox.PerformClick();
        }

        private void tsZoomResetMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_ZoomReset.PerformClick();
        }

        private void tsDateRangeSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_DateRange.PerformClick();
        }

        private void lineToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_Line.PerformClick();
        }

        private void barToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_Bar.PerformClick();
        }

        private void candleStickToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_CandleStick.PerformClick();
        }

        private void heikinAshiToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_HeikinAshi.PerformClick();
        }

        private void renkoToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_Renko.PerformClick();
        }

        private void enhancedCandleStickChartToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_EnhancedCandleStick.PerformClick();
        }

        /// <summary>The tools list opens with the chart's current drawing tool ticked.</summary>
        private void tsToolsMain_DropDownOpened(object sender, EventArgs e)
        {
            mnuGraph_TrendLineSub.Checked = anz.IndicatorType == IndicatorType.TrendLine;
            mnuGraph_HorizontalLineSub.Checked = anz.IndicatorType == IndicatorType.HorizontalLine;
            mnuGraph_VerticalLineSub.Checked = anz.IndicatorType == IndicatorType.VerticalLine;
            mnuGraph_RetracementLineSub.Checked = anz.IndicatorType == IndicatorType.RetracementLine;
        }

        /// <summary>Hide and unhide of the chart's drawings.</summary>
        public void tsHideUnHide_Click_1(object sender, EventArgs e)
        {
            anz.hideUnhideToolsToolStripMenuItem.PerformClick();
        }

        private void removeLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_RemoveLines.PerformClick();
        }

        private void mnuGraph_VerticalLineSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_VerticalLine.PerformClick();
        }

        private void mnuGraph_HorizontalLineSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_HorizontalLine.PerformClick();
        }

        private void mnuGraph_TrendLineSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_TrendLine.PerformClick();
        }

        private void mnuGraph_RetracementLineSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_RetracementLine.PerformClick();
        }

        private void mnuGraph_FreeLineSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_FreeLine.PerformClick();
        }

        private void fibonacciExtensionToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.fibonacciExtensionToolStripMenuItem.PerformClick();
        }

        private void pitchForkToolStripMenuItemSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_PitchFork.PerformClick();
        }

        private void mnuGraph_SymbolSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_Symbol.PerformClick();
        }

        private void mnuGraph_Text_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_Text.PerformClick();
        }

        private void freeHandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.freeHandToolStripMenuItem.PerformClick();
        }

        /// <summary>Parallel lines: the chart's pitchfork, which draws its median with the lines parallel to it.</summary>
        private void tsParallelMain_tsToolsMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_PitchFork.PerformClick();
        }

        private void fibonacci_Fan_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_FibFan.PerformClick();
        }

        private void fibonacci_Arc_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_FibArc.PerformClick();
        }

        /// <summary>Fibonacci line: the chart's Fibonacci retracement.</summary>
        private void fibonacci_Line_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_RetracementLine.PerformClick();
        }

        private void measureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_MeasureTool.PerformClick();
        }

        /// <summary>Ignite: the chart's entry line.</summary>
        private void igniteEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_EntryLine.PerformClick();
        }

        /// <summary>Ignite (tool strip button): the chart's entry line.</summary>
        private void measureIgniteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_EntryLine.PerformClick();
        }

        /// <summary>Ignite exit: the chart's target line.</summary>
        private void measureIgniteExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_TargetLine.PerformClick();
        }

        /// <summary>Drawing Tools shows or hides the strip of drawing tools.</summary>
        private void tsDrawingToolsMain_Click(object sender, EventArgs e)
        {
            toolStripChartToolsMenuVisible.Visible = !toolStripChartToolsMenuVisible.Visible;
        }

        private void tsRetracementLineMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_RetracementLine.PerformClick();
        }

        private void tsFreeLineMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_FreeLine.PerformClick();
        }

        private void tVerticalLineMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_VerticalLine.PerformClick();
        }

        private void tsHorizontalLineMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_HorizontalLine.PerformClick();
        }

        private void tsEntry_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_EntryLine.PerformClick();
        }

        private void tsStopLoss_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_StopLoss.PerformClick();
        }

        private void tsTarget_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_TargetLine.PerformClick();
        }

        private void tsDemandZone_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_DemandZone.PerformClick();
        }

        private void tsSupplyZone_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_SupplyZone.PerformClick();
        }

        /// <summary>Remove Ignite Tools: the chart's drawings are removed.</summary>
        private void tsRemoveIgniteToolsSub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_RemoveLines.PerformClick();
        }

        /// <summary>Remove Drawings: the chart's drawings are removed.</summary>
        private void toolStripRemoveToolsMain_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_RemoveLines.PerformClick();
        }

        /// <summary>The study button adds a study to the chart.</summary>
        private void tsStudyMain1_ButtonClick(object sender, EventArgs e)
        {
            anz.mnuGraph_AddStudy.PerformClick();
        }

        /// <summary>The study list opens with its items usable only when the chart's studies are not blocked.</summary>
        private void tsStudyMain1_DropDownOpened(object sender, EventArgs e)
        {
            tsRemoveStudySub.Enabled = anz.isStudyape_allowed();
            tsModifyStudySub.Enabled = anz.isStudyape_allowed();
        }

        private void tsRemoveStudySub_Click_1(object sender, EventArgs e)
        {
            anz.mnuGraph_RemoveStudy.PerformClick();
        }

        private void tsModifyStudySub_Click_1(object sender, EventArgs e)
        {
            anz.mnuGraph_ModifyStudy.PerformClick();
        }

        private void tsHideUnhideStudySub_Click(object sender, EventArgs e)
        {
            anz.mnuGraph_HideUnHide.PerformClick();
        }

        /// <summary>The recent studies list opens with the studies on the chart (its panes other than the price pane); picking one adds a study.</summary>
        private void tsRecentFourStudiesSub_DropDownOpened(object sender, EventArgs e)
        {
            tsRecentFourStudiesSub.DropDownItems.Clear();
            foreach (string study in anz.graphInstContainer.Keys.Where(key => key != "PRICEBAR_1"))
            {
                tsRecentFourStudiesSub.DropDownItems.Add(study, null, tsStudyMain1_ButtonClick);
            }
        }

        /// <summary>The all-studies list opens with the study item of the chart (adding a study picks it there).</summary>
        private void tsAllStudiesSub_DropDownOpened(object sender, EventArgs e)
        {
            tsAllStudiesSub.DropDownItems.Clear();
            tsAllStudiesSub.DropDownItems.Add(anz.mnuGraph_AddStudy.Text, null, tsStudyMain1_ButtonClick);
        }

        /// <summary>The linking list opens with the charts' link ticked (EnableChartLinking).</summary>
        private void tsChartLinkingMain_DropDownOpened(object sender, EventArgs e)
        {
            EnableChartLinking();
        }

        private void tsLinkByNoneSub_Click(object sender, EventArgs e)
        {
            anz.noneToolStripMenuItem.PerformClick();
            EnableChartLinking();
        }

        private void tsLinkByScripSub_Click(object sender, EventArgs e)
        {
            anz.scripToolStripMenuItem.PerformClick();
            EnableChartLinking();
        }

        private void tsLinkByPeriodSub_Click(object sender, EventArgs e)
        {
            anz.periodToolStripMenuItem.PerformClick();
            EnableChartLinking();
        }

        private void tsLinkByExchangeSub_Click(object sender, EventArgs e)
        {
            anz.exchangeToolStripMenuItem.PerformClick();
            EnableChartLinking();
        }

        /// <summary>Search changes the chart's scrip (the chart's Change Scrip).</summary>
        private void tsChangeScripMain_ButtonClick(object sender, EventArgs e)
        {
            anz.mnuGraph_ChangeScrip.PerformClick();
        }

        private void mnuGraph_Volume_Click(object sender, EventArgs e)
        {
            anz.mnuVolume.PerformClick();
        }

        private void mnuGraph_AddPriceAlert_Click(object sender, EventArgs e)
        {
            anz.addPriceAlertToolStripMenuItem.PerformClick();
        }

        /// <summary>Manual Order Entry opens the order window on the chart's scrip (the chart's buy order).</summary>
        private void tsManualOrderEntry_Click(object sender, EventArgs e)
        {
            anz.PerformAction(Constants.ActionName.Buy_Order);
        }

        /// <summary>The mode list opens with the chart's mode ticked.</summary>
        private void tsMode_DropDownOpened(object sender, EventArgs e)
        {
            tsMyAnalysis.Checked = anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis;
            stockInvestorToolStripMenuItem.Checked = anz.ChartMode == WinFormChartConstant.Mode.StockInvestor;
        }

        /// <summary>My Analysis (tsMyAnalysis_Click): the chart takes the My Analysis mode, which the current mode label shows.</summary>
        private void ShowMyAnalysis(EventArgs e)
        {
            anz.ChartMode = WinFormChartConstant.Mode.MyAnalysis;
            tsCurrentMode.Text = tsMyAnalysis.Text;
        }

        /// <summary>Stock Investor: the chart takes the Stock Investor mode, which the current mode label shows.</summary>
        public void stockInvestorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            anz.ChartMode = WinFormChartConstant.Mode.StockInvestor;
            tsCurrentMode.Text = stockInvestorToolStripMenuItem.Text;
        }

        /// <summary>Copy To: the chart's drawings are copied to the clipboard list the chart keeps (its copied tools).</summary>
        public void tsCopyTo_Click(object sender, EventArgs e)
        {
            anz.PerformAction(Constants.ActionName.CloneTrendline);
        }

        /// <summary>General Settings: the chart's settings.</summary>
        private void tsGeneralSettings_Click(object sender, EventArgs e)
        {
            anz.mnuSettings.PerformClick();
        }

        /// <summary>ToolBar Settings shows or hides the chart's own tool menu (the chart's Show Tool Menu).</summary>
        private void tsToolBarSettings_Click(object sender, EventArgs e)
        {
            anz.toolStripShowToolMenu.PerformClick();
        }

        /// <summary>Play: the chart takes its ticks again.</summary>
        private void toolStripButtonPlay_Click(object sender, EventArgs e)
        {
            anz.IsPaused = false;
            tsPlay.Visible = false;
            tsPause.Visible = true;
            tsPause.Enabled = true;
        }

        /// <summary>Pause: the chart holds its ticks.</summary>
        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {
            anz.IsPaused = true;
            tsPlay.Visible = true;
            tsPlay.Enabled = true;
            tsPause.Visible = false;
        }

        /// <summary>IG Tools opens its list (generate and update of Ignite calls and levels).</summary>
        private void tsIGTools_Click(object sender, EventArgs e)
        {
            tsIGTools.ShowDropDown();
        }

        /// <summary>Update IG Levels: the chart's Ignite settings (its IgniteSettingsLevels shortcut).</summary>
        private void tsUpdateIGLevel_Click(object sender, EventArgs e)
        {
            anz.PerformAction(Constants.ActionName.IgniteSettingsLevels);
        }

        /// <summary>
        /// Update XLT Call / Exit: the XLT option call the window updates (xltoptUpdateCall) is sent as an update of the
        /// call (the chart's OnXltOptGenerateCall), when there is one.
        /// </summary>
        private void tsUpdateXLTCall_Click(object sender, EventArgs e)
        {
            if (xltoptUpdateCall != null)
            {
                anz.RaiseGenerateXltOptCall(xltoptUpdateCall, Constants.TradeRequestTranCode.TTXltOptUpdateCall);
            }
        }

        /// <summary>Report: the ATC report window of the chart's scrip (OnATCReportWindowOpen).</summary>
        private void tsATCOrderReport_Click(object sender, EventArgs e)
        {
            if (OnATCReportWindowOpen != null)
            {
                OnATCReportWindowOpen(anz.GraphKey.Exchange, anz.GraphKey.ScripCode, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Fills the Saved Market Watch list of the chart book with the client's market watches (by their names); a
        /// watch picked there becomes the chart book (LoadMarketWatchChartBook).
        /// </summary>
        private void SetPortfolioWatchlist()
        {
            tsSavedMarketWatchSub.DropDownItems.Clear();
            if (TradeTigerClient.Reference == null || TradeTigerClient.Reference.FeedServerExchanges == null)
            {
                return;
            }
            foreach (string watchName in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Keys)
            {
                tsSavedMarketWatchSub.DropDownItems.Add(watchName, null, LoadMarketWatchChartBook);
            }
        }

        /// <summary>The window is drawn again (the chart book's one-second timer).</summary>
        private void winRefresh()
        {
            this.Refresh();
        }

        /// <summary>The chart book shows the scrip its chart is on (the chart book's three-second timer).</summary>
        private void BindCurrentScrip()
        {
            if (anz != null)
            {
                ChartBookControl.btnCurrentScrip.Content = anz.GraphKey.ScripName;
            }
        }

        /// <summary>Update: the chart asks its owner for its data again (the chart's Refresh shortcut).</summary>
        private void RefreshChart()
        {
            anz.PerformAction(Constants.ActionName.Refresh);
        }
    }
}
