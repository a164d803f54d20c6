/*
 * Switches the chart control into MyAnalysis mode and keeps its toolbars, menus and play/pause
 * buttons in line with the user's module access and saved toolbar settings. Most methods read the
 * parent GraphContainer, held in the anz field, for the current chart mode and tool state, so the
 * control must sit inside a GraphContainer before they run. Back and Forward move a per-mode
 * position counter (IgniteUpdateCount, agsOptionsCounter or stockInvestorCounter) and reload raw
 * data through updateRawDataInGC. UpdateChart takes the stock, group and call id from the pending
 * update object of the current mode. ApplyAutoMode and EnableOrDisableChartBookMenuForLoadChart
 * re-post cross-thread calls to the UI thread, and errors are reported through GeneralEvents
 * rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// used to set the charts tab to my analysis mode with initial settings done.
        /// </summary>
        private void setMyAnalysisMode(EventArgs e)
        {
            // All steps share one try block, so an exception partway through leaves the menus in
            // whatever state had been reached and is only reported through GeneralEvents.
            try
            {
                // Every Ignite and XLT tool menu is hidden first and IgniteUpdateCount is reset,
                // so the access checks below only ever turn items back on.
                tsCopyTo.Visible = false;
                IgniteUpdateCount = 0;
                UtilityExt.UpdateTextInToolStripTextBox(tsUpdate, "Update");
                UtilityExt.SetVisibilityOfToolStripMenus(tsGenerateIGCall, false);
                UtilityExt.SetVisibilityOfToolStripMenus(tsGenerateIGLevel, false);
                UtilityExt.SetVisibilityOfToolStripMenus(tsUpdateIGCall, false);
                UtilityExt.SetVisibilityOfToolStripMenus(tsUpdateIGLevel, false);
                UtilityExt.SetVisibilityOfToolStripDropDownButton(tsIGTools, false);
                UtilityExt.SetVisibilityOfToolStripDropDownButton(tsRemoveToolsMain, true);
                UtilityExt.SetVisibilityOfToolStripMenus(tsGenerateXltCall, false);
                UtilityExt.SetVisibilityOfToolStripMenus(aol, false);
                // The cast throws InvalidCastException when Parent is another control type; the
                // result is kept in the anz field and used by the rest of this method.
                anz = ((GraphContainer)this.Parent);

                // XLT options access shows the tools drop-down and the XLT call generator, while
                // aol stays hidden either way.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.XLT_OPTIONS))
                {
                    tsIGTools.Visible = true;
                    UtilityExt.SetVisibilityOfToolStripMenus(tsGenerateXltCall, true);
                    UtilityExt.SetVisibilityOfToolStripMenus(aol, false);
                }

                // Ignite levels access shows the level generator but keeps the level update item
                // hidden; both access checks can pass and each only adds items.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.IGNITE_LEVELS))
                {
                    tsIGTools.Visible = true;
                    UtilityExt.SetVisibilityOfToolStripMenus(tsGenerateIGLevel, true);
                    UtilityExt.SetVisibilityOfToolStripMenus(tsUpdateIGLevel, false);
                }

                tsPitchForkMain.Visible = true;
                tsChartBookListMain.Visible = true;
                tsChartBookSettingsSub.Visible = true;
                tsLastViewd10ScripsSub.Visible = true;
                tspredefinedMarketWatchToolStripMenuItemSub.Visible = true;
                tsFavoriteMain.Visible = true;
                aoj.Visible = true;

                // This refresh runs only when the chart is already in MyAnalysis; when arriving
                // from another mode, the second refresh near the end of the method covers it after
                // the mode has been switched.
                if (RawCacheForLast4TimeFrames.GetInstance().ocLastViewed4TimeFrames != null && anz != null)
                {
                    if (anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        updateLastViewedStockDropDown(true);
                    }
                }
                // The mode text set here is compared again further down when the MyAnalysis check
                // state is chosen.
                UtilityExt.UpdateTextInToolStripTextBox(tsCurrentMode, "Favourite Chart");
                UtilityExt.SetVisibilityOfToolStripMenus(tsUpdate, false);
                // setPlayPauseButtons sets this flag to false again when the "BSESN-I-E" chart is
                // not paused.
                anz.isParallelToolPending = true;
                tsHorizontalLineMain.Visible = true;
                tsTrendLineMain.Visible = true;
                tsFibonacciLineMain.Visible = true;
                tsFreeLineMain.Visible = true;
                tsParallelMain.Visible = true;
                tsParallelMain_tsToolsMain.Visible = true;
                tsRetracementLineMain.Visible = true;
                tVerticalLineMain.Visible = true;
                tsMeasureToolMain.Visible = true;
                tsFibonacciArcMain.Visible = true;
                tsFibonacciFanMain.Visible = true;
                apo.Visible = true;
                app.Visible = true;
                // The zone, entry, stop-loss and target tools are shown when any of the three
                // access conditions holds; nothing here hides them, so when none holds they keep
                // their earlier visibility.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.INTRADAY_MASTER_TREND) || UserInfo.isBasicNonprofessionalUser() || UserInfo.HasModuleAccess(Constants.eAccessModule.ANGEL_ONE_OR_CAPRI_GLOBAL_BASIC))
                {
                    tsDemandZoneMain.Visible = true;
                    tsSupplyZoneMain.Visible = true;
                    tsDemandZoneSub.Visible = true;
                    tsSupplyZoneSub.Visible = true;
                    tsEntryM1.Visible = true;
                    tsStoplossMain.Visible = true;
                    tsTargetMain.Visible = true;
                    tsEntrySub.Visible = true;
                    tsStopLossSub.Visible = true;
                    tsTargetSub.Visible = true;
                    anz.mnuGraph_PitchFork.Visible = true;
                    anz.mnuGraph_DemandZone.Visible = true;
                    anz.mnuGraph_SupplyZone.Visible = true;
                    anz.mnuGraph_EntryLine.Visible = true;
                    anz.mnuGraph_StopLoss.Visible = true;
                }

                // PrevMode records the mode before the switch as a string, so the checks below
                // know where the user came from. For example, arriving from IgniteCalls gives
                // PrevMode "IgniteCalls", the container is moved to MyAnalysis, and the tool list
                // is cleared below.
                PrevMode = anz.ChartMode.ToString();

                if (anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                    anz.updateChartMode(WinFormChartConstant.Mode.MyAnalysis);

                // When the chart was already in MyAnalysis, the current analysis is saved by
                // calling the save button handler with null sender and arguments.
                if (PrevMode.Equals(WinFormChartConstant.Mode.MyAnalysis.ToString()))
                    btnSaveAnalysis_Click(null, null);

                // The tool list is cleared and the pitchfork recreated when the caller passes
                // event arguments, or when the previous mode was IgniteCalls, IgniteLevels or
                // XLTCalls; a null e coming from any other mode keeps the existing tools.
                if (e != null
                    || (PrevMode.Equals(WinFormChartConstant.Mode.IgniteCalls.ToString())
                    || PrevMode.Equals(WinFormChartConstant.Mode.IgniteLevels.ToString())
                    || PrevMode.Equals(WinFormChartConstant.Mode.XLTCalls.ToString())))
                {
                    anz.lstTools.Clear();
                    PitchForkUtil.create(anz.oToolHolder, anz);
                }
                // The PitchFork context menu entry is added only when a graph is registered under
                // that key.
                if (anz.graphInstContainer.ContainsKey(GraphType.PitchFork.ToString()))
                {
                    ChartSettings.addToContextMenu(anz, GraphType.PitchFork.ToString());
                }
                AdjustGraphs();

                // Either branch is short-lived, because tsMyAnalysis is set checked
                // unconditionally after the loop below.
                if (tsCurrentMode.Text.Equals("Favourite Chart"))
                    tsMyAnalysis.Checked = false;
                else
                    tsMyAnalysis.Checked = true;

                UtilityExt.SetVisibilityOfToolStripMenus(tsATCOrderReport, false);
                // The pitchfork is created again on every call, after the graphs are adjusted and
                // whichever branch ran above.
                PitchForkUtil.create(anz.oToolHolder, anz);
                StatusBars.refreshMainGraphStatus(this);

                // For each graph whose menu item is not yet in the hide/unhide drop-down and which
                // is not the main graph, the last item already in that drop-down is unchecked; the
                // Count check keeps an empty drop-down from being indexed at -1.
                foreach (GraphDesigner gd in anz.graphInstContainer.Values)
                {
                    if (!tsHideUnHide.DropDown.Items.Contains(gd.scriptMenuItem))
                    {
                        if (!gd.isMainGraph)
                        {
                            if (tsHideUnHide.DropDown.Items.Count > 0)
                                ((ToolStripMenuItem)tsHideUnHide.DropDown.Items[tsHideUnHide.DropDown.Items.Count - 1]).Checked = false;
                        }
                    }

                }

                tsMyAnalysis.Checked = true;
                highlightModeMenu(WinFormChartConstant.Mode.MyAnalysis);
                ChartSettings.addToContextMenu(anz, anz, Constants.MENU_M1);

                // The chart book menus are enabled only for containers that are not load-chart
                // containers.
                if (!anz.IsLoadChartContainer)
                    EnableOrDisableChartBookMenuForLoadChart(true);

                // For the "BSESN-I-E" chart, automode is started below when the play button is
                // visible and the container is neither paused nor a load-chart container.
                ApplyAutoMode();

                if (RawCacheForLast4TimeFrames.GetInstance().strStockName.Equals("BSESN-I-E"))
                {
                    if (tsPlay.Visible && !anz.IsPaused && !anz.IsLoadChartContainer)
                        anz.playPauseAutomode(true);
                }

                // This second refresh runs after the mode switch, so it also covers entry from
                // other modes.
                if (RawCacheForLast4TimeFrames.GetInstance().ocLastViewed4TimeFrames != null)
                {
                    if (anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        updateLastViewedStockDropDown(true);
                    }
                }
                minimizeEmailPreview();
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes into the reported
                // message.
                GeneralEvents.Reference.ErrorOccured(this, "Error while analysis mode selection: " + ex.ToString());
            }
        }


        /// <summary>
        /// Clears the check mark on every item of the mode menu down to three levels of nesting;
        /// each item is cast to ToolStripMenuItem, so an item of another type throws, the exception
        /// is reported, and items after it stay checked.
        /// </summary>
        public void UncheckAllModeMenu()
        {
            try
            {
                foreach (ToolStripMenuItem myTsMenu in this.tsMode.DropDownItems)
                {
                    if (myTsMenu.DropDownItems.Count > 0)
                    {
                        foreach (ToolStripMenuItem myTsSubMenu in myTsMenu.DropDownItems)
                        {
                            if (myTsSubMenu.DropDownItems.Count > 0)
                            {
                                foreach (ToolStripMenuItem myTsSubSubMenu in myTsSubMenu.DropDownItems)
                                {
                                    myTsSubSubMenu.Checked = false;
                                }
                            }
                            myTsSubMenu.Checked = false;
                        }
                    }
                    myTsMenu.Checked = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorOccured(this, "UncheckAllModeMenu(): " + ex.ToString());
            }
        }

        /// <summary>
        /// A call from a non-UI thread is posted back with BeginInvoke and returns at once, so the
        /// caller does not wait for the buttons to change.
        /// </summary>
        public void ApplyAutoMode()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ApplyAutoMode()));
                return;
            }
            setPlayPauseButtons();
        }

        /// <summary>
        /// Re-reads Parent into anz before deciding the buttons, so it works on the current
        /// container even when called on its own.
        /// </summary>
        private void setPlayPauseButtons()
        {
            anz = ((GraphContainer)this.Parent);
            // Play and pause buttons only apply to the "BSESN-I-E" chart; any other stock hides
            // both and shows the side bar.
            if (RawCacheForLast4TimeFrames.GetInstance().strStockName.Equals("BSESN-I-E"))
            {
                // A load-chart container returns here and also skips the favourite menu step at
                // the end of the method.
                if (anz.IsLoadChartContainer)
                    return;

                // A paused chart offers Play, marks a parallel tool as pending and shows the side
                // bar; a running chart offers Pause, clears that flag and hides the side bar.
                if (anz.IsPaused)
                {
                    UtilityExt.SetVisibilityOfToolStripMenus(tsPlay, true);
                    tsPlay.Visible = true;
                    UtilityExt.SetVisibilityOfToolStripMenus(tsPause, false);
                    anz.isParallelToolPending = true;
                    setSideBar(true);
                }
                else
                {
                    UtilityExt.SetVisibilityOfToolStripMenus(tsPause, true);
                    UtilityExt.SetVisibilityOfToolStripMenus(tsPlay, false);
                    tsPause.Visible = true;
                    anz.isParallelToolPending = false;
                    setSideBar(false);
                }
            }
            else
            {
                UtilityExt.SetVisibilityOfToolStripMenus(tsPlay, false);
                UtilityExt.SetVisibilityOfToolStripMenus(tsPause, false);
                setSideBar(true);
            }
            // The favourite menu's visibility follows the toolbar settings first, and the direct
            // Visible assignment after it then shows the item regardless of the result.
            if (anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis && !anz.IsLoadChartContainer)
            {
                UtilityExt.SetVisibilityOfToolStripMenus(tsFavoriteMain, GetMenuVisibilityAsPerToolBarSettings(tsFavoriteMain.Text));
                tsFavoriteMain.Visible = true;
            }
        }


        /// <summary>
        /// Steps one entry back in the current mode's list and reloads the chart; it uses anz
        /// without re-reading Parent, so anz must already be set by an earlier call.
        /// </summary>
        private void Back(object sender, EventArgs e)
        {
            try
            {
                switch (anz.ChartMode)
                {
                    case WinFormChartConstant.Mode.StockInvestor:
                        // Each counter is floored at zero, and both branches reload, so pressing
                        // Back at the first entry reloads entry zero. Example: IgniteUpdateCount 0
                        // becomes -1, is reset to 0, and entry 0 is shown again.
                        stockInvestorCounter--;
                        if (stockInvestorCounter <= 0)
                        {
                            stockInvestorCounter = 0;
                            updateRawDataInGC(true, null, false);
                        }
                        else
                        {
                            updateRawDataInGC(true, null, false);
                        }
                        break;
                    case WinFormChartConstant.Mode.IgniteCalls:
                    case WinFormChartConstant.Mode.IgniteLevels:
                    case WinFormChartConstant.Mode.XLTCalls:

                        IgniteUpdateCount--;
                        if (IgniteUpdateCount <= 0)
                        {
                            IgniteUpdateCount = 0;
                            updateRawDataInGC(true, null, false);
                        }
                        else
                        {
                            updateRawDataInGC(true, null, false);
                        }
                        break;
                    case WinFormChartConstant.Mode.XLTOption:
                        agsOptionsCounter--;
                        if (agsOptionsCounter <= 0)
                        {
                            agsOptionsCounter = 0;
                            updateRawDataInGC(true, null, false);
                        }
                        else
                        {
                            updateRawDataInGC(true, null, false);
                        }
                        break;
                    case WinFormChartConstant.Mode.MyAnalysis:
                        // MyAnalysis has no list to step through; pitchfork annotations are saved
                        // before the reload, and the reload is called with false instead of true.
                        savePitchForkAnnoation();
                        updateRawDataInGC(false, null, false);
                        break;
                    default:
                        // Modes without a list are reported as a status error and leave the chart
                        // unchanged.
                        GeneralEvents.Reference.ReportErrorStatus(this, "Back():unknown mode " + anz.ChartMode.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorOccured(this, "GraphBaseContainer - Back(object sender, EventArgs e): \n" + ex.ToString());
            }

        }

        public void EnableOrDisableChartBookMenuForLoadChart(bool flag)
        {
            try
            {
                // Without a window handle the method returns silently, because Control.BeginInvoke
                // cannot post to a control whose handle has not been created.
                if (!this.IsHandleCreated)
                {
                    return;
                }
                // A call from another thread is re-posted and returns, so the code below the
                // if/else runs only on the UI thread.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(() => EnableOrDisableChartBookMenuForLoadChart(flag)));
                    return;
                }
                else
                {
                    // The flag shows or hides the chart book settings, play, pause, aoj and mode
                    // menus together.
                    UtilityExt.SetVisibilityOfToolStripMenus(tsChartBookSettingsSub, flag);
                    UtilityExt.SetVisibilityOfToolStripMenus(tsPlay, flag);
                    UtilityExt.SetVisibilityOfToolStripMenus(tsPause, flag);
                    UtilityExt.SetVisibilityOfToolStripMenus(aoj, flag);
                    UtilityExt.SetVisibilityOfToolStripMenus(tsMode, flag);
                }
                // These lines run on the UI thread, after the main update above.
                UtilityExt.SetVisibilityOfToolStripMenus(tsChartBookListMain, GetMenuVisibilityAsPerToolBarSettings(tsChartBookListMain.Text));
                // The chart book list and favourite menus follow the saved toolbar settings
                // whatever the flag is.
                UtilityExt.SetVisibilityOfToolStripMenus(tsFavoriteMain, GetMenuVisibilityAsPerToolBarSettings(tsFavoriteMain.Text));
                refreshToolMenuVisibility();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorOccured(this, "getMenuVisibilityAsPerToolBarSettings():" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns true when the selected displayed toolbar has an entry whose Code equals str1
        /// with ItemIndex of zero or more, or when both that entry's Code and str1 contain "TOOL"
        /// with ItemIndex of zero or more; the first such entry ends the search.
        /// </summary>
        public bool GetMenuVisibilityAsPerToolBarSettings(string str1)
        {
            // Starts false, so a missing toolbar, an exception or no matching entry all give
            // false.
            bool yesisaccesible = false;
            try
            {
                // The selected toolbar is fetched twice, once for this null check and again for
                // the loop.
                if ((StatusBars.getSelectedDisplayedToolbar(StartupConfiguration.GetInstance()) == null))
                {
                    GeneralEvents.Reference.ErrorOccured(this, "getMenuVisibilityAsPerToolBarSettings(): value from module startupConfiguration is null");
                    return yesisaccesible;
                }
                foreach (ToolMenus toolBarMenus in StatusBars.getSelectedDisplayedToolbar(StartupConfiguration.GetInstance()))
                {
                    // Entries with no Code are reported and skipped instead of ending the search.
                    if (toolBarMenus == null || toolBarMenus.Code == null)
                    {
                        GeneralEvents.Reference.ErrorOccured(this, "getMenuVisibilityAsPerToolBarSettings(): value from module toolBarMenus.Code is null");
                        continue;
                    }

                    if (toolBarMenus.Code.Equals(str1))
                    {
                        if (toolBarMenus.ItemIndex >= 0)
                        {
                            yesisaccesible = true;
                            break;
                        }
                        else
                        {
                            // A match with a negative ItemIndex leaves the result false but keeps
                            // searching, so a later matching entry with a non-negative index can
                            // still make it true.
                            yesisaccesible = false;
                        }
                    }
                    else if (toolBarMenus.Code.Contains("TOOL"))
                    {
                        // Any two codes that both contain "TOOL" count as a match, so for a str1
                        // containing "TOOL", the first such toolbar entry with ItemIndex zero or
                        // more makes the result true even when the codes differ.
                        if (str1.Contains("TOOL"))
                        {
                            if (toolBarMenus.ItemIndex >= 0)
                            {
                                yesisaccesible = true;
                                break;
                            }
                            else
                            {
                                yesisaccesible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorOccured(this, "getMenuVisibilityAsPerToolBarSettings():" + ex.ToString());
            }
            return yesisaccesible;
        }

        /// <summary>
        /// Takes the stock name, group and call id from the pending update object of the current
        /// mode and asks the container to reload raw data for them.
        /// </summary>
        private void UpdateChart()
        {
            anz = ((GraphContainer)this.Parent);

            try
            {
                string strStockName = string.Empty;
                string strgrpPublic = string.Empty;

                // Modes that set no values, such as MyAnalysis, reach the reload with empty
                // strings and a call id of 0.
                int callId = 0;
                switch (anz.ChartMode)
                {
                    case WinFormChartConstant.Mode.IgniteCalls:
                    case WinFormChartConstant.Mode.XLTCalls:
                        // A missing pending call returns without any reload, unlike a missing
                        // module access in the TradeHunter cases, which only breaks out of the
                        // switch.
                        if (igcUpdateCall == null)
                        {
                            return;
                        }

                        strStockName = igcUpdateCall.StrStockName;
                        strgrpPublic = igcUpdateCall.StrGroupName;
                        callId = igcUpdateCall.IgniteCallID;

                        break;
                    case WinFormChartConstant.Mode.TradeHunterCalls:
                        if (!UserInfo.HasModuleAccess(Constants.eAccessModule.TRADE_HUNTER_CALLS))
                            break;

                        if (thUpdateCalls == null)
                            return;

                        strStockName = thUpdateCalls.StrKey;
                        strgrpPublic = thUpdateCalls.StrValue;
                        long createTime = thUpdateCalls.CreationTime;

                        break;
                    case WinFormChartConstant.Mode.TradeHunterLevelCalls:
                        if (!UserInfo.HasModuleAccess(Constants.eAccessModule.TRADE_HUNTER_CALLS))
                            break;

                        if (thZoneUpdateDetails == null)
                            return;

                        strStockName = thZoneUpdateDetails.strKey;
                        strgrpPublic = thZoneUpdateDetails.strValue;
                        long creationTime = thZoneUpdateDetails.creationTime;

                        break;

                    case WinFormChartConstant.Mode.IgniteLevels:
                        if (igcUpdateHL == null)
                        {
                            return;
                        }

                        strStockName = igcUpdateHL.StrStockName;
                        strgrpPublic = igcUpdateHL.StrGroupName;
                        callId = igcUpdateHL.IgniteCallId;

                        break;
                    case WinFormChartConstant.Mode.MyAnalysis:
                        break;
                    default:
                        GeneralEvents.Reference.ReportErrorStatus(this, "update(object sender, EventArgs e):value from module toolBarMenus.Code is null");
                        break;
                }
                // The reload is skipped only in XLTOption mode with XLT_TO_UPDATE_CHART access and
                // no pending Ignite call. For example, XLTOption with that access and
                // igcUpdateCall null does nothing, while any other mode reloads.
                if (igcUpdateCall != null || (anz.ChartMode != WinFormChartConstant.Mode.XLTOption || !UserInfo.HasModuleAccess(Constants.eAccessModule.XLT_TO_UPDATE_CHART)))
                    anz.updateRawDataInGC(strStockName, strgrpPublic, callId, anz.ChartMode);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorOccured(this, "getMenuVisibilityAsPerToolBarSettings():" + ex.ToString());
            }
        }



        /// <summary>
        /// Picks the data type used to read an oscillator's data from its name: the five named
        /// graphs get STR with the name itself as payload, GRAPH_SCENDER gets HLCAvgHLC with the
        /// raw data, and a null or any other name gets LongArrayEntity with the raw data.
        /// </summary>
        private static Tuple<Constants.GraphDataType, string> getGraphDataException(string oscoName, string raw)
        {
            try
            {
                if (oscoName != null)
                {
                    switch (oscoName)
                    {
                        case Constants.GRAPH_ScoreMeter:
                        case Constants.GRAPH_SSMiniChart:
                        case Constants.GRAPH_Realization:
                        case Constants.GRAPH_Corelation:
                        case Constants.GRAPH_INTRA_DEPTH:
                            return new Tuple<Constants.GraphDataType, string>(Constants.GraphDataType.STR, oscoName);
                        case Constants.GRAPH_SCENDER:
                            return new Tuple<Constants.GraphDataType, string>(Constants.GraphDataType.HLCAvgHLC, raw);
                    }
                }
                return new Tuple<Constants.GraphDataType, string>(Constants.GraphDataType.LongArrayEntity, raw);
            }
            catch (Exception e)
            {
                // Callers receive null instead of a tuple when an exception is caught here.
                GeneralEvents.Reference.ErrorOccured(null, "Recvd invlid data :\n" + e.ToString());
                return null;
            }
        }


        /// <summary>
        /// Steps one entry forward in the current mode's list and reloads the chart; unlike Back,
        /// it re-reads Parent into anz first.
        /// </summary>
        private void Forward(object sender, EventArgs e)
        {
            try
            {
                anz = ((GraphContainer)this.Parent);
                switch (anz.ChartMode)
                {
                    case WinFormChartConstant.Mode.IgniteCalls:
                    case WinFormChartConstant.Mode.IgniteLevels:
                    case WinFormChartConstant.Mode.XLTCalls:
                        IgniteUpdateCount++;

                        // The counter is capped at the last index, and both branches reload, so
                        // pressing Forward at the end reloads the last entry. Example: with three
                        // calls and IgniteUpdateCount 2, it becomes 3, is set back to 2, and entry
                        // 2 is shown again. An empty list gives a cap of -1.
                        if (IgniteUpdateCount > lstTempCalls.Count - 1)
                        {
                            IgniteUpdateCount = lstTempCalls.Count - 1;
                            updateRawDataInGC(true, null, false);
                        }
                        else
                        {
                            updateRawDataInGC(true, null, false);
                        }
                        break;
                    case WinFormChartConstant.Mode.XLTOption:
                        // The XLT options counter is capped at the last index of agsOptionsCalls
                        // in the same way.
                        agsOptionsCounter++;

                        if (agsOptionsCounter > agsOptionsCalls.Count - 1)
                        {
                            agsOptionsCounter = agsOptionsCalls.Count - 1;
                            updateRawDataInGC(true, null, false);
                        }
                        else
                        {
                            updateRawDataInGC(true, null, false);
                        }
                        break;
                    case WinFormChartConstant.Mode.StockInvestor:
                        // The stock investor counter is capped by the container's page list, not
                        // by a list held in this control.
                        stockInvestorCounter++;
                        if (stockInvestorCounter > anz.lstStockInvestorChartPage.Count - 1)
                        {
                            stockInvestorCounter = anz.lstStockInvestorChartPage.Count - 1;
                            updateRawDataInGC(true, null, false);
                        }
                        else
                        {
                            updateRawDataInGC(true, null, false);
                        }
                        break;
                    case WinFormChartConstant.Mode.MyAnalysis:
                        // As in Back, MyAnalysis saves pitchfork annotations and reloads with
                        // false, without moving any counter.
                        savePitchForkAnnoation();
                        updateRawDataInGC(false, null, false);
                        break;
                    default:
                        GeneralEvents.Reference.ReportErrorStatus(this, "GraphBaseContainer - Forward(object sender, EventArgs e) : unknown mode" + anz.ChartMode.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorOccured(this, "GraphBaseContainer - Forward(object sender, EventArgs e) :\n" + ex.ToString());
            }
        }

    }
}
