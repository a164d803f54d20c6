/*
 * Removes the user's selected drawing tools from a chart, but only after confirmation and only
 * when Ignite access is present. The flow goes through an access gate, then a branch chosen by the
 * chart's Mode or the stock-watch screen, then a Yes/No prompt. It then optionally asks a second
 * question about zone rectangles and makes a series of predicate-driven removal passes over the
 * two shared tool collections, lstTools and oToolHolder. It finishes with a fixed cleanup
 * sequence. The alert removal, the collection passes and the key/signal cleanup run in a fixed
 * order. Any exception is logged rather than propagated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Timers;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Deletes the current tool selection in the chart, then refreshes the selection state,
        /// markers and static positions. It returns nothing, and it returns early without touching
        /// any state when the access gate below fails.
        /// </summary>
        public void RemoveIgniteTools()
        {
            try
            {
                // The early return needs all three conditions to be false: not connected, and
                // neither Ignite module is granted. Any one of them is enough to continue. For
                // example, a disconnected user who holds IgniteDesktopOut still reaches the
                // removal logic.
                if (!GlobalVariableStore2.PublicVariable.IgniteConnectionStatus && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteDesktop) && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteDesktopOut))
                {
                    return;
                }

                // Only MyAnalysis and StockInvestor use this branch. Any other mode falls to the
                // stock-watch check. If that check is also false, no tools are removed, but the
                // cleanup sequence at the end still runs.
                if (Mode == WinFormChartConstant.Mode.MyAnalysis || Mode == WinFormChartConstant.Mode.StockInvestor)
                {
                    // The active tool is switched back to Select before the selection is
                    // inspected, so the later IsSelected checks run with the chart in plain
                    // selection mode.
                    oISelectedTool.SelectIndicator(IndicatorType.Select);

                    // In this mode the selection is read from oToolHolder, not lstTools. Every
                    // term of the condition is the same test, so it holds as soon as at least one
                    // held tool is selected.
                    if (oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0)
                    {
                        // The first Yes/No confirmation. Answering No skips all removal, but
                        // CreateTemplate below still runs because it sits outside this block.
                        if (Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(global::A.JJG.A(120979), Application.ProductName, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            // This list starts with the alerts GetSelectedTradeAlerts returns. It
                            // may grow with mirror alerts later, and every entry is then passed to
                            // RemoveTool one by one.
                            List<ITradeAlertNew> selectedTradeAlerts = GetSelectedTradeAlerts();

                            // The selection is checked again after the modal dialog closes, before
                            // anything is removed.
                            if (oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0 || oToolHolder.Count(b => b.IsSelected) > 0)
                            {
                                var strategyTradeTigerCount = 0;

                                // This counts zone rectangles in lstTools that own at least one
                                // zone. Only whether the count exceeds zero matters: it decides
                                // whether a second confirmation is asked.
                                foreach (var strategyTradeTiger in lstTools.OfType<ZoneRectangleNew>())
                                {
                                    if (strategyTradeTiger.lstZones.Count() > 0)
                                    {
                                        strategyTradeTigerCount++;
                                    }
                                }

                                if (strategyTradeTigerCount > 0)
                                {
                                    // The second confirmation, shown only when some zone rectangle
                                    // has zones. This if has no else, so answering No here removes
                                    // nothing at all, even though the first prompt was accepted.
                                    if (Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(global::A.JJG.A(121123), Application.ProductName, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        // Non-mass-selected trade alerts whose ToolType is one of
                                        // the five mirror types join the removal list. This test
                                        // does not look at IsSelected, so such mirror alerts are
                                        // queued even when they are not part of the selection.
                                        foreach (var al in lstTools.OfType<ITradeAlertNew>().Where(it =>!it.blnIsMassSelected))
                                        {
                                            if (al != null)
                                            {
                                                if (al.ToolType == Constants.ToolType.MIRROR_1 || al.ToolType == Constants.ToolType.MIRROR_2 || al.ToolType == Constants.ToolType.MIRROR_3 || al.ToolType == Constants.ToolType.MIRROR_10 || al.ToolType == Constants.ToolType.MIRROR_HORIZ)
                                                {
                                                    selectedTradeAlerts.Add(al);
                                                }
                                            }
                                        }

                                        // Each collected alert goes through RemoveTool one at a
                                        // time. This runs before the bulk RemoveAll passes, and
                                        // any value RemoveTool returns is not used here.
                                        foreach (ITradeAlertNew tal in selectedTradeAlerts)
                                        {
                                            RemoveTool(tal);
                                        }

                                        // These are the bulk removal passes. RemoveAll runs the
                                        // named predicate once per element and drops every element
                                        // it returns true for: two passes over lstTools, then two
                                        // over oToolHolder. The returned counts are only stored in
                                        // locals.
                                        var lstToolsCount1 = lstTools.RemoveAll(new Predicate<ITool>(Removetool));
                                        var lstToolsCount2 = lstTools.RemoveAll(new Predicate<ITool>(RemoveTool));
                                        var oToolHolderCount1 = oToolHolder.RemoveAll(new Predicate<ITool>(CurveSelect));
                                        var oToolHolderCount2 = oToolHolder.RemoveAll(new Predicate<ITool>(LSCurveSelect));

                                        // After the first passes, only one follow-up group runs.
                                        // If oToolHolder still holds speed-scale or TG band
                                        // children, the block-curve passes run. Otherwise, if
                                        // anything in lstTools is still selected, the line-curve
                                        // passes run. If neither holds, no follow-up pass runs.
                                        if (oToolHolder.Count(SpeedScaleChildren) > 0 || oToolHolder.Count(TgBandSpeedChildren) > 0 || oToolHolder.Count(TGBandBarStrengthChildren) > 0)
                                        {
                                            // The block-curve group: three predicates run against
                                            // lstTools and three against oToolHolder, in that
                                            // order.
                                            var lstToolsCount3 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve));
                                            var lstToolsCount4 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve1));
                                            var lstToolsCount5 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve2));
                                            var oToolHolderCount3 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder));
                                            var oToolHolderCount4 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder1));
                                            var oToolHolderCount5 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder2));
                                        }
                                        else if (lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0)
                                        {
                                            // The line-curve group, used only when no speed-scale
                                            // or band children remain in oToolHolder but lstTools
                                            // still has a selected item.
                                            var lstToolsCount6 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove));
                                            var lstToolsCount7 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove1));
                                            var lstToolsCount8 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove2));
                                            var oToolHolderCount6 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder));
                                            var oToolHolderCount7 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder1));
                                            var oToolHolderCount8 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder2));
                                        }

                                        // Key and signal tools are cleared here. The call at the
                                        // end of the method clears them again on every path past
                                        // the gate, so on this path it runs twice.
                                        RemoveKeyandSignalTools(oToolHolder, this);
                                    }
                                }
                                else
                                {
                                    // With no zone rectangle owning zones, removal goes ahead
                                    // without a second prompt. Mirror alerts are not added and the
                                    // queued alerts are not passed to RemoveTool here; only the
                                    // RemoveAll passes that follow run.
                                    var lstToolsCount9 = lstTools.RemoveAll(new Predicate<ITool>(Removetool));
                                    var lstToolsCount10 = lstTools.RemoveAll(new Predicate<ITool>(RemoveTool));
                                    var oToolHolderCount9 = oToolHolder.RemoveAll(new Predicate<ITool>(CurveSelect));
                                    var oToolHolderCount10 = oToolHolder.RemoveAll(new Predicate<ITool>(LSCurveSelect));

                                    // The same either/or follow-up as the branch above: block
                                    // curves when speed-scale or band children remain in
                                    // oToolHolder, otherwise line curves when lstTools still has a
                                    // selection.
                                    if (oToolHolder.Count(SpeedScaleChildren) > 0 || oToolHolder.Count(TgBandSpeedChildren) > 0 || oToolHolder.Count(TGBandBarStrengthChildren) > 0)
                                    {
                                        var lstToolsCount11 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve));
                                        var lstToolsCount12 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve1));
                                        var lstToolsCount13 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve2));
                                        var oToolHolderCount11 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder));
                                        var oToolHolderCount12 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder1));
                                        var oToolHolderCount13 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder2));
                                    }
                                    else if (lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0)
                                    {
                                        var lstToolsCount14 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove));
                                        var lstToolsCount15 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove1));
                                        var lstToolsCount16 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove2));
                                        var oToolHolderCount14 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder));
                                        var oToolHolderCount15 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder1));
                                        var oToolHolderCount16 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder2));
                                    }

                                    RemoveKeyandSignalTools(oToolHolder, this);
                                }
                            }
                        }
                        // Runs whenever the selection check passed, whether or not the user
                        // confirmed, so the template is rebuilt even after a No answer.
                        CreateTemplate();
                    }
                    else
                    {
                        // Nothing was selected, so an informational message is shown. Its result
                        // is captured but never read.
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(global::A.JJG.A(121309));
                    }
                }
                else if (UserInfo.CheckStockWatchScreen())
                {
                    // Again switches the active tool to Select before the selection is inspected.
                    oISelectedTool.SelectIndicator(IndicatorType.Select);

                    // Holds when at least one item in lstTools is selected; all five terms are the
                    // same test.
                    if (lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0)
                    {
                        // First confirmation. A No answer skips removal, but CreateTemplate
                        // further down still runs.
                        if (Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(global::A.JJG.A(120979), Application.ProductName, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            List<ITradeAlertNew> selectedTradeAlerts = GetSelectedTradeAlerts();

                            // The selection in lstTools is checked again after the dialog closes.
                            if (lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0)
                            {
                                var strategyTradeTigerCount = 0;

                                // Counts zone rectangles that own at least one zone, to decide
                                // whether the second prompt is needed.
                                foreach (var strategyTradeTiger in lstTools.OfType<ZoneRectangleNew>())
                                {
                                    if (strategyTradeTiger.lstZones.Count() > 0)
                                    {
                                        strategyTradeTigerCount++;
                                    }
                                }

                                if (strategyTradeTigerCount > 0)
                                {
                                    // Second confirmation. Answering No leaves every tool in place
                                    // on this path.
                                    if (Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(global::A.JJG.A(121123), Application.ProductName, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        // Mirror-type alerts that are not mass-selected are queued
                                        // for removal whether or not they are selected.
                                        foreach (var al in lstTools.OfType<ITradeAlertNew>().Where(it => !it.blnIsMassSelected))
                                        {
                                            if (al != null)
                                            {
                                                if (al.ToolType == Constants.ToolType.MIRROR_1 || al.ToolType == Constants.ToolType.MIRROR_2 || al.ToolType == Constants.ToolType.MIRROR_3 || al.ToolType == Constants.ToolType.MIRROR_10 || al.ToolType == Constants.ToolType.MIRROR_HORIZ)
                                                {
                                                    selectedTradeAlerts.Add(al);
                                                }
                                            }
                                        }

                                        // Each queued alert is removed one by one before the bulk
                                        // passes start.
                                        foreach (ITradeAlertNew tal in selectedTradeAlerts)
                                        {
                                            RemoveTool(tal);
                                        }

                                        // Bulk passes run in the same order as in the mode branch:
                                        // two predicates over lstTools, then two over oToolHolder.
                                        var lstToolsCount17 = lstTools.RemoveAll(new Predicate<ITool>(Removetool));
                                        var lstToolsCount18 = lstTools.RemoveAll(new Predicate<ITool>(RemoveTool));
                                        var oToolHolderCount17 = oToolHolder.RemoveAll(new Predicate<ITool>(CurveSelect));
                                        var oToolHolderCount18 = oToolHolder.RemoveAll(new Predicate<ITool>(LSCurveSelect));

                                        // Either block-curve or line-curve cleanup runs, chosen by
                                        // whether speed-scale or band children are still left in
                                        // oToolHolder.
                                        if (oToolHolder.Count(SpeedScaleChildren) > 0 || oToolHolder.Count(TgBandSpeedChildren) > 0 || oToolHolder.Count(TGBandBarStrengthChildren) > 0)
                                        {
                                            var lstToolsCount19 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve));
                                            var lstToolsCount20 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve1));
                                            var lstToolsCount21 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve2));
                                            var oToolHolderCount19 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder));
                                            var oToolHolderCount20 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder1));
                                            var oToolHolderCount21 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder2));
                                        }
                                        else if (lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0)
                                        {
                                            var lstToolsCount22 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove));
                                            var lstToolsCount23 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove1));
                                            var lstToolsCount24 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove2));
                                            var oToolHolderCount22 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder));
                                            var oToolHolderCount23 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder1));
                                            var oToolHolderCount24 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder2));
                                        }

                                        // First of two key/signal cleanups on this path; the
                                        // second comes after the branch ends.
                                        RemoveKeyandSignalTools(oToolHolder, this);
                                    }
                                }
                                else
                                {
                                    // No zones exist, so removal runs without the second prompt
                                    // and without the alert queue being processed.
                                    var lstToolsCount25 = lstTools.RemoveAll(new Predicate<ITool>(Removetool));
                                    var lstToolsCount26 = lstTools.RemoveAll(new Predicate<ITool>(RemoveTool));
                                    var oToolHolderCount25 = oToolHolder.RemoveAll(new Predicate<ITool>(CurveSelect));
                                    var oToolHolderCount26 = oToolHolder.RemoveAll(new Predicate<ITool>(LSCurveSelect));

                                    // Same either/or follow-up as above, with the block-curve
                                    // group taking priority.
                                    if (oToolHolder.Count(SpeedScaleChildren) > 0 || oToolHolder.Count(TgBandSpeedChildren) > 0 || oToolHolder.Count(TGBandBarStrengthChildren) > 0)
                                    {
                                        var lstToolsCount27 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve));
                                        var lstToolsCount28 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve1));
                                        var lstToolsCount29 = lstTools.RemoveAll(new Predicate<ITool>(BlockCurve2));
                                        var oToolHolderCount27 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder));
                                        var oToolHolderCount28 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder1));
                                        var oToolHolderCount29 = oToolHolder.RemoveAll(new Predicate<ITool>(BlockCurveToolHolder2));
                                    }
                                    else if (lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0 || lstTools.Count(b => b.IsSelected) > 0)
                                    {
                                        var lstToolsCount30 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove));
                                        var lstToolsCount31 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove1));
                                        var lstToolsCount32 = lstTools.RemoveAll(new Predicate<ITool>(LineCurveRemove2));
                                        var oToolHolderCount30 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder));
                                        var oToolHolderCount31 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder1));
                                        var oToolHolderCount32 = oToolHolder.RemoveAll(new Predicate<ITool>(LineCurveToolHolder2));
                                    }

                                    RemoveKeyandSignalTools(oToolHolder, this);
                                }
                            }
                        }

                        // Rebuilds the template whenever lstTools had a selection, regardless of
                        // how either prompt was answered.
                        CreateTemplate();
                    }
                    else
                    {
                        // No selection on the stock-watch screen, so an informational message is
                        // shown and its result is not used.
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(global::A.JJG.A(121309));
                    }
                }
                // Cleanup runs on every path that passed the access gate. That includes paths
                // where no branch matched, nothing was selected or the user declined. An exception
                // thrown earlier skips all four of these steps.
                SetSelectToolSelection(eSelectToolSelection.NotSelected);
                // Clears key and signal tools from oToolHolder regardless of whether anything was
                // removed above.
                RemoveKeyandSignalTools(oToolHolder, this);
                // Clears this chart's dummy marker tooltip state, passing false.
                DataController.RemoveDummyMarkerTooltipForTool(this, this, false);
                // Recomputes the chart's static positions after the tool collections may have
                // changed.
                GraphController.GenerateStaticPositionCP(this);
            }
            catch (Exception ex)
            {
                // Any failure is logged with a fixed prefix plus the exception message and is not
                // rethrown. The caller sees a normal return, and the collections stay however far
                // the removal had got.
                GeneralEvents.Reference.LogException(this, global::A.JJG.A(121376) + ex.Message);
            }
        }

    }
}
