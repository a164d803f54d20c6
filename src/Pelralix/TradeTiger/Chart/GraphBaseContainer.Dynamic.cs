/*
 * Sets the chart toolbar and context menus for the current chart mode, the user's module access
 * and whether the market is closed. It also builds delta data strings from ignite call and
 * hit-list history and raises them as chart command events. Interval strings from ignite calls,
 * hit lists and ATC requests are turned into graph interval settings through GeneralUtilities. The
 * delta builders share the lstTempCalls list and the sbNewDataString builder and append the nClick
 * snapshot last. Exceptions are caught in each method and raised as log events, never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.Chart;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {

        /// <summary>
        /// Later blocks overwrite what earlier ones set, so the order of steps decides the final
        /// state. For example, tsRemoveToolsMain.Visible is written by the XLT blocks and then
        /// again by the market-closed block near the end. Because an exception only gets logged, a
        /// failure partway through leaves the menus half updated.
        /// </summary>
        public void setIgniteMenuVisibility()
        {
            #region Set Menu Option Vceibility
            try
            {
                // The ATC order report item is hidden for every mode, and the update counter and
                // its label are reset before the mode-specific settings are applied.
                tsATCOrderReport.Visible = false;
                IgniteUpdateCount = 0;
                tsUpdate.Text = Constants.SPACE;
                // Ignite levels, ignite calls, ATC and XLT calls form one group of modes. In that
                // group a closed market stops the active timer and turns off the favorite, play
                // and pause items.
                if (anz.ChartMode == WinFormChartConstant.Mode.IgniteLevels || anz.ChartMode == WinFormChartConstant.Mode.IgniteCalls
                    || anz.ChartMode == WinFormChartConstant.Mode.ATC || anz.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    if (App.IsMarketClosed)
                    {
                        anz.DischargeAnyActiveTimer(false);
                        tsFavoriteMain.Enabled = false;
                        tsPlay.Enabled = false;
                        tsPause.Enabled = false;
                    }
                    // Subscribers get the instrument resolved from the chart. The event is raised
                    // only when a handler is attached.
                    if (IgniteMenuRefreshed != null)
                        IgniteMenuRefreshed(this, GeneralUtilities.GetNCComInstrumentFromIndiceScripCode(anz));
                }
                else
                {
                    // In the other modes, the timer is discharged with true and play, pause and
                    // favorite are re-enabled only when the market is closed, a timer exists, that
                    // timer is stopped and play is checked. Any other combination leaves these
                    // items as they were.
                    if (App.IsMarketClosed && anz.aTimer != null)
                    {
                        if (!anz.aTimer.Enabled)
                        {
                            if (tsPlay.Checked)
                            {
                                anz.DischargeAnyActiveTimer(true);
                                tsFavoriteMain.Enabled = IsMenuItemAccessible(tsFavoriteMain.Text);
                                tsPlay.Enabled = true;
                                tsPause.Enabled = true;
                            }
                        }
                    }
                    // This is only a first value for the favorite item. Later blocks set it again.
                    if (anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                        tsFavoriteMain.Visible = true;
                    else
                        tsFavoriteMain.Visible = false;
                }
                // Copy-to appears only in the ignite levels mode.
                if (anz.ChartMode == WinFormChartConstant.Mode.IgniteLevels)
                    tsCopyTo.Visible = true;
                else
                    tsCopyTo.Visible = false;
                // With or without XLT access, the generate and update items for ignite calls and
                // levels start disabled. The only difference is that without access the IG tools
                // and remove-tools items are also hidden. The NxtTrendXLT block below can show
                // them again.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.XLT))
                {
                    tsRemoveToolsMain.Visible = true;
                    tsGenerateIGCall.Enabled = false;
                    tsGenerateIGLevel.Enabled = false;
                    tsUpdateIGCall.Enabled = false;
                    tsUpdateIGLevel.Enabled = false;
                }
                else
                {
                    tsGenerateIGCall.Enabled = false;
                    tsGenerateIGLevel.Enabled = false;
                    tsUpdateIGCall.Enabled = false;
                    tsUpdateIGLevel.Enabled = false;
                    tsIGTools.Visible = false;
                    tsRemoveToolsMain.Visible = false;
                }
                //XLT Trading TOOL
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.NxtTrendXLT))
                {
                    tsRemoveToolsMain.Visible = true;
                    tsIGTools.Visible = true;
                    // Generate XLT call stays disabled in every case. Update XLT is enabled here
                    // for XLT calls, but it is reset and decided again after the walk-forward
                    // step.
                    if (anz.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                    {
                        tsGenerateXltCall.Enabled = false;
                        tsUpdateXLT.Enabled = true;
                    }
                    else
                    {
                        tsGenerateXltCall.Enabled = false;
                        tsUpdateXLT.Enabled = false;
                    }
                }
                // Every mode except MyAnalysis hides the chart book, the recently viewed scrips,
                // market watch, favorites and favorite stocks.
                if (anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    tsChartBookSettingsSub.Visible = false;
                    tsLastViewd10ScripsSub.Visible = false;
                    tspredefinedMarketWatchToolStripMenuItemSub.Visible = false;
                    tsSavedMarketWatchSub.Visible = false;
                    tsFavoriteMain.Visible = false;
                    tsChartBookSettingsSub.Visible = false;
                    tsFavoriteStocksSub.Visible = false;
                }
                // Drawing tools stay only in MyAnalysis, StockInvestor and the two TradeHunter
                // modes. Every other mode hides all drawing entries in the context menu and the
                // toolbar, and also the global tool sub-items.
                if (anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis && anz.ChartMode != WinFormChartConstant.Mode.StockInvestor
                    && anz.ChartMode != WinFormChartConstant.Mode.TradeHunterCalls && anz.ChartMode != WinFormChartConstant.Mode.TradeHunterLevelCalls)
                {
                    anz.mnuGraph_VerticalLine.Visible = false;
                    anz.mnuGraph_HorizontalLine.Visible = false;
                    anz.mnuGraph_Text.Visible = false;
                    anz.mnuGraph_FreeLine.Visible = false;
                    anz.mnuGraph_TrendLine.Visible = false;
                    anz.mnuGraph_HorizontalLine.Visible = false;
                    anz.mnuGraph_Symbol.Visible = false;
                    anz.mnuGraph_RetracementLine.Visible = false;
                    anz.mnuGraph_FibFan.Visible = false;
                    anz.mnuGraph_FibArc.Visible = false;
                    anz.mnuGraph_FibTime.Visible = false;
                    anz.mnuGraph_MeasureTool.Visible = false;
                    anz.fibonacciExtensionToolStripMenuItem.Visible = false;
                    anz.mnuGraph_PitchFork.Visible = false;
                    anz.hideUnhideToolsToolStripMenuItem.Visible = false;
                    tsNewsSub.Visible = true;
                    VisibleGlobalToolSub(false);
                    tsPitchForkMain.Visible = false;
                    tsToolsMain.Visible = false;
                    tsSymbolMain.Visible = false;
                    tsTextMain.Visible = false;
                    toolStripRemoveToolsMain.Visible = false;
                    tsFreeHandMain.Visible = false;
                    anz.freeHandToolStripMenuItem.Visible = false;
                }
                else
                {
                   
                    // Tools is enabled according to menu access and is not hidden in these modes.
                    tsToolsMain.Enabled = IsMenuItemAccessible(tsToolsMain.Text);
                    tsSymbolMain.Visible = true;
                    tsTextMain.Visible = true;
                    toolStripRemoveToolsMain.Visible = true;
                    anz.mnuGraph_VerticalLine.Visible = true;
                    anz.mnuGraph_HorizontalLine.Visible = true;
                    anz.mnuGraph_Text.Visible = true;
                    anz.mnuGraph_FreeLine.Visible = true;
                    anz.mnuGraph_TrendLine.Visible = true;
                    anz.mnuGraph_HorizontalLine.Visible = true;
                    anz.mnuGraph_Symbol.Visible = true;
                    anz.mnuGraph_RetracementLine.Visible = true;
                    anz.mnuGraph_FibFan.Visible = true;
                    anz.mnuGraph_FibArc.Visible = true;
                    anz.mnuGraph_FibTime.Visible = true;
                    anz.mnuGraph_MeasureTool.Visible = true;
                    anz.fibonacciExtensionToolStripMenuItem.Visible = true;
                    anz.hideUnhideToolsToolStripMenuItem.Visible = true;
                    tsChartBookSettingsSub.Visible = true;
                    tsLastViewd10ScripsSub.Visible = true;
                    // StockInvestor keeps the drawing tools but hides market watch, news, chart
                    // book, favorites and recent scrips. The link-with-chart item is shown in both
                    // branches.
                    if (anz.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                    {
                        tspredefinedMarketWatchToolStripMenuItemSub.Visible = false;
                        tsSavedMarketWatchSub.Visible = false;
                        tsFavoriteMain.Visible = false;
                        tsNewsSub.Visible = false;
                        tsChartBookSettingsSub.Visible = false;
                        tsFavoriteStocksSub.Visible = false;
                        tsLastViewd10ScripsSub.Visible = false;
                        tsSkConnectLinkWithChart.Visible = true;
                    }
                    else
                    {
                        tsSkConnectLinkWithChart.Visible = true;
                        tspredefinedMarketWatchToolStripMenuItemSub.Visible = true;
                        tsSavedMarketWatchSub.Visible = true;
                        tsFavoriteMain.Visible = IsMenuItemAccessible(tsFavoriteMain.Text);
                        tsNewsSub.Visible = true;
                        tsChartBookSettingsSub.Visible = true;
                        tsFavoriteStocksSub.Visible = true;
                    }
                    // MyAnalysis forces favorites visible, overriding the access check made just
                    // above, and shows the global tool sub-items.
                    if (anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        VisibleGlobalToolSub(true);
                        tsFavoriteMain.Visible = true;
                    }


                    anz.mnuGraph_PitchFork.Visible = true;
                    tsPitchForkMain.Visible = true;
                    tsFreeHandMain.Visible = true;
                    anz.freeHandToolStripMenuItem.Visible = true;
                }
                // In the ignite and XLT call modes the walk-forward band is shown when the market
                // is closed and hidden when it is open.
                if (anz.ChartMode == WinFormChartConstant.Mode.IgniteCalls || anz.ChartMode == WinFormChartConstant.Mode.IgniteLevels || anz.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    if (App.IsMarketClosed)
                    {
                        ShowWalkforwardbandNIRA(true);
                    }
                    else
                    {
                        ShowWalkforwardbandNIRA(false);
                    }
                    tsATCOrderReport.Enabled = false;
                }
                // The three update items are reset here so that only the checks below can enable
                // them. Ignite calls never get an update item enabled: with XLT access the outer
                // test fails, and without access neither inner branch matches.
                tsUpdateIGCall.Enabled = false;
                tsUpdateIGLevel.Enabled = false;
                tsUpdateXLT.Enabled = false;
                if (anz.ChartMode != WinFormChartConstant.Mode.IgniteCalls || !UserInfo.HasModuleAccess(Constants.eAccessModule.XLT))
                {
                    // Example: ignite levels with XLT access passes the outer test (the mode is
                    // not IgniteCalls), enters this branch and enables the level update.
                    if (anz.ChartMode == WinFormChartConstant.Mode.IgniteLevels)
                    {
                        if (UserInfo.HasModuleAccess(Constants.eAccessModule.XLT))
                        {
                            tsUpdateIGLevel.Enabled = true;
                        }
                    }
                    else if (anz.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                    {
                        if (UserInfo.HasModuleAccess(Constants.eAccessModule.NxtTrendXLT))
                        {
                            tsUpdateXLT.Enabled = true;
                        }
                    }
                }
                // When the market is closed, only remove-tools is set, according to access, and
                // the zone, entry, stop-loss and target items keep their earlier state. When the
                // market is open, the four drawing modes show these items and every other mode
                // hides them.
                if (App.IsMarketClosed)
                {
                    tsRemoveToolsMain.Visible = IsMenuItemAccessible(tsRemoveToolsMain.Text);
                }
                else if (anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis || anz.ChartMode == WinFormChartConstant.Mode.StockInvestor
                    || anz.ChartMode == WinFormChartConstant.Mode.TradeHunterCalls || anz.ChartMode == WinFormChartConstant.Mode.TradeHunterLevelCalls)
                {
                    tsRemoveToolsMain.Visible = true;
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

                    tsBuySellFromChartMain.Visible = true;
                }
                else
                {
                    tsRemoveToolsMain.Visible = false;
                    tsDemandZoneMain.Visible = false;
                    tsSupplyZoneMain.Visible = false;
                    tsEntryM1.Visible = false;
                    tsStoplossMain.Visible = false;
                    tsTargetMain.Visible = false;
                    tsEntrySub.Visible = false;
                    tsStopLossSub.Visible = false;
                    tsTargetSub.Visible = false;
                }

                anz.mnuGraph_Study.Visible = true;  //load Indicator menu even if otheres are disabled..
                // Dynamic indicators are loaded into the menu only when the container holds a
                // graph keyed "GRAPH1".
                if (anz.graphInstContainer.ContainsKey("GRAPH1"))
                    anz.LoadDynamicIndicatorsToMenu("GRAPH1");
                anz.mnuVolume.Visible = true; //load Indicator menu even if otheres are disabled..
                anz.mnuVolumePlus.Visible = true; //load Indicator menu even if otheres are disabled..
                anz.mnuGraph_ModifyStudy.Visible = true;
                tsStudyMain1.Visible = IsMenuItemAccessible(tsStudyMain1.Text);
                tsRemoveStudyMain.Visible = IsMenuItemAccessible(tsRemoveStudyMain.Text);
                tsModifyStudyMain.Visible = IsMenuItemAccessible(tsModifyStudyMain.Text);
                anz.mnuGraph_AddStudy.Visible = true;
                anz.mnuGraph_RemoveStudy.Visible = true;
                anz.mnuGraph_ModifyStudy.Visible = true;
                anz.mnuGraph_HideUnHide.Visible = true;
                // For each designer whose graphic menu is not yet in the hide/unhide drop-down and
                // whose main graph is not disabled, the last item in that drop-down is passed to
                // doHideUnHideMethod with false. The designer's own menu is not the item passed.
                // Nothing happens when the drop-down is empty.
                foreach (GraphDesigner gdesigner in anz.graphInstContainer.Values)
                {
                    if (!(tsHideUnHide.DropDownItems.Contains(gdesigner.GetGraphicMenu())))
                    {
                        if (!gdesigner.PleaseDisableMainGraph)
                        {
                            if (tsHideUnHide.DropDownItems.Count > 0)
                            {
                                GraphContainer.doHideUnHideMethod((System.Windows.Forms.ToolStripMenuItem)tsHideUnHide.DropDownItems[tsHideUnHide.DropDownItems.Count - 1], false);
                            }
                        }
                    }
                }
                #endregion

            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }

        #region EnableAndDisableTimeInterval
        /// <summary>
        /// Only direct children of the interval drop-down are visited. The "Global Tools" item
        /// keeps its own visibility, and so does any item whose owner item's string form is "Scan
        /// Tools". Every other child gets the requested visibility.
        /// </summary>
        private void VisibleGlobalToolSub(bool visible)
        {
            try
            {
                foreach (System.Windows.Forms.ToolStripItem tsmi in tsIntervalMain.DropDownItems)
                {
                    if (tsmi.Text != "Global Tools")
                    {
                        if (tsmi.OwnerItem != null && tsmi.OwnerItem.ToString() == "Scan Tools")
                            continue;
                        tsmi.Visible = visible;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }
        #endregion

        #region IGNITE/TALL Tempo storing
        /// <summary>
        /// Fetches the full ignite history for the chart's view type and the given vtype, removes
        /// the excluded calls, and raises the concatenated call strings followed by the current
        /// chart snapshot. The current level is only checked for null and is not otherwise used.
        /// </summary>
        private void CreateTempCalls(IgniteCall f_oCurrentLevel, int vtype)
        {
            try
            {
                //this Method is added to add the Delta column in all cases {Status-OPEN, CLOSE, SL, IN}..
                lstTempCalls.Clear();
                // The list cleared just above is replaced by the returned history, so the Clear
                // only empties the previous list object.
                lstTempCalls = Igniteutils.Instance.GetEntireIgniteHistoryForDelta(GeneralUtilities.GetChartViewType(anz), vtype);
                // Excluded calls are removed before the null check. If the history comes back
                // null, the removal is skipped and the check below returns.
                if (lstTempCalls != null)
                foreach (IgniteCallTemp r in ExcludedTempCalls)
                {
                    // Each excluded call is removed by equality, one occurrence per item. Calls
                    // not in the history are ignored.
                    lstTempCalls.Remove(r);
                }
                if (lstTempCalls == null || f_oCurrentLevel == null)
                    return;

                // The shared builder is emptied first so that text from an earlier call does not
                // leak into this event.
                sbNewDataString.Clear();
                for (int i = 0; i < lstTempCalls.Count; i++)
                {
                    sbNewDataString.Append(lstTempCalls[i].ToString());
                }

                // The snapshot string from nClick always comes last, after the string of every
                // call in list order.
                GeneralEvents.RaiseChartCommandEvent(this, sbNewDataString.ToString() + nClick(anz).ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }
        /// <summary>
        /// Works like CreateTempCalls but uses the hit-list history and applies no exclusions. In
        /// the ignite levels mode the snapshot string may be trimmed before it is raised.
        /// </summary>
        private void CreateTempHitList(Ignite.IgniteHitList f_oCurrentHitList)
        {
            try
            {
                //this Method is added to add the Delta column in all cases {Status-Target-1, Target-2, Target-3 or SL}.
                lstTempCalls.Clear();
                lstTempCalls = Igniteutils.Instance.GetEntireIgniteHitListHistoryForDelta(GeneralUtilities.GetChartViewType(anz));

                if (lstTempCalls == null || f_oCurrentHitList == null)
                    return;

                sbNewDataString.Clear();
                for (int i = 0; i < lstTempCalls.Count; i++)
                {
                    sbNewDataString.Append(lstTempCalls[i].ToString());
                }

                // The snapshot is read as '|'-separated fields. When field 4 names a daily
                // interval, field 5 must exist, or the indexer throws and the event is not raised.
                string customDataString = nClick(anz).ToString();
                if (anz.ChartMode == WinFormChartConstant.Mode.IgniteLevels)
                {
                    string[] TempDataStrings = customDataString.Split(new char[] { '|' });
                    if (Enum.GetNames(typeof(Constants.DailyIntervals)).Contains(TempDataStrings[4]))
                    {
                        // For a daily interval with field 5 equal to Constants.SPACE, one
                        // character is removed at Length-2, the second-to-last one. Example:
                        // "ab|c|" of length 5 becomes "ab||".
                        if (TempDataStrings[5] == Constants.SPACE)
                        {
                            customDataString = customDataString.Remove(customDataString.Length - 2, 1);
                        }
                    }
                }
                GeneralEvents.RaiseChartCommandEvent(this, sbNewDataString.ToString() + customDataString);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }
        /// <summary>
        /// Fills an IgniteCallTemp with the chart's current period, interval, intraday interval,
        /// bar range and view type. On an exception the object is still returned, holding whatever
        /// was set before the failure.
        /// </summary>
        private IgniteCallTemp nClick(GraphContainer anz)
        {
            IgniteCallTemp objtemp = IgniteCallTemp.GetInstance();
            //For Delta to send from toolbar to TT
            try
            {
                // Item2 of the period tuple goes to FromPeriod and Item1 goes to ToPeriod.
                Tuple<string, string> currentPeriod = GetCurrentPeriod(GeneralUtilities.GetNCComInstrumentFromIndiceScripCode(anz));
                objtemp.FromPeriod = currentPeriod.Item2;
                objtemp.ToPeriod = currentPeriod.Item1;
                objtemp.Interval = GeneralUtilities.GetGraphIntervalTypeDesc(GeneralUtilities.GetChartGraphInterval(GeneralUtilities.GetNCComInstrumentFromIndiceScripCode(anz)));
                // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767. The
                // catch then returns the object with the fields after this one left unset.
                objtemp.Uploadupload = System.Convert.ToInt16(GeneralUtilities.GetChartGraphIntradayInterval(GeneralUtilities.GetNCComInstrumentFromIndiceScripCode(anz)));
                objtemp.AddBarrange = GeneralUtilities.GetAddBarRange(anz, GeneralUtilities.GetNCComInstrumentFromIndiceScripCode(anz));
                // The view type enum is cast to a byte, so only its low eight bits are kept.
                objtemp.SetViewType = (byte)(GeneralUtilities.GetChartViewType(anz));   //Price or Volume
                return objtemp;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
                return objtemp;
            }
        }
        #endregion

        #region API CHANGE INTERVAL Ignite
        /// <summary>
        /// A null call skips the interval change but still resets GraphContainer.type. When an
        /// exception is thrown, that reset is skipped because it follows the conversions.
        /// </summary>
        public void ChangeIgniteInterval(GraphContainer gc, Pelralix.TradeTiger.Ignite.IgniteCall igCall, bool IsIgniteMode = false)
        {
            try
            {
                if (igCall != null)
                {
                    // Names in DailyIntervals that have no case in the switch below pass this
                    // check but change nothing.
                    if (Enum.GetNames(typeof(Constants.DailyIntervals)).Contains(igCall.Interval))
                    {
                        switch (igCall.Interval)
                        {
                            case "DAILY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.DAILY, IsIgniteMode);
                                break;
                            case "WEEKLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.WEEKLY, IsIgniteMode);
                                break;
                            case "MONTHLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.MONTHLY, IsIgniteMode);
                                break;
                            case "QUARTERLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.QUARTERLY, IsIgniteMode);
                                break;
                            case "HALFYEARLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.HALFYEARLY, IsIgniteMode);
                                break;
                            case "YEARLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.YEARLY, IsIgniteMode);
                                break;
                        }
                    }
                    else
                    {
                        // Anything from the first 'D' onward is dropped before the "MIN" check.
                        // The "MIN" suffix is removed before the minute value is passed to
                        // Convert.ToInt32. A value without
                        // "MIN" sets the intraday interval to 0. The graph interval type then
                        // comes from DisplayInterval, which must be numeric.
                        string timeInterval = igCall.Interval;
                        // Example: "30MIN" has no 'D' and yields intraday 30. "1D" is cut to "1",
                        // has no "MIN", and sets intraday 0. A null Interval reaches this line and
                        // throws, and the exception is logged.
                        if (timeInterval.Contains('D'))
                            timeInterval = timeInterval.Substring(0, timeInterval.IndexOf('D'));
                        if (timeInterval.Contains("MIN"))
                            GeneralUtilities.SetGraphIntradayInterval(gc, Convert.ToInt32(timeInterval.Replace("MIN", string.Empty)), IsIgniteMode);
                        else
                            GeneralUtilities.SetGraphIntradayInterval(gc, 0, IsIgniteMode);
                        GeneralUtilities.SetGraphIntervalType(gc, Convert.ToInt32(igCall.DisplayInterval), IsIgniteMode);
                    }
                }
                // This runs after any successful change and after a null call, putting the
                // indicator tool back in select mode.
                GraphContainer.type = IndicatorType.Select;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }
        /// <summary>
        /// This static overload reads both parts from one Interval string split on '-'. The first
        /// part is the time interval and the second is the display interval. Any further parts are
        /// ignored. Exceptions are logged with a null sender because no instance exists.
        /// </summary>
        public static void ChangeIgniteInterval(GraphContainer gc, Ignite.IgniteHitList igHL, bool IsIgniteMode = false)
        {
            try
            {
                if (igHL != null)
                {
                    // Example: "15MIN-3" gives timeInterval "15MIN" and disInterval "3", which
                    // sets intraday 15 and interval type 3. A null Interval throws here, and the
                    // exception is logged.
                    string[] HitListTime = igHL.Interval.Split(new char[] { '-' });
                    string timeInterval = HitListTime[0];
                    string disInterval = Constants.SPACE;
                    // With no '-' in the string, disInterval keeps Constants.SPACE and is passed
                    // to Convert.ToInt32 as is.
                    if (HitListTime.Length > 1)
                        disInterval = HitListTime[1];

                    if (Enum.GetNames(typeof(Constants.DailyIntervals)).Contains(timeInterval))
                    {
                        switch (timeInterval)
                        {
                            case "DAILY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.DAILY, IsIgniteMode);
                                break;
                            case "WEEKLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.WEEKLY, IsIgniteMode);
                                break;
                            case "MONTHLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.MONTHLY, IsIgniteMode);
                                break;
                            case "QUARTERLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.QUARTERLY, IsIgniteMode);
                                break;
                            case "HALFYEARLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.HALFYEARLY, IsIgniteMode);
                                break;
                            case "YEARLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.YEARLY, IsIgniteMode);
                                break;
                        }
                    }
                    else
                    {
                        // The same trimming as the call overload: everything from the first 'D'
                        // onward is cut, then "MIN" is stripped to get the minute count, or 0 when
                        // "MIN" is absent.
                        if (timeInterval.Contains('D'))
                            timeInterval = timeInterval.Substring(0, timeInterval.IndexOf('D'));
                        if (timeInterval.Contains("MIN"))
                            GeneralUtilities.SetGraphIntradayInterval(gc, Convert.ToInt32(timeInterval.Replace("MIN", string.Empty)), IsIgniteMode);
                        else
                            GeneralUtilities.SetGraphIntradayInterval(gc, 0, IsIgniteMode);
                        GeneralUtilities.SetGraphIntervalType(gc, Convert.ToInt32(disInterval), IsIgniteMode);
                    }
                }

                GraphContainer.type = IndicatorType.Select;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(null, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }
        #endregion

        #region API Change Interval ATC
        /// <summary>
        /// Daily names map through the same switch as the ignite overloads. Any other value must be
        /// a numeric interval type. Unlike the ignite overloads, this method does not reset
        /// GraphContainer.type, and a null interval leaves the chart unchanged.
        /// </summary>
        public void ChangeATCInterval(GraphContainer gc, string interval, bool IsATCMode = false)
        {
            try
            {
                if (interval != null)
                {
                    if (Enum.GetNames(typeof(Constants.DailyIntervals)).Contains(interval))
                    {
                        switch (interval)
                        {
                            case "DAILY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.DAILY, IsATCMode);
                                break;
                            case "WEEKLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.WEEKLY, IsATCMode);
                                break;
                            case "MONTHLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.MONTHLY, IsATCMode);
                                break;
                            case "QUARTERLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.QUARTERLY, IsATCMode);
                                break;
                            case "HALFYEARLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.HALFYEARLY, IsATCMode);
                                break;
                            case "YEARLY":
                                GeneralUtilities.SetGraphIntervalType(gc, WinFormChartConstant.GraphIntervalType.YEARLY, IsATCMode);
                                break;
                        }
                    }
                    else
                    {
                        // In ATC mode the intraday interval is fixed at 30. Otherwise the chart's
                        // current intraday minutes are applied again.
                        if (IsATCMode)
                            GeneralUtilities.SetGraphIntradayInterval(gc, 30, IsATCMode);
                        else
                            GeneralUtilities.SetGraphIntradayInterval(gc, GeneralUtilities.GetChartIntradayIntervalMinutes(GeneralUtilities.GetNCComInstrumentFromIndiceScripCode(gc)), IsATCMode);

                        // A non-numeric interval throws FormatException here after the intraday
                        // interval has already been set, and the exception is logged.
                        GeneralUtilities.SetGraphIntervalType(gc, Convert.ToInt32(interval), IsATCMode);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, Constants.SPACE + Constants.UnhandledException + Constants.SPACE + ex.ToString());
            }
        }
        #endregion

    }
}
