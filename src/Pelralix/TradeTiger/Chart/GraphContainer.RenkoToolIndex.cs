/*
 * Computes Renko-specific positional indices for drawing tools, derives Fibonacci extension price
 * levels, and builds a note channel with its surrounding target and trend-line tools.
 * SetRenkoIndexForPlottingTool reads each tool's stored date and time anchors and turns them into
 * offsets: either from the first row's ChartIndex or from a row index that getRowIndex returns for
 * ava.X. On non-Renko charts it zeroes those offsets. FibHrtLineCalculation fills the extension
 * tool's price map from its anchors and ratio series. InsertNoteGraph parses a note string, adds
 * tools to this container, and adds a Note graph to graphInstContainer only when no Note graph is
 * present yet.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Methods ...

        /// <summary>
        /// Acts only on tools whose GraphInstanceId matches this container's graphData.InstanceId;
        /// tools from other instances are left untouched. For a matching tool, it sets positional
        /// index fields when ChartType is RenkoChart and resets them to 0 otherwise, so an index
        /// computed earlier never survives a switch away from Renko.
        /// </summary>
        public void SetRenkoIndexForPlottingTool(ITool tool)
        {
            // Every failure inside the switch, such as a wrong direct cast or an empty
            // ChartBaseData, ends in the catch below, which logs it. No exception reaches the
            // caller.
            try
            {
                // Any ToolType without a case here passes through with no field changed.
                switch (tool.Type)
                {
                    #region Case ...
                    // Trend and extended lines share one shape, so both are handled as
                    // TTTrendLineNew.
                    case (ToolType.TREND_LINE):
                    case (ToolType.EXTENDED_LINE):
                        {
                            // A direct cast throws InvalidCastException if the tool is not a
                            // TTTrendLineNew, and the catch logs it. The three Fibonacci cases
                            // further down use 'as' and return quietly instead.
                            TTTrendLineNew trendLine = (TTTrendLineNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    // The start and end anchors are resolved separately with the
                                    // date and time overload of GetNumberOfIndexWithSameDate. Each
                                    // stored date is first converted with Convert.ToInt32.
                                    int start_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(trendLine.StartDate), trendLine.startTime);
                                    int end_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(trendLine.EndDate), trendLine.EndTime);
                                    // This row index is the base for the end offset only. The
                                    // start offset is taken relative to the first row of
                                    // ChartBaseData.
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // If ChartBaseData is empty, FirstOrDefault returns null and
                                    // reading ChartIndex throws, which the catch logs. Example:
                                    // start index 120 and a first-row ChartIndex of 100 give
                                    // StartDateIndex 20.
                                    trendLine.StartDateIndex = Convert.ToSingle(start_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                    // Example: end index 130 and lastRowIndex 125 give
                                    // EndDateIndex 5. The value goes negative when the anchor
                                    // resolves before that row.
                                    trendLine.EndDateIndex = Convert.ToSingle(end_dateIndex - lastRowIndex);
                                }
                            }
                            // This repeats the instance check, and its inner condition is the
                            // exact opposite of the one above, so for a matching tool exactly one
                            // of the two blocks runs.
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    // Zeroing both indices on non-Renko charts means the tool's
                                    // drawing code gets no leftover Renko offset.
                                    trendLine.StartDateIndex = 0;
                                    trendLine.EndDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // For retracements, Top plays the start role (relative to the first row) and
                    // Bottom plays the end role (relative to lastRowIndex).
                    case (ToolType.RE_TRACEMENT):
                        {
                            ReTracementLineNew rLine = (ReTracementLineNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int start_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(rLine.TopDate), rLine.TopTime);
                                    int end_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(rLine.BottomDate), rLine.BottomTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // Example: top index 50 with a first-row ChartIndex of 40
                                    // gives TopDateIndex 10. The bottom index minus lastRowIndex
                                    // gives BottomDateIndex.
                                    rLine.TopDateIndex = Convert.ToSingle(start_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                    rLine.BottomDateIndex = Convert.ToSingle(end_dateIndex - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    rLine.TopDateIndex = 0;
                                    rLine.BottomDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // A symbol has a single anchor, and its offset is measured only against
                    // lastRowIndex, never against the first row.
                    case (ToolType.SYMBOL):
                        {
                            SymbolNew symbolObj = (SymbolNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(symbolObj.SymbolDate), symbolObj.SymbolTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // Example: dateIndex 90 and lastRowIndex 95 give
                                    // SymbolDateIndex -5.
                                    symbolObj.SymbolDateIndex = Convert.ToSingle(dateIndex - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    symbolObj.SymbolDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // A letter is positioned like a symbol, from its ActualDate and ActualTime,
                    // relative to lastRowIndex.
                    case (ToolType.LETTER):
                        {
                            LetterNew letterObj = (LetterNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(letterObj.ActualDate), letterObj.ActualTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    letterObj.DateIndex = Convert.ToSingle(dateIndex - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    // Outside Renko the letter's CrossHairPrice is cleared as well
                                    // as its DateIndex, unlike the symbol case, which keeps its
                                    // price.
                                    letterObj.DateIndex = 0;
                                    letterObj.CrossHairPrice = 0;
                                }
                            }
                        }
                        break;
                    // The vertical line's offset is relative to the first row's ChartIndex. The
                    // row index computed beside it does not enter the result.
                    case (ToolType.VERTICAL_LINE):
                        {
                            VerticalLineNew vLine = (VerticalLineNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(vLine.Date), vLine.Time);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // Example: dateIndex 75 with a first-row ChartIndex of 70
                                    // gives StartDateIndex 5.
                                    vLine.StartDateIndex = Convert.ToSingle(dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    vLine.StartDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // The extension tool has three anchors: bottom, top (Date/Time) and line
                    // (LineDate/LineTime). All three offsets are measured from the first row's
                    // ChartIndex.
                    case (ToolType.FIBONACCI_EXPANSION_LINE):
                        {
                            FibonacciExtensionLineNew expLineObj = (FibonacciExtensionLineNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int start_date = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(expLineObj.BottomDate), expLineObj.BottomTime);
                                    int end_date = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(expLineObj.Date), expLineObj.Time);
                                    int lineDate = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(expLineObj.LineDate), expLineObj.LineTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // FirstOrDefault is evaluated again for each of the three
                                    // assignments; each one reads the same first element.
                                    expLineObj.ExtBottomDateIndex = Convert.ToSingle(start_date - ChartBaseData.FirstOrDefault().ChartIndex);
                                    expLineObj.ExtTopDateIndex = Convert.ToSingle(end_date - ChartBaseData.FirstOrDefault().ChartIndex);
                                    expLineObj.LineDateIndex = Convert.ToSingle(lineDate - ChartBaseData.FirstOrDefault().ChartIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    expLineObj.ExtBottomDateIndex = 0;
                                    expLineObj.ExtTopDateIndex = 0;
                                    expLineObj.LineDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // Zone rectangles and watchers are both ZoneRectangleNew. The start offset
                    // uses the first row and the end offset uses lastRowIndex, as for trend lines.
                    case (ToolType.ZONE_RECTANGLE):
                    case (ToolType.WATCHER):
                        {
                            ZoneRectangleNew rectObj = (ZoneRectangleNew)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int start_date = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(rectObj.StartDate), rectObj.StartTime);
                                    int end_date = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(rectObj.EndDate), rectObj.EndTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    rectObj.StartDateIndex = Convert.ToSingle(start_date - ChartBaseData.FirstOrDefault().ChartIndex);
                                    rectObj.EndDateIndex = Convert.ToSingle(end_date - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    rectObj.StartDateIndex = 0;
                                    rectObj.EndDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // All five target variants share Target1New and are positioned by one
                    // Date/Time anchor relative to the first row.
                    case (ToolType.LOWER_TARGET_1):
                    case (ToolType.HIGHER_TARGET_1):
                    case (ToolType.HORIZONTAL_TARGET_1):
                    case (ToolType.FIRST_TRIGGER_TARGET_1):
                    case (ToolType.SECOND_TRIGGER_TARGET_1):
                        {
                            Target1New target1Obj = (Target1New)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(target1Obj.Date), target1Obj.Time);

                                    target1Obj.DateIndex = Convert.ToSingle((dateIndex - ChartBaseData.FirstOrDefault().ChartIndex));
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    target1Obj.DateIndex = 0;
                                    // Outside Renko, TargetPrice is cleared together with
                                    // DateIndex.
                                    target1Obj.TargetPrice = 0;
                                }
                            }
                        }
                        break;
                    // Head-and-shoulders tools are cast to PitchFork. Their three bounce anchors
                    // are each measured from the first row's ChartIndex.
                    case (ToolType.H_AND_S):
                        {
                            PitchFork pitchFork = (PitchFork)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    // The variable names mix upper and lower bounce names. What
                                    // pairs each computed index with its target field is the
                                    // assignment order below.
                                    int upper_middle_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(pitchFork.UpperMiddleBounceDate), pitchFork.UpperMiddleBounceTime);
                                    int lower_bottom_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(pitchFork.LowerMiddleBounceDate), pitchFork.LowerMiddleBounceTime);
                                    int upper_bottom_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(pitchFork.UpperBounceDate), pitchFork.UpperBounceTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    pitchFork.UpperMiddleBounceDateIndex = Convert.ToSingle(upper_middle_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                    pitchFork.LowerMiddleBounceDateIndex = Convert.ToSingle(lower_bottom_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                    pitchFork.UpperBounceDateIndex = Convert.ToSingle(upper_bottom_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    pitchFork.UpperMiddleBounceDateIndex = 0;
                                    pitchFork.LowerMiddleBounceDateIndex = 0;
                                    pitchFork.UpperBounceDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // A news symbol gets no row lookup. Its date is converted straight to an
                    // integer and used as the index.
                    case (ToolType.NEWS):
                        {
                            NewsSymbol newsSymbol = (NewsSymbol)tool;
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    newsSymbol.NewsSymbolDateIndex = Convert.ToInt32(newsSymbol.NewsSymbolDate);
                                    // This break leaves the switch itself, not just the inner if,
                                    // so the reset block below is never reached for a matching
                                    // Renko news item.
                                    break;
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    // Outside Renko, both the index and NewsSymbolPrice are
                                    // zeroed.
                                    newsSymbol.NewsSymbolDateIndex = 0;
                                    newsSymbol.NewsSymbolPrice = 0;
                                }
                            }
                            // The break sits inside the braces here, unlike the other cases, but
                            // it ends the switch just the same.
                            break;
                        }
                    // The 'as' cast yields null for a tool of another class, and the method then
                    // returns at once without logging.
                    case (ToolType.FIBONACCI_ARC):
                        {
                            FibonacciArc fibonacciArc = tool as FibonacciArc;
                            if (fibonacciArc == null)
                            {
                                return;
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int start_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(fibonacciArc.UpperDate), fibonacciArc.UpperTime);
                                    int end_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(fibonacciArc.LowerDate), fibonacciArc.LowerTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // Upper is taken relative to the first row and Lower relative
                                    // to lastRowIndex, mirroring the start/end pattern of the
                                    // trend line.
                                    fibonacciArc.UpperDateIndex = Convert.ToSingle(start_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                    fibonacciArc.LowerDateIndex = Convert.ToSingle(end_dateIndex - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    fibonacciArc.UpperDateIndex = 0;
                                    fibonacciArc.LowerDateIndex = 0;
                                }
                            }
                        }
                        break;
                    case (ToolType.FIBONACCI_FANS):
                        {
                            // Fans use the same null-return guard. Bottom is the start anchor and
                            // Top is the end anchor.
                            FibonacciFan fibonacciFans = tool as FibonacciFan;
                            if (fibonacciFans == null)
                            {
                                return;
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int start_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(fibonacciFans.BottomDate), fibonacciFans.BottomTime);
                                    int end_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(fibonacciFans.TopDate), fibonacciFans.TopTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    fibonacciFans.BottomDateIndex = Convert.ToSingle(start_dateIndex - ChartBaseData.FirstOrDefault().ChartIndex);
                                    fibonacciFans.TopDateIndex = Convert.ToSingle(end_dateIndex - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    fibonacciFans.BottomDateIndex = 0;
                                    fibonacciFans.TopDateIndex = 0;
                                }
                            }
                        }
                        break;
                    // Fibonacci time is the only case whose start offset is measured from
                    // graphData.StartRecord rather than from the first row's ChartIndex.
                    case (ToolType.FIBONACCI_TIME):
                        {
                            FibonacciTime fibonacciTime = tool as FibonacciTime;
                            if (fibonacciTime == null)
                            {
                                return;
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    int start_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(fibonacciTime.topDate), fibonacciTime.topTime);
                                    int end_dateIndex = this.GetNumberOfIndexWithSameDate(Convert.ToInt32(fibonacciTime.bottomDate), fibonacciTime.bottomTime);
                                    int lastRowIndex = this.getRowIndex(ava.X, false);

                                    // Example: a top index of 60 with StartRecord 55 gives
                                    // topDateIndex 5.
                                    fibonacciTime.topDateIndex = Convert.ToSingle(start_dateIndex - this.graphData.StartRecord);
                                    fibonacciTime.bottomDateIndex = Convert.ToSingle(end_dateIndex - lastRowIndex);
                                }
                            }
                            if (tool.GraphInstanceId == this.graphData.InstanceId)
                            {
                                if (ChartType != WinFormChartConstant.ChartType.RenkoChart)
                                {
                                    fibonacciTime.topDateIndex = 0;
                                    fibonacciTime.bottomDateIndex = 0;
                                }
                            }
                        }
                        break;
                        #endregion
                }
            }
            catch (Exception ex)
            {
                // The message carries the exception text and stack trace through GeneralEvents.
                // Fields assigned before the failure keep their new values.
                GeneralEvents.RaiseEvent(GeneralEvents.Reference, this, "Error on  GraphContainer - > setRenkoIndexForPlottingTool() : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Counts how many rows of ChartBaseData carry the given date. This one-argument form
        /// ignores time.
        /// </summary>
        public int GetNumberOfIndexWithSameDate(int date)
        {
            int count = 0;
            try
            {
                // Each row's ChartDate is converted with Convert.ToInt32 before comparing, so a
                // row whose date cannot convert raises an exception that aborts the whole count.
                count = ChartBaseData.Count(bs => Convert.ToInt32(bs.ChartDate) == date);
            }
            catch (Exception ex)
            {
                // After a failure the count stays at its initial 0, so callers cannot tell "no
                // rows" apart from "lookup failed".
                GeneralEvents.RaiseEvent(GeneralEvents.Reference, this, "Error on : GetNumberOfIndexWithSameDate() : " + ex.Message + " : " + ex.StackTrace);
            }
            // Example: if three rows share the given date, the result is 3. With no match or empty
            // data, it is 0.
            return count;
        }

        /// <summary>
        /// Derives one price per ratio in RetacementFibSeries. Each level is offset from RefPrice
        /// by that ratio's percentage of the top-to-bottom height. Results are stored in
        /// hRTLinePrices only when the tool is a new line.
        /// </summary>
        public void FibHrtLineCalculation(FibonacciExtensionLineNew fobj)
        {
            try
            {
                // If the graph that owns the tool has no base data, the method returns without
                // adding any price.
                if (GetToolGraph((ITool)fobj).ChartBaseData.Count == 0)
                {
                    return;
                }
                float Diff = 0;
                float start_price;
                float end_price;
                // The height is always non-negative. Direction comes only from the sign
                // comparisons below.
                float height = Math.Abs(fobj.TopPrice - fobj.BottomPrice);
                // With real data, each anchor's price is looked up by date and time. With NoData,
                // an empty time string is passed, so the lookup uses the date alone.
                if (graphData.GraphBaseDataType != GraphDataType.NoData)
                {
                    start_price = getStartRatePriceWithSymbol(Convert.ToSingle(fobj.BottomDate), fobj.BottomTime);
                    end_price = getStartRatePriceWithSymbol(Convert.ToSingle(fobj.Date), fobj.Time);

                }
                else
                {
                    start_price = getStartRatePriceWithSymbol(Convert.ToSingle(fobj.BottomDate), "");
                    end_price = getStartRatePriceWithSymbol(Convert.ToSingle(fobj.Date), "");

                }

                // Each ratio is treated as a percentage, so a ratio of 61.8 means 61.8 percent of
                // the height.
                foreach (float retracementCalcVal in fobj.RetacementFibSeries)
                {
                    // Example: TopPrice 110 and BottomPrice 100 give a height of 10, and a ratio
                    // of 61.8 gives an offset of 6.18.
                    Diff = (float)height * retracementCalcVal / 100;

                    // The sign depends on two comparisons. When the price rises from the bottom
                    // anchor to the top anchor and TopPrice is below BottomPrice, or the price
                    // falls and TopPrice is not below BottomPrice, the offset is added; otherwise
                    // it is subtracted. Example: a rising price with Top 110, Bottom 100 and
                    // RefPrice 105 gives 105 - 6.18 = 98.82.
                    if (start_price < end_price)
                    {

                        if (fobj.TopPrice < fobj.BottomPrice)
                        {
                            Diff = fobj.RefPrice + Diff;
                        }
                        else
                        {
                            Diff = fobj.RefPrice - Diff;
                        }
                    }
                    else
                    {
                        if (fobj.TopPrice < fobj.BottomPrice)
                        {
                            Diff = fobj.RefPrice - Diff;
                        }
                        else
                        {
                            Diff = fobj.RefPrice + Diff;
                        }
                    }

                    // The levels are computed on every pass but stored only for a new line, keyed
                    // by the ratio itself.
                    if (fobj.IsNewLine)
                    {
                        // Currency or index symbols use a different raw-data price format from
                        // other symbols.
                        if (iscurrency)
                        {
                            fobj.hRTLinePrices.Add(retracementCalcVal, Diff.ToFormattedPriceForIndicesAndForexInRawData());
                        }
                        else
                        {
                            fobj.hRTLinePrices.Add(retracementCalcVal, Diff.ToFormattedPriceForInRawData());
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.RaiseEvent(GeneralEvents.Reference, this, "Error In : FibHrtLineCalculation() :" + ex.ToCommonLogString());
            }
        }

        /// <summary>
        /// Steps run in a fixed order. The method parses the note text, creates the note, adds five
        /// targets, pushes fixed range values to the outer container, and draws two trend lines. It
        /// then creates the Note graph only if graphInstContainer holds none.
        /// </summary>
        public void InsertNoteGraph(string str)
        {
            try
            {
                // This model carries the region and call-source settings that CreateTrendLine and
                // CreateDummyObject later run through.
                ChartModel m = new ChartModel();
                m.GraphRegion = "Region2";
                m.ModelType = WinFormChartConstant.ModelType.OneMore;
                m.Container = this;
                m.CallSource = "Note Channel";

                ConsoleMediator.InsertMessageToLog("Note Channel", "Instance Id" + (this as GraphContainer).graphData.InstanceId, WinFormChartConstant.LogMessageType.NORMAL);

                // The input is comma-separated. The first field is parsed as a date, and the
                // second is read up to its first '$' as a float. With no comma, indexing the
                // second field throws and the catch logs it.
                var strarr = str.Split(',');
                var date = strarr[0].ToDate();
                var val = strarr[1].Split('$').ElementAt(0).ToFloat();

                // These fixed start and end timestamps and the RSI and price pairs below feed both
                // the outer container and the note model, so all of them describe the same
                // segment.
                DateTime d1 = new DateTime(2014, 5, 7, 14, 5, 00);
                DateTime d2 = new DateTime(2014, 5, 7, 14, 28, 00);
                float STRSI = 63.81f;
                float ERsi = 72.99f;
                float SPrice = 307.5f;
                float EPrice = 309.4f;

                // The note is anchored at the parsed date for both its start and end, at the
                // parsed value.
                ChartModel.CreateNote(date, date, val, this);

                // All five targets share one timestamp and one owner id and differ only in
                // ToolType and price. The second-trigger target gets a price of 0.
                Target1New GraphTarget1New = (Target1New)ChartModel.CreateTarget1(new DateTime(2014, 06, 04, 15, 14, 0), 404.35f, ToolType.HIGHER_TARGET_1, this, "21e26021-b496-4084-af49-4c898230769b");
                Target1New GraphTarget1New1 = (Target1New)ChartModel.CreateTarget1(new DateTime(2014, 06, 04, 15, 14, 0), 403.95f, ToolType.LOWER_TARGET_1, this, "21e26021-b496-4084-af49-4c898230769b");
                Target1New GraphTarget1New2 = (Target1New)ChartModel.CreateTarget1(new DateTime(2014, 06, 04, 15, 14, 0), 412.5f, ToolType.HORIZONTAL_TARGET_1, this, "21e26021-b496-4084-af49-4c898230769b");
                Target1New GraphTarget1New3 = (Target1New)ChartModel.CreateTarget1(new DateTime(2014, 06, 04, 15, 14, 0), 391.10f, ToolType.FIRST_TRIGGER_TARGET_1, this, "21e26021-b496-4084-af49-4c898230769b");
                Target1New GraphTarget1New4 = (Target1New)ChartModel.CreateTarget1(new DateTime(2014, 06, 04, 15, 14, 0), 0, ToolType.SECOND_TRIGGER_TARGET_1, this, "21e26021-b496-4084-af49-4c898230769b");

                // The targets are added to this container before the Note graph exists, so they
                // are placed even when the note branch below is skipped.
                this.AddTool(GraphTarget1New);
                this.AddTool(GraphTarget1New1);
                this.AddTool(GraphTarget1New2);
                this.AddTool(GraphTarget1New3);
                this.AddTool(GraphTarget1New4);

                // Three ParentForm hops reach the outer window. A null parent on the way throws,
                // while an outer window of another type makes the 'as' cast yield null.
                GraphBaseContainer c = ((this as System.Windows.Forms.UserControl).ParentForm.ParentForm.ParentForm as GraphBaseContainer);

                // The segment values reach the outer container only when it really is a
                // GraphBaseContainer.
                if (c != null)
                {
                    c.sDate = d1;
                    c.eDate = d2;
                    c.STRsi = STRSI;
                    c.ERsi = ERsi;
                    c.SPrice = SPrice;
                    c.EPrice = EPrice;
                }

                // Every key containing "RSI" overwrites the previous one, so the last match in
                // enumeration order wins. With no match, the id stays empty.
                string Inst_rsiid = string.Empty;
                foreach (string s in graphInstContainer.Keys)
                {
                    if (s.Contains("RSI"))
                    {
                        Inst_rsiid = s;
                    }
                }

                // Both trend lines span the same segment. This one uses the RSI values on the RSI
                // graph instance, and the next uses the price values on this container's own
                // instance.
                ITool tttlo = m.CreateTrendLine(new DateTime(2014, 05, 7, 14, 5, 00), new DateTime(2014, 05, 7, 14, 28, 00), STRSI, ERsi, ToolType.TREND_LINE, this, Inst_rsiid);
                ITool tttlo2 = m.CreateTrendLine(new DateTime(2014, 05, 7, 14, 5, 00), new DateTime(2014, 05, 7, 14, 28, 00), SPrice, EPrice, ToolType.TREND_LINE, this, this.graphData.InstanceId);

                // This guard keeps a second Note graph from being created when one is already
                // present.
                if (!graphInstContainer.Values.Any(g => g.graphType == WinFormChartConstant.GraphType.Note))
                {
                    m.CreateDummyObject("124d6cef-ea58-42c6-bf7f-2836b0f027b7");

                    // The note object collects the five targets' creation times in UTC form and
                    // their prices as raw data, plus the model's liquidity, RSI, volume and range
                    // fields.
                    Note noteObj = ChartModel.NoteInitialization(GraphTarget1New.CreatedDateTime.ToUTCDateFormat(),
                                                        GraphTarget1New1.CreatedDateTime.ToUTCDateFormat(),
                                                        GraphTarget1New2.CreatedDateTime.ToUTCDateFormat(),
                                                        GraphTarget1New3.CreatedDateTime.ToUTCDateFormat(),
                                                        GraphTarget1New4.CreatedDateTime.ToUTCDateFormat(),
                                                        GraphTarget1New.Price.ToRawData(),
                                                        GraphTarget1New1.Price.ToRawData(),
                                                        GraphTarget1New2.Price.ToRawData(),
                                                        GraphTarget1New3.Price.ToRawData(),
                                                        GraphTarget1New4.Price.ToRawData(),
                                                        m.ExtLiquidity, m.RDRsi, m.RDVolume, m.RDPA, m.RDStartDT, m.RDEndDT);
                    // The same segment and target values are copied onto the model so it holds
                    // them alongside the note object.
                    m.SERSI = STRSI;
                    m.EERSI = ERsi;
                    m.SDate = d1;
                    m.EDate = d2;
                    m.SPRISE = SPrice;
                    m.EPRISE = EPrice;
                    m.PAS1 = GraphTarget1New.CreatedDateTime;
                    m.PAP1 = GraphTarget1New.Price;
                    m.PAS2 = GraphTarget1New1.CreatedDateTime;
                    m.PAP2 = GraphTarget1New1.Price;
                    m.PAS3 = GraphTarget1New2.CreatedDateTime;
                    m.PAP3 = GraphTarget1New2.Price;
                    m.NS1 = GraphTarget1New3.CreatedDateTime;
                    m.NP1 = GraphTarget1New3.Price;
                    m.NS2 = GraphTarget1New4.CreatedDateTime;
                    m.NP2 = GraphTarget1New4.Price;
                    m.GraphBaseContainer = graphData.container(this);
                    m.MinDummyDate = ConstantParameters.MinDummyDate;
                    m.MaxDummyDate = ConstantParameters.MaxDummyDate;

                    // Inside this branch no Note graph exists yet, so the sum is 0 and the index
                    // is always 1.
                    int nextNoteGraphIndex = 0 + graphInstContainer.Values.Where(g => g.graphType == WinFormChartConstant.GraphType.Note).Sum(g => g.GraphTopGap) + 1;

                    // The graph is registered under the note channel name and uses this
                    // container's graphData as its base data.
                    GraphDesigner gD = this.AddGraph(withScale: true, isChartRequest: true, chartType: WinFormChartConstant.GraphType.Note, graphData: "Note Channel", _graphBaseData: graphData, graphIndex: nextNoteGraphIndex,
                                                      noDelta: 1, userGraphStyleTheme: null, graphSymbol: "Note Channel",
                                                      position: null, scale: 66.ToSingle(), channelInstanceId: 55.ToSingle().ToString(), isSaveGraph: true, customGraphSeries: null);

                    // The new designer has to be in graphInstContainer before SetGraphSeriesStep
                    // runs, so that it counts among the graphs being stepped.
                    graphInstContainer.Add(gD.InstanceId, gD);

                    // The series step is set before the layout moves to the bottom and repaints.
                    this.SetGraphSeriesStep();

                    this.SetToBottom();
                    this.Refresh();
                    // The note object is attached only after the first Refresh has placed the
                    // graph. Then its current bounds are written back through SetLocation and
                    // SetHight.
                    gD.noteObj = noteObj;
                    gD.SetLocation(gD.Bounds.Location);
                    gD.SetHight(gD.Bounds.Height);
                    // A second repaint shows the graph with its note attached and its bounds set.
                    this.Refresh();

                }

            }
            catch (Exception ex)
            {
                // Any failure, from parsing through graph creation, ends here and is logged with
                // message and stack trace. Tools already added stay in place.
                GeneralEvents.RaiseEvent(GeneralEvents.Reference, this, "CREATE TARGET  ERROR  : message : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        #endregion
    }
}
