/*
 * Routes each ActionName value to the chart container's own handlers and events, and provides the
 * warning dialog and shutdown routine that those paths use. Most cases call a click handler with
 * null sender and arguments. Others flip check states, move the visible record window stored in
 * chartData, or raise events for subscribers. The alternative chart styles first check
 * CurrentGraphData.Exchange and may show a warning through ISMFExchange and return instead of
 * switching. OnClosingChartContainer closes the floating windows and removes every drawing tool
 * from the graph.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.Windows;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Reflection;
using Pelralix.TradeTiger.Data;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.WpfChart.Tools;
namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer
    {
        /// <summary>
        /// Runs one action per call, and actions not listed in the switch have no effect. Handlers
        /// that take a sender and event arguments get null for both, so they must work without
        /// them.
        /// </summary>
        public void PerformAction(ActionName ActionToPerform)
        {
            switch (ActionToPerform)
            {
                case ActionName.AutoFitClicked:
                    AutoFitClicked(null, null);
                    break;
                case ActionName.SwitchToLogScaleClicked:
                    SwitchToLogScaleClicked(null, null);
                    break;
                // Both SwitchToLinearClicked and SwitchToNormalScaleClicked reach the same
                // linear-scale handler.
                case ActionName.SwitchToLinearClicked:
                case ActionName.SwitchToNormalScaleClicked:
                    SwitchToLinearClicked(null, null);
                    break;
                // FilterBarsClicked inverts the current check state on each call.
                // ShowBarsFilterClicked below only sets it to true, so repeating that action
                // leaves it checked.
                case ActionName.FilterBarsClicked:
                    fl.IsChecked = !fl.IsChecked;
                    break;
                case ActionName.ShowBarsFilterClicked:
                    fl.IsChecked = true;
                    break;
                case ActionName.CrossHairClicked:
                    fo.IsChecked = !fo.IsChecked;
                    break;
                case ActionName.ShowTooltipClicked:
                    Z.IsChecked = true;
                    break;
                // The event is raised only when a handler is subscribed, so with none attached
                // this action does nothing.
                case ActionName.AddSymbolClicked:
                    if (OnCahangeScrip != null)
                    {
                        OnCahangeScrip();
                    }
                    break;
                case ActionName.RenkoClicked:
                    // An empty Exchange marks the restricted exchange; Renko is refused here
                    // with the same warning that the other styles show.
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    RenkoClicked(null, null);
                    break;
                // Kagi is not reached through a click handler; it is called directly with the
                // fixed value 5.
                case ActionName.KagiClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    Kagi(5);
                    break;
                case ActionName.LineBreakClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    LineBreakClicked(null, null);
                    break;
                case ActionName.VolumeClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    VolumeClicked(null, null);
                    break;
                case ActionName.PointAndFigureClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    PointAndFigureClicked(null, null);
                    break;
                case ActionName.EquiVolumeClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    EquiVolumeClicked(null, null);
                    break;
                case ActionName.CandleVolumeClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    CandleVolumeClicked(null, null);
                    break;
                case ActionName.RangeBarsClicked:
                    if (CurrentGraphData.Exchange == "")
                    {
                        ISMFExchange();
                        return;
                    }
                    RangeBarsClicked(null, null);
                    break;
                // Candlestick, line, OHLC-bar and bar styles skip the Exchange check and switch in
                // every case.
                case ActionName.CandleStickClicked:
                    CandleStickClicked(null, null);
                    break;
                case ActionName.LineChartClicked:
                    LineChartClicked(null, null);
                    break;
                case ActionName.OHLCBarsClicked:
                    OHLCBarsClicked(null, null);
                    break;
                case ActionName.BarsClicked:
                case ActionName.OHLCClicked:
                case ActionName.BarChartClicked:
                    BarsClicked(null, null);
                    break;
                // The flag is inverted before OnShowGridChanged runs, so the change handler sees
                // the new value.
                case ActionName.ToggleGridLines:
                    mnuFitFill = !mnuFitFill;
                    OnShowGridChanged();
                    break;
                // FiveMinuteClicked is routed to Fifteensec, while the FiveMinuteClicked_KC action
                // is the one that reaches FiveMinute.
                case ActionName.FiveMinuteClicked:
                    Fifteensec(null, null);
                    break;
                case ActionName.TwoMinuteClicked:
                    TwoMinute();
                    break;
                // Each interval action calls a parameterless method. MinuteClicked and
                // OneMinuteClicked share OneMinute.
                case ActionName.MinuteClicked:
                case ActionName.OneMinuteClicked:
                    OneMinute();
                    break;
                case ActionName.FiveMinuteClicked_KC:
                    FiveMinute();
                    break;
                case ActionName.TenMinuteClicked:
                    TenMinute();
                    break;
                case ActionName.FifteenMinuteClicked:
                    FifteenMinute();
                    break;
                case ActionName.TwentyMinuteClicked:
                    TwentyMinute();
                    break;
                case ActionName.ThirtyMinuteClicked:
                    ThirtyMinute();
                    break;
                case ActionName.SixtyMinuteClicked:
                    SixtyMinute();
                    break;
                case ActionName.DayBarClicked:
                    DayBar();
                    break;
                case ActionName.WeeklyBarClicked:
                    WeeklyBar();
                    break;
                case ActionName.MonthlyBarClicked:
                    MonthlyBar();
                    break;
                case ActionName.YearlyBarClicked:
                    YearlyBar();
                    break;
                case ActionName.VolumeGraphClicked:
                    VolumeGraph();
                    break;
                case ActionName.LogScaleSettingsClicked:
                    // Only day-based data with a subscriber raises the event; every other graph
                    // type ignores this action.
                    if (CurrentGraphData.GraphType == GraphDataType.Days && OnLogScaleEvent != null)
                    {
                        OnLogScaleEvent();
                    }
                    break;
                case ActionName.ScrollToEndClicked:
                    // Keeps the width of the visible window and moves it so it ends on the last
                    // bar. Example: StartRecord 100, EndRecord 150 and 500 bars give a width of
                    // 50, then EndRecord 499 and StartRecord 449.
                    int barsScaleToFit = (chartData.EndRecord - chartData.StartRecord);
                    chartData.EndRecord = BarSeries.Data.Bars.Count - 1;
                    chartData.StartRecord = chartData.EndRecord - barsScaleToFit;
                    // The chart is redrawn only after both records are updated, so it renders the
                    // new window in one pass.
                    ReDraw(false, false);
                    break;
                case ActionName.ScrollToStartClicked:
                    // Keeps the same width but anchors the window at record 0. Example:
                    // StartRecord 100 and EndRecord 150 become 0 and 50.
                    int visibleBars = (chartData.EndRecord - chartData.StartRecord);
                    chartData.StartRecord = 0;
                    chartData.EndRecord = chartData.StartRecord + visibleBars;
                    ReDraw(false, false);
                    break;
                case ActionName.ZoomInClicked:
                    // A zero BarsScaleToFit is replaced by 10 and stored back in chartData, so
                    // later zooms also use 10. Nonzero values pass through unchanged.
                    if (chartData.BarsScaleToFit == 0)
                    {
                        chartData.BarsScaleToFit = 10;
                    }
                    ZoomIn(chartData.BarsScaleToFit);
                    break;
                case ActionName.ZoomOutClicked:
                    if (chartData.BarsScaleToFit == 0)
                    {
                        chartData.BarsScaleToFit = 10;
                    }
                    ZoomOut(chartData.BarsScaleToFit);
                    break;
                // Pattern finder, scanner, alert and export each raise this same event with
                // identical arguments: the chart type as an int, the current graph data and an
                // empty third argument. The arguments do not tell the four actions apart.
                case ActionName.PatternFinderClicked:
                    if (OnShortCutKeyPressEvent != null)
                    {
                        OnShortCutKeyPressEvent(Convert.ToInt32(oChartType), CurrentGraphData, "");
                    }
                    break;
                case ActionName.ScannerClicked:
                    if (OnShortCutKeyPressEvent != null)
                    {
                        OnShortCutKeyPressEvent(Convert.ToInt32(oChartType), CurrentGraphData, "");
                    }
                    break;
                case ActionName.AlertClicked:
                    if (OnShortCutKeyPressEvent != null)
                    {
                        OnShortCutKeyPressEvent(Convert.ToInt32(oChartType), CurrentGraphData, "");
                    }
                    break;
                case ActionName.ExportClicked:
                    if (OnShortCutKeyPressEvent != null)
                    {
                        OnShortCutKeyPressEvent(Convert.ToInt32(oChartType), CurrentGraphData, "");
                    }
                    break;
                case ActionName.SaveImageClicked:
                    SaveImageClicked(null, null);
                    break;
                case ActionName.PrintChartClicked:
                    PrintChartClicked(null, null);
                    break;
                case ActionName.ChartPropertiesClicked:
                    ChartPropertiesClicked(null, null);
                    break;
                case ActionName.AddIndicator:
                    // The menu that opens depends on which of two localized titles the main window
                    // carries. If the title matches neither, the action does nothing.
                    if (Application.Current.MainWindow.Title == Languages.GetString(LocalizeString.Current.TradeTigerTitle))
                    {
                        OnAddIndicatorMenu(null, null);
                    }
                    else if (Application.Current.MainWindow.Title == Languages.GetString(LocalizeString.Current.PasocTitle))
                    {
                        OnAddPasocIndicatorMenu(null, null);
                    }
                    break;
                case ActionName.MultipleChartClickedResetIndex:
                    IndexClicked(null, null);
                    break;
                case ActionName.HeikenAshiClicked:
                    HeikenAshiClicked(null, null);
                    break;
            }
        }

        /// <summary>
        /// Shows an OK-only warning built from two localized strings, and its result is discarded.
        /// Any exception raised while building or showing the box is logged and not rethrown. The
        /// PerformAction cases then return right after it either way.
        /// </summary>
        public void ISMFExchange()
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult _result1 =
                        CustomMessageBox.CustomMessageBox.Show(Languages.GetString(LocalizeString.Current.MessageChartContainerWarning2),Languages.GetString(LocalizeString.Current.MessageChartContainerWarning3),CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Releases the container's floating windows and tools. Each window reference is set to
        /// null after Close, so a second call skips that window. All steps share one try block: an
        /// exception in any step skips the steps after it and is only logged.
        /// </summary>
        public void OnClosingChartContainer()
        {
            try
            {
                if (AddSymWnd != null)
                {
                    AddSymWnd.Close();
                    AddSymWnd = null;
                }

                if(dataWindowFloating != null)
                {
                    dataWindowFloating.Close();
                    dataWindowFloating = null;
                }

                // Tool handles are cleared before the loop removes the tools themselves.
                ClearToolHandles();

                // If RemoveToolFromGraph changes lstTools, the foreach throws. The catch
                // only logs it, so the remaining tools stay in place.
                foreach(ITools objTool in lstTools)
                {
                    RemoveToolFromGraph(objTool);
                }
                
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), exp);
            }
        }
    }
}
