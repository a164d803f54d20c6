using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ToolTip = System.Windows.Controls.ToolTip;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Called after a tool is removed; for the handled tool types it drops the tool from
        /// oToolHolder and rebinds the chart only when no tool of the same kind with a matching key
        /// is left in oToolHolder. Any exception is logged and swallowed, so the caller never sees
        /// a failure here.
        /// </summary>
        private void DeleteToolCallBack(ITool toolA)
        {
            try
            {
                ITool selTool = toolA;
                Constants.ToolType toolType = toolA.ToolType;
                switch (toolType)
                {
                    case Constants.ToolType.HorizontalLines:
                        {
                            HorizontalLineNew horLineSelected = toolA as HorizontalLineNew;
                            if (horLineSelected == null)
                            {
                                break;
                            }
                            // Matches on BoundRenderedTime only, so any other horizontal line
                            // bound to the same rendered time keeps this one on the chart. The
                            // list from ToList is never null, so only the Count test can trigger
                            // the delete.
                            List<HorizontalLineNew> source = Enumerable.ToList<HorizontalLineNew>(Enumerable.Where<HorizontalLineNew>(Enumerable.OfType<HorizontalLineNew>((IEnumerable)oToolHolder), (HorizontalLineNew n) => n.BoundRenderedTime == horLineSelected.BoundRenderedTime));
                            if (source == null || source.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    case Constants.ToolType.FibonacciExtension:
                        {
                            // Unlike the horizontal-line and target branches, the tool is not
                            // type-checked first; only the other tools' type is filtered, and the
                            // match is on selTool's BoundRenderedTime.
                            List<FibonacciExtensionLineNew> source = Enumerable.ToList<FibonacciExtensionLineNew>(Enumerable.Where<FibonacciExtensionLineNew>(Enumerable.OfType<FibonacciExtensionLineNew>((IEnumerable)oToolHolder), (FibonacciExtensionLineNew n) => n.BoundRenderedTime == selTool.BoundRenderedTime));
                            if (source == null || source.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    // Both zone kinds share one match rule: same date line, same time line, start
                    // and end prices equal after rounding to two decimals, and same timeframe as
                    // the one now selected.
                    case Constants.ToolType.ZoneHighLow:
                    case Constants.ToolType.ZoneDayArea:
                        {
                            List<ZoneRectangleNew> source2 = new List<ZoneRectangleNew>();
                            IEnumerator<ZoneRectangleNew> enumerator = Enumerable.OfType<ZoneRectangleNew>((IEnumerable)oToolHolder).GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    ZoneRectangleNew z = enumerator.Current;
                                    // The casts to ZoneRectangleNew throw InvalidCastException if
                                    // a tool of another class carries a zone type; the catch below
                                    // then logs it and nothing is deleted.
                                    if (System.String.Compare(z.trendDateLine.ToString(), ((ZoneRectangleNew)selTool).trendDateLine.ToString(), StringComparison.Ordinal) == 0)
                                    {
                                        if (System.String.Compare(z.trendTimeLine.ToString(), ((ZoneRectangleNew)selTool).trendTimeLine.ToString(), StringComparison.Ordinal) == 0)
                                        {
                                            // Prices are rounded to two decimals before the text
                                            // compare, so 101.234 and 101.231 both become "101.23"
                                            // and count as the same zone. ToString uses the
                                            // current culture on both sides, so the compare stays
                                            // consistent within one run.
                                            if (System.String.Compare((Math.Round(z.StartPoint.Y, 2)).ToString(), (Math.Round(((ZoneRectangleNew)selTool).StartPoint.Y, 2)).ToString(), StringComparison.Ordinal) == 0)
                                            {
                                                if (System.String.Compare((Math.Round(z.EndPoint.Y, 2)).ToString(), (Math.Round(((ZoneRectangleNew)selTool).EndPoint.Y, 2)).ToString(), StringComparison.Ordinal) == 0)
                                                {
                                                    // A matching zone saved under a different timeframe
                                                    // does not count, so the zone can be deleted here
                                                    // even while an identical one exists on another
                                                    // timeframe.
                                                    if (z.DataSourceSelectedTimeframe == this.SelectedTimeframe.ToString())
                                                    {
                                                        source2.Add(z);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // Mirrors what foreach does: the enumerator is disposed even if a
                                // compare or cast throws part way through.
                                if (enumerator != null)
                                {
                                    enumerator.Dispose();
                                }
                            }
                            // source2 is created above and never reassigned, so only an empty list
                            // leads to the delete.
                            if (source2 == null || source2.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    case Constants.ToolType.Target1:
                        {
                            // A tool whose ToolType says Target1 but whose class is not Target1New
                            // is left alone without logging.
                            Target1New target1 = toolA as Target1New;
                            if (target1 == null)
                            {
                                break;
                            }
                            // Targets are matched by trendDateLine alone, and Target1New is
                            // searched for every target kind, so another target of any level on
                            // the same date line keeps this one.
                            List<Target1New> source = Enumerable.ToList<Target1New>(Enumerable.Where<Target1New>(Enumerable.OfType<Target1New>((IEnumerable)oToolHolder), (Target1New n) => n.trendDateLine == target1.trendDateLine));
                            if (source == null || source.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    case Constants.ToolType.Target2:
                        {
                            Target1New target2 = toolA as Target1New;
                            if (target2 == null)
                            {
                                break;
                            }
                            List<Target1New> source = Enumerable.ToList<Target1New>(Enumerable.Where<Target1New>(Enumerable.OfType<Target1New>((IEnumerable)oToolHolder), (Target1New n) => n.trendDateLine == target2.trendDateLine));
                            if (source == null || source.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    // Target4 is never deleted through this callback.
                    case Constants.ToolType.Target4:
                        break;
                    case Constants.ToolType.Target3:
                        {
                            Target1New target3 = toolA as Target1New;
                            if (target3 == null)
                            {
                                break;
                            }
                            List<Target1New> source = Enumerable.ToList<Target1New>(Enumerable.Where<Target1New>(Enumerable.OfType<Target1New>((IEnumerable)oToolHolder), (Target1New n) => n.trendDateLine == target3.trendDateLine));
                            if (source == null || source.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    case Constants.ToolType.TrendLines:
                    case Constants.ToolType.Ray:
                        {
                            // Trend lines and rays share one search over TTTrendLineNew, so a ray
                            // and a trend line bound to the same rendered time keep each other
                            // alive.
                            List<TTTrendLineNew> source3 = Enumerable.ToList<TTTrendLineNew>(Enumerable.Where<TTTrendLineNew>(Enumerable.OfType<TTTrendLineNew>((IEnumerable)oToolHolder), (TTTrendLineNew n) => n.BoundRenderedTime == selTool.BoundRenderedTime));
                            if (source3 == null || source3.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    case Constants.ToolType.RetracementLines:
                        {
                            List<ReTracementLineNew> source4 = Enumerable.ToList<ReTracementLineNew>(Enumerable.Where<ReTracementLineNew>(Enumerable.OfType<ReTracementLineNew>((IEnumerable)oToolHolder), (ReTracementLineNew n) => n.BoundRenderedTime == selTool.BoundRenderedTime));
                            if (source4 == null || source4.Count == 0)
                            {
                                this.DeleteZoneTool(toolA);
                            }
                            break;
                        }
                    // Any other tool type is left in oToolHolder untouched.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "ERROR : " + "GraphContainer.DeleteTool.CallBack " + " : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes the tool from oToolHolder and rebinds every remaining tool to this chart, so the
        /// removal shows at once. The bool returned by Remove is not checked, so the rebind runs
        /// even when the tool was not in the holder.
        /// </summary>
        public void DeleteZoneTool(ITool tool)
        {
            try
            {
                bool flag = oToolHolder.Remove(tool);
                // The rebind runs after the removal so the chart is redrawn from the updated
                // holder.
                oToolHolder.BindToolToChart(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "ERROR : " + "GraphContainer.DeleteZoneTool.Error  " + " : " + ex.ToString());
            }
        }

        /// <summary>
        /// Re-anchors a saved tool to the bars in lstPriceDataFut. Each anchor time is turned into
        /// a bar index (as text) and that bar's display time, then the chart is rebound and
        /// analytics updated. selTool must be the class that goes with toolType, or the cast throws
        /// and the error is only logged.
        /// </summary>
        private void ConvertToolDateTime(object selTool, Constants.ToolType toolType)
        {
            try
            {
                switch (toolType)
                {
                    case Constants.ToolType.VerticalLines:
                        {
                            VerticalLineNew verticalLine = (VerticalLineNew)selTool;
                            VerticalLineNew verticalLineNew = verticalLine;
                            // FindIndex returns -1 when no bar has this time, so DataIndex becomes
                            // "-1". In that case trendTimeLine keeps its previous value.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == verticalLine.dateTime));
                            verticalLineNew.DataIndex = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == verticalLine.dateTime)) != null)
                            {
                                verticalLine.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == verticalLine.dateTime)).DtShowTm.ToString();
                            }
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.RetracementLines:
                        {
                            ReTracementLineNew reTracementLine = (ReTracementLineNew)selTool;
                            ReTracementLineNew reTracementLineNew = reTracementLine;
                            // If the start time is missing, DataIndex1 is "-1" and trendTimeLine
                            // keeps its old value, because of the null check below.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == reTracementLine.fromdateTime));
                            reTracementLineNew.DataIndex1 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == reTracementLine.fromdateTime)) != null)
                            {
                                reTracementLine.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == reTracementLine.fromdateTime)).DtShowTm.ToString();
                            }
                            ReTracementLineNew reTracementLineNew2 = reTracementLine;
                            // If the end time is missing, DataIndex2 is "-1" and todateTimeLine is
                            // cleared to empty rather than left stale.
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == reTracementLine.todateTime));
                            reTracementLineNew2.DataIndex2 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == reTracementLine.todateTime)) != null)
                            {
                                reTracementLine.todateTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == reTracementLine.todateTime)).DtShowTm.ToString();
                            }
                            else
                            {
                                reTracementLine.todateTimeLine = "";
                            }
                            // Any alerts held on this retracement are dropped and replaced with an
                            // empty list each time it is re-anchored.
                            reTracementLine.lstAlert = new List<TriggerEventSchedulerModel>();
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.FibonacciFan:
                        {
                            FibonacciFan fibonacciFan = (FibonacciFan)selTool;
                            FibonacciFan fibonacciFan2 = fibonacciFan;
                            // Follows the same two-anchor pattern as retracement lines: a missing
                            // start leaves trendTimeLine as it was, a missing end clears
                            // todateTimeLine, and the alert list is reset.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciFan.fromdateTime));
                            fibonacciFan2.DataIndex1 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciFan.fromdateTime)) != null)
                            {
                                fibonacciFan.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciFan.fromdateTime)).DtShowTm.ToString();
                            }
                            FibonacciFan fibonacciFan3 = fibonacciFan;
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciFan.todateTime));
                            fibonacciFan3.DataIndex2 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciFan.todateTime)) != null)
                            {
                                fibonacciFan.todateTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciFan.todateTime)).DtShowTm.ToString();
                            }
                            else
                            {
                                fibonacciFan.todateTimeLine = "";
                            }
                            // The fan's alerts are reset to an empty list on every re-anchor.
                            fibonacciFan.lstAlert = new List<TriggerEventSchedulerModel>();
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.FibonacciArc:
                        {
                            FibonacciArc fibonacciArc = (FibonacciArc)selTool;
                            FibonacciArc fibonacciArc2 = fibonacciArc;
                            // Same handling as the fan: a missing start leaves trendTimeLine
                            // unchanged, a missing end clears todateTimeLine.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciArc.fromdateTime));
                            fibonacciArc2.DataIndex1 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciArc.fromdateTime)) != null)
                            {
                                fibonacciArc.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciArc.fromdateTime)).DtShowTm.ToString();
                            }
                            FibonacciArc fibonacciArc3 = fibonacciArc;
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciArc.todateTime));
                            fibonacciArc3.DataIndex2 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciArc.todateTime)) != null)
                            {
                                fibonacciArc.todateTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciArc.todateTime)).DtShowTm.ToString();
                            }
                            else
                            {
                                fibonacciArc.todateTimeLine = "";
                            }
                            // The arc's alerts are reset to an empty list on every re-anchor.
                            fibonacciArc.lstAlert = new List<TriggerEventSchedulerModel>();
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.FibonacciExtension:
                        {
                            FibonacciExtensionLineNew fibonacciExtensionLine = (FibonacciExtensionLineNew)selTool;
                            FibonacciExtensionLineNew fibonacciExtensionLine3 = fibonacciExtensionLine;
                            // The three extension anchors are resolved in order: first, second,
                            // third. A missing anchor gets DataIndex "-1" and keeps its previous
                            // display time; the other anchors are still resolved.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciExtensionLine.firstdateTime));
                            fibonacciExtensionLine3.DataIndex1 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciExtensionLine.firstdateTime)) != null)
                            {
                                fibonacciExtensionLine.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciExtensionLine.firstdateTime)).DtShowTm.ToString();
                            }
                            FibonacciExtensionLineNew fibonacciExtensionLine4 = fibonacciExtensionLine;
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciExtensionLine.seconddateTime));
                            fibonacciExtensionLine4.DataIndex2 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciExtensionLine.seconddateTime)) != null)
                            {
                                fibonacciExtensionLine.seconddateTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciExtensionLine.seconddateTime)).DtShowTm.ToString();
                            }
                            FibonacciExtensionLineNew fibonacciExtensionLine5 = fibonacciExtensionLine;
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciExtensionLine.thirddateTime));
                            fibonacciExtensionLine5.DataIndex3 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciExtensionLine.thirddateTime)) != null)
                            {
                                fibonacciExtensionLine.thirddateTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciExtensionLine.thirddateTime)).DtShowTm.ToString();
                            }
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.TickLabels:
                        {
                            SymbolNew symbol = (SymbolNew)selTool;
                            SymbolNew symbolNew = symbol;
                            // When the label's time is not found, DataIndex is "-1" and
                            // trendTimeLine keeps its previous value.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == symbol.dateTime));
                            symbolNew.DataIndex = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == symbol.dateTime)) != null)
                            {
                                symbol.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == symbol.dateTime)).DtShowTm.ToString();
                            }
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.TypingText:
                        {
                            LetterNew letter = (LetterNew)selTool;
                            LetterNew letterNew = letter;
                            // The text is anchored by matching its datIndex field against the bar
                            // time Tm. A missing bar gives DataIndex "-1" and leaves trendTimeLine
                            // as it was.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == letter.datIndex));
                            letterNew.DataIndex = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == letter.datIndex)) != null)
                            {
                                letter.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == letter.datIndex)).DtShowTm.ToString();
                            }
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.Time:
                        {
                            FibonacciTime fibonacciTime = (FibonacciTime)selTool;
                            FibonacciTime fibonacciTime2 = fibonacciTime;
                            // Same two-anchor handling as the fan, but the alert list is not
                            // touched.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciTime.fromdateTime));
                            fibonacciTime2.DataIndex1 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciTime.fromdateTime)) != null)
                            {
                                fibonacciTime.trendTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciTime.fromdateTime)).DtShowTm.ToString();
                            }
                            FibonacciTime fibonacciTime3 = fibonacciTime;
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == fibonacciTime.todateTime));
                            fibonacciTime3.DataIndex2 = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciTime.todateTime)) != null)
                            {
                                fibonacciTime.todateTimeLine = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == fibonacciTime.todateTime)).DtShowTm.ToString();
                            }
                            else
                            {
                                fibonacciTime.todateTimeLine = "";
                            }
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    case Constants.ToolType.RectangleBox:
                        {
                            RectangleBox selectedTool = (RectangleBox)selTool;
                            RectangleBox rectangleBox = selectedTool;
                            // The start time fills the Forward fields and the end time fills the
                            // Backward fields. A missing end clears DtShowTmBackward; a missing
                            // start leaves DtShowTmForward unchanged.
                            int index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == selectedTool.fromdateTime));
                            rectangleBox.DataIndexForward = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == selectedTool.fromdateTime)) != null)
                            {
                                selectedTool.DtShowTmForward = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == selectedTool.fromdateTime)).DtShowTm.ToString();
                            }
                            RectangleBox rectangleBox2 = selectedTool;
                            index = Convert.ToInt32(lstPriceDataFut.FindIndex((GraphDataItem p) => p.Tm == selectedTool.todateTime));
                            rectangleBox2.DataIndexBackward = index.ToString();
                            if (Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == selectedTool.todateTime)) != null)
                            {
                                selectedTool.DtShowTmBackward = Enumerable.FirstOrDefault<GraphDataItem>(Enumerable.Where<GraphDataItem>(lstPriceDataFut, (GraphDataItem p) => p.Tm == selectedTool.todateTime)).DtShowTm.ToString();
                            }
                            else
                            {
                                selectedTool.DtShowTmBackward = "";
                            }
                            oToolHolder.BindToolToChart(this);
                            this.UpdateApplicationAnalytics(this, false);
                            return;
                        }
                    // Horizontal lines have no time anchor to convert, and they break out without
                    // a rebind or an analytics update.
                    case Constants.ToolType.HorizontalLines:
                        break;
                    // Types not listed are ignored and the chart is not refreshed.
                    default:
                        return;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "ERROR : " + "GraphContainer.ConvertToolDateTime.Error  " + " : " + ex.ToString());
            }
        }
    }
}
