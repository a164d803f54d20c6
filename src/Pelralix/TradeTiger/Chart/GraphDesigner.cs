/*
 * Builds the multi-line text shown beside the chart crosshair for one bar index, choosing what to
 * report from the style of the given graph. Price styles report the high, open, close and low of
 * the bar from the parent's base data, and volume styles report the bar's volume as a whole
 * number. Study styles walk each result series of the study and append one "label:value" line for
 * every series whose index range and per-key rules allow it. The price-relative style reports the
 * parent's relative value and then the study series that hold an entry at that exact index. Errors
 * inside one series are logged and only that series is dropped; any other failure is logged and
 * yields null.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Takes the graph style and design from gr, but reads bar data, the currency flag and the
        /// model duration from this designer's parent. The caller must treat a null result as
        /// having nothing to show, since null comes back for unhandled styles, for a study with no
        /// result data, and for any exception that escapes.
        /// </summary>
        public string DrawStringForCrosshair(GraphDesigner gr, int index)
        {
            // Any exception not handled inside a branch, such as a failed cast or a failed lookup,
            // reaches the outer catch at the end, which logs it through GeneralEvents and returns
            // null.
            try
            {
                // The default format string is used unless the instrument is a currency. Currency
                // instruments use the standard "G" numeric format string.
                string valueFormat = "â‚¹" + "0.00";
                // The general "G" format keeps the value's significant digits instead of rounding
                // to two places, so 1.23456 prints as 1.23456 rather than as 1.23 with the prefix.
                if (parent.iscurrency)
                {
                    valueFormat = "G";
                }
                // Only the study and price-relative branches add to this builder; the price and
                // volume branches build a single string and return it directly.
                StringBuilder sb = new StringBuilder();
                var charttype = gr.GraphStyle;
                string str;
                switch (charttype)
                {
                    // Price-style graphs report the four prices of the bar under the cursor.
                    case WinFormChartConstant.GraphType.Line:
                    case WinFormChartConstant.GraphType.Bar:
                    case WinFormChartConstant.GraphType.Candle:
                    case WinFormChartConstant.GraphType.CandleStick:
                    case WinFormChartConstant.GraphType.RenkoChart:
                    case WinFormChartConstant.GraphType.EnhancedCandleStick:
                        // When the cursor is past the last bar and the right-hand area holds
                        // entries, the four labels are printed with no values; with 100 bars
                        // (indices 0 to 99), index 100 gives blank labels. In every other case the
                        // bar at index is read directly from ChartBaseData.
                        if (index > parent.ChartBaseData.Count - 1 && parent.ZedRight.Count > 0)
                        {
                            str = "HighValue:" + Environment.NewLine
                                  + "OpenValue:" + Environment.NewLine
                                  + "CloseValue:" + Environment.NewLine
                                  + "LowValue:" + Environment.NewLine;
                        }
                        else

                            str = "HighValue:" + parent.ChartBaseData[index].High.ToString(valueFormat) + Environment.NewLine
                                  + "OpenValue:" + parent.ChartBaseData[index].Open.ToString(valueFormat) + Environment.NewLine
                                  + "CloseValue:" + parent.ChartBaseData[index].Close.ToString(valueFormat) +
                                  Environment.NewLine + "LowValue:" + parent.ChartBaseData[index].Low.ToString(valueFormat) +
                                  Environment.NewLine;
                        return str;
                    // Convert.ToInt64 rounds a fractional volume to the nearest integer instead of
                    // truncating it. An index past the last bar prints "Volume:0" instead of
                    // reading any data.
                    case WinFormChartConstant.GraphType.Volume:
                    case WinFormChartConstant.GraphType.VolumePlus:
                        if (index <= parent.ChartBaseData.Count - 1)
                        {
                            str = "Volume:" + System.Convert.ToInt64(parent.MainPanel.ChartBaseData[index].Volume) + Environment.NewLine;
                        }
                        else
                            str = "Volume:" + 0 + Environment.NewLine;
                        return str;
                    // The long list of study styles shares one path: the graph's design is cast to
                    // IStudy, so a design that does not implement it throws and the method returns
                    // null through the outer catch.
                    case WinFormChartConstant.GraphType.Average:
                    case WinFormChartConstant.GraphType.Bollingar:
                    case WinFormChartConstant.GraphType.CompareChart:
                    case WinFormChartConstant.GraphType.KST:
                    case WinFormChartConstant.GraphType.MACD:
                    case WinFormChartConstant.GraphType.MACDHistogram:
                    case WinFormChartConstant.GraphType.ROC:
                    case WinFormChartConstant.GraphType.RSI:
                    case WinFormChartConstant.GraphType.Stochastic:
                    case WinFormChartConstant.GraphType.Weighted:
                    case WinFormChartConstant.GraphType.ADX:
                    case WinFormChartConstant.GraphType.DoubleAverage:
                    case WinFormChartConstant.GraphType.OI:
                    case WinFormChartConstant.GraphType.Volatility:
                    case WinFormChartConstant.GraphType.PutCallRatio:
                    case WinFormChartConstant.GraphType.DeliveryPercentage:
                    case WinFormChartConstant.GraphType.DeliveryQuantity:
                    case WinFormChartConstant.GraphType.ParabolicSar:
                    case WinFormChartConstant.GraphType.CCI:
                    case WinFormChartConstant.GraphType.ATR:
                    case WinFormChartConstant.GraphType.SuperTrend:
                    case WinFormChartConstant.GraphType.KeltnerChannel:
                    case WinFormChartConstant.GraphType.BBMACD:
                    case WinFormChartConstant.GraphType.XLTIVAnalysis:
                    case WinFormChartConstant.GraphType.IV:
                    case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
                    case WinFormChartConstant.GraphType.GannHilo:
                    case WinFormChartConstant.GraphType.CMO:
                    case WinFormChartConstant.GraphType.AGO:
                    case WinFormChartConstant.GraphType.HLMarker:
                    case WinFormChartConstant.GraphType.ADV:
                    case WinFormChartConstant.GraphType.OBV:
                    case WinFormChartConstant.GraphType.EOM:
                    case WinFormChartConstant.GraphType.MFI:
                    case WinFormChartConstant.GraphType.PVT:
                    case WinFormChartConstant.GraphType.HeikinAshi:
                    case WinFormChartConstant.GraphType.BoringCandle:
                    case WinFormChartConstant.GraphType.DATR:
                    case WinFormChartConstant.GraphType.PivotStudy:
                    case WinFormChartConstant.GraphType.Ichimoku:
                    case WinFormChartConstant.GraphType.ExhaustionCandle:
                    case WinFormChartConstant.GraphType.PEBand:
                    case WinFormChartConstant.GraphType.Trix:
                    case WinFormChartConstant.GraphType.MovingAverageHighLow:
                    case WinFormChartConstant.GraphType.ElderRayBull:
                    case WinFormChartConstant.GraphType.ElderRayBear:
                    case WinFormChartConstant.GraphType.Vortex:
                    case WinFormChartConstant.GraphType.WilliamR:
                    case WinFormChartConstant.GraphType.UltimateOscillator:
                    case WinFormChartConstant.GraphType.StochRSI:
                    case WinFormChartConstant.GraphType.DonchianChannel:
                    case WinFormChartConstant.GraphType.VWAP:
                    case WinFormChartConstant.GraphType.VWAPTraditional:
                    case WinFormChartConstant.GraphType.RohitMomentum:
                    case WinFormChartConstant.GraphType.RohitLongMomentum:
                    case WinFormChartConstant.GraphType.RohitShortMomentum:
                        IStudy ist = (IStudy)gr.Graphdesign;
                        // A study that has not produced results yields null, not an empty string.
                        if (ist.ResultData == null)
                            return null;
                        // Each key names one output series of the study, and the lines appear in
                        // the dictionary's key enumeration order. Inside the switch statements
                        // below, continue moves on to the next key rather than leaving the switch.
                        foreach (var item in ist.ResultData.Keys)
                        {
                            // This per-key try confines a failure to one series, so the other
                            // series of the study still appear.
                            try
                            {
                                // Null or empty series are skipped; the Count check also keeps
                                // First and Last below from throwing on an empty list.
                                if (ist.ResultData[item] == null) continue;
                                if (ist.ResultData[item].Count > 0)
                                {
                                    // MacdDiff and Upward are never listed, whatever the study.
                                    if (item == "MacdDiff" || item == "Upward") continue;
                                    // Max and Min are the DateIndex values of the last and first
                                    // entries, taken as the bar range the series covers; several
                                    // keys below overwrite Max.
                                    int Max = ist.ResultData[item].Last().DateIndex;
                                    int Min = ist.ResultData[item].First().DateIndex;
                                    ResultData res;

                                    // The first switch maps internal series keys to display
                                    // labels, falling back to the key itself, and for some keys
                                    // changes Max.
                                    string start = string.Empty;
                                    switch (item)
                                    {
                                        case ("FastK"):
                                            start = "K-Line(%)";
                                            break;
                                        case ("AmaValue"):
                                            // For AmaValue, the upper bound becomes the number of
                                            // entries rather than the last DateIndex, so a series
                                            // of 90 entries accepts any index up to 90.
                                            Max = ist.ResultData[item].Count;
                                            start = "KAMA";
                                            break;
                                        case ("Schto"):
                                            start = "Stochastic(%)";
                                            break;
                                        case ("Rsi"):
                                            start = "RSI";
                                            break;
                                        case ("StocRsi"):
                                            start = "K-Line";
                                            break;
                                        case ("StocRsiD"):
                                            start = "D-Line";
                                            break;
                                        case ("TrueRange"):
                                            start = "True Range";
                                            break;
                                        // The angle series is labelled only with a degree sign, so
                                        // its line starts with "°:" followed by the value.
                                        case ("Angle"):
                                            start = "°";
                                            break;
                                        case "Beta":
                                            start = "β";
                                            break;
                                        case "Volt":
                                            // Volt also swaps its upper bound for the entry count
                                            // but keeps its key as the label.
                                            Max = ist.ResultData[item].Count;
                                            start = item;
                                            break;
                                        case "MacdSignal":
                                            start = "Signal Line";
                                            break;
                                        case "Cco":
                                            start = "CCO";
                                            break;
                                        case "FindRoKst":
                                            start = "KST";
                                            break;
                                        case "FindRocRSuki":
                                            start = "Signal";
                                            break;
                                        case "FindMaxAndMinPoint":
                                            start = "Min";
                                            break;
                                        case "FindMaxAndMinPoint1":
                                            start = "Max";
                                            break;
                                        case "Celling":
                                            start = "Celling";
                                            break;
                                        case "Fording":
                                            start = "Fording";
                                            break;
                                        case "OIChange":
                                        case "DeliveryQuantity":
                                        case "AccumulateIndex":
                                        case "EasyOfMovement":
                                            // These four keys take their upper bound from the
                                            // count of the study's main series, named by
                                            // ResultKey, and all share the "OIChange" label.
                                            Max = ist.ResultData[ist.ResultKey].Count;
                                            start = "OIChange";
                                            break;
                                        default:
                                            start = item;
                                            break;
                                    }
                                    // The range test lets index run from one below the first
                                    // DateIndex up to Max. For example, with Min 14 and Max 99,
                                    // indices 13 through 99 pass, and the offset form index - Min
                                    // + 1 maps index 13 to position 0 and index 20 to position 7.
                                    if (Max >= index && index + 1 >= Min)
                                    {
                                        // The second switch decides how each key's entry is
                                        // fetched: by offset from Min, by absolute bar position,
                                        // by searching for a Part number, or by searching for a
                                        // matching DateIndex. It also decides any extra rule for
                                        // showing the line.
                                        switch (item)
                                        {
                                            case "FastD":
                                            case "SlowK":
                                            case "SlowD":
                                            case "K":
                                            case "FastK":
                                            case "Std":
                                                // Stochastic-family lines appear only when the study
                                                // has at most three series in total and this series'
                                                // last DateIndex reaches the cursor.
                                                res = ist.ResultData[item][index - Min + 1];
                                                if (res == null) continue;
                                                if (ist.ResultData.Count <= 3 &&
                                                    ist.ResultData[item][ist.ResultData[item].Count - 1].DateIndex >= index)
                                                {
                                                    str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                    sb = sb.Append(str);
                                                }
                                                break;

                                            // Upper and Lower use the offset lookup and are shown
                                            // without further conditions.
                                            case "Upper":
                                            case "Lower":
                                                res = ist.ResultData[item][index - Min + 1];
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "Macd":
                                                {
                                                    res = ist.ResultData[item][index - Min + 1];
                                                    if (res == null) continue;
                                                    // For a study named "MACD", the line is shown only
                                                    // when its "Diff" property is true; if that property
                                                    // does not hold a bool, the unboxing cast throws and
                                                    // the per-key handler logs it.
                                                    if (ist.StudyName == "MACD")
                                                    {
                                                        if (!(bool)ist.Data.GetProperty("Diff")) continue;
                                                    }
                                                    str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                    sb = sb.Append(str);
                                                    break;
                                                }

                                            case "MapToDown":
                                                // MapToDown offsets by index - Min without the extra
                                                // one, so it first requires index to be at least
                                                // Min; with Min 14, index 14 reads position 0.
                                                if (index < Min) break;
                                                res = ist.ResultData[item][index - Min];
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            // These keys read the entry at the bar's absolute
                                            // position, so the series must line up one-to-one with
                                            // the bars. The (long) cast drops the fraction, so
                                            // 1234.9 prints as 1234.
                                            case "OIChange":
                                            case "TrueRange":
                                            case "DeliveryQuantity":
                                            case "AccumulateIndex":
                                            case "EasyOfMovement":
                                                res = ist.ResultData[item][index];
                                                if (res == null) continue;
                                                str = start + ":" + ((long)res.Result).ToString() + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            // These keys also read by absolute bar position but
                                            // print with the chosen numeric format.
                                            case "Volt":
                                            case "AmaValue":
                                            case "Rsi":
                                            case "CCI":
                                            case "PutCallRatio":
                                            case "DeliveryPercentage":
                                            case "ParabolicSar":
                                            case "Boll":
                                            case "Angle":
                                            case "Beta":
                                            case "MacdSignal":
                                            case "Cco":
                                                res = ist.ResultData[item][index];
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "Std2":
                                            case "StocRsi":
                                            case "StocRsiD":
                                                res = ist.ResultData[item][index];
                                                if (res == null) continue;
                                                // The entry is fetched first, but nothing is printed
                                                // for the first four bars (index 0 to 3).
                                                if (index <= 3) break;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "FindMaxAndMinPoint":
                                            case "Celling":
                                            case "Bottom":
                                                // These keys ignore the cursor and show the first
                                                // entry marked Part 0, so the same value appears at
                                                // every index inside the range.
                                                res = ist.ResultData[item].FirstOrDefault(x => (x.Part == 0));
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "FindMaxAndMinPoint1":
                                            case "Fording":
                                            case "Up":
                                                // Same as above, but the entry marked Part 1 is
                                                // shown instead.
                                                res = ist.ResultData[item].FirstOrDefault(x => (x.Part == 1));
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "FindRoKst":
                                            case "FindRocRSuki":
                                                // These keys search for the entry whose DateIndex
                                                // equals the cursor; when no entry matches, the key
                                                // is skipped.
                                                res = ist.ResultData[item].FirstOrDefault(x => x.DateIndex == index);
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "Middle":
                                            case "Upper1":
                                            case "Upper2":
                                            case "Upper3":
                                            case "Lower1":
                                            case "Lower2":
                                            case "Lower3":
                                            case "PositiveVortexIndicator":
                                            case "NegativeVortexIndicator":
                                            case "Trix":
                                            case "Vwap":
                                                // Band, vortex, Trix and VWAP series use the offset
                                                // lookup and are shown without further conditions.
                                                res = ist.ResultData[item][index - Min + 1];
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            case "Obv":
                                            case "Volume":
                                            case "Pvt":
                                                // Volume-like study series use the offset lookup and
                                                // print as whole numbers, dropping any fraction.
                                                res = ist.ResultData[item][index - Min + 1];
                                                if (res == null) continue;
                                                str = start + ":" + ((long)res.Result).ToString() + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            // Histogram and ZeroLine are never listed.
                                            case "Histogram":
                                            case "ZeroLine":
                                                continue;

                                            case "MacdD":
                                            case "Upward1":
                                            case "ElderRayBull":
                                            case "ElderRayBear":
                                            case "Upward2":
                                                // Under the WaitModel duration these keys are not
                                                // shown. Otherwise the entry is searched by
                                                // DateIndex; if none matches, only MacdD, Upward1
                                                // and Upward2 fall back to their first Part 0 entry,
                                                // while the ElderRay keys are skipped.
                                                if (parent.ModelDuration == DataModel.Constants.WaitModel) break;
                                                res = ist.ResultData[item].Find(x => x.DateIndex == index);
                                                if (res == null)
                                                {
                                                    if (item == "MacdD" || item == "Upward1" || item == "Upward2")
                                                        res = ist.ResultData[item].Find(x => x.Part == 0);
                                                    if (res == null) continue;
                                                }
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                                break;

                                            default:
                                                // Any other key uses the offset lookup. The Ichimoku
                                                // span test and the three-series test below are
                                                // independent, and each one that holds appends a
                                                // line.
                                                res = ist.ResultData[item][index - Min + 1];
                                                if (res == null) continue;
                                                int lastIndex = ist.ResultData[item][ist.ResultData[item].Count - 1].DateIndex;
                                                if (ist.Study == Constants.StudyType.Ichimoku && lastIndex >= index &&
                                                    (item == "SenkouSpanA" || item == "SenkouSpanB"))
                                                {
                                                    str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                    sb = sb.Append(str);
                                                }
                                                if (ist.ResultData.Count <= 3 && lastIndex >= index)
                                                {
                                                    str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                    sb = sb.Append(str);
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Outside the range, only MacdD, Upward1 and Upward2 still
                                        // produce a line, and only when not under WaitModel. With
                                        // Min 26 and Max 99, index 120 shows the last entry, while
                                        // index 10 shows the first entry marked Part 0.
                                        if (item == "MacdD" || item == "Upward1" || item == "Upward2")
                                        {
                                            if (parent.ModelDuration != DataModel.Constants.WaitModel)
                                            {
                                                if (index >= Max)
                                                {
                                                    res = ist.ResultData[item][ist.ResultData[item].Count - 1];
                                                }
                                                else
                                                {
                                                    var res1 =
                                                        ist.ResultData[item].FirstOrDefault(
                                                            x => (x.Part == 0));
                                                    res = res1;
                                                }
                                                if (res == null) continue;
                                                str = start + ":" + res.Result.ToString(valueFormat) + Environment.NewLine;
                                                sb = sb.Append(str);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (InvalidOperationException ie)
                            {
                                // The log line names the study and the key, then the loop
                                // continues with the next key.
                                GeneralEvents.Reference.TraceError(this, "At Crosshair" + ist.Study + " Error in Info\t" + item + "\t" + ie.Message + "\t" + ie.StackTrace);
                            }
                            catch (Exception e)
                            {
                                // Any other failure on this key is logged the same way and does
                                // not stop the remaining series.
                                GeneralEvents.Reference.TraceError(this, "At Crosshair" + ist.Study + " Error in Info\t" + item + "\t" + e.Message + "\t" + e.StackTrace);
                            }
                        }
                        // The result can be an empty string when no series qualifies at this
                        // index.
                        return sb.ToString();
                    // Price-relative graphs start with the parent's relative value at index,
                    // printed from its High field under the label "Value".
                    case WinFormChartConstant.GraphType.PR:
                        {
                            var high = parent.PriceRelVal[index].High.ToString(valueFormat);
                            high = ("Value:" + high + Environment.NewLine);
                            sb = sb.Append(high);
                            var graphdesign = (IStudy)gr.Graphdesign;
                            // Without study results, null is returned even though the "Value" line
                            // was already built.
                            if (graphdesign.ResultData == null)
                            {
                                return null;
                            }

                            foreach (var item in graphdesign.ResultData.Keys)
                            {
                                try
                                {
                                    // The same two keys are hidden here, and empty series are
                                    // skipped before First and Last are read.
                                    if (item == "MacdDiff" || item == "Upward") continue;
                                    if (graphdesign.ResultData[item].Count == 0) continue;

                                    int rightIndex = graphdesign.ResultData[item].Last().DateIndex;
                                    int leftIndex = graphdesign.ResultData[item].First().DateIndex;
                                    // Unlike the study branch, the upper bound here is strict.
                                    // With a first DateIndex of 5 and a last of 50, indices 4
                                    // through 49 pass but 50 does not.
                                    if (rightIndex > index && index + 1 >= leftIndex)
                                    {
                                        // The entry is found by matching DateIndex, not by
                                        // position, so an index that passes the range test but has
                                        // no matching entry, such as 4 in that example, is
                                        // skipped.
                                        var result =
                                            graphdesign.ResultData[item].Where(
                                                x => x.DateIndex == index)
                                                .FirstOrDefault();
                                        if (result == null) continue;
                                        // Here the raw key is the label, and the line prints the
                                        // entry's Value field rather than Result.
                                        str = item + ":" + result.Value.ToString(valueFormat) + Environment.NewLine;
                                        sb = sb.Append(str);
                                    }
                                }
                                catch (ArgumentNullException ae)
                                {
                                    // Each handler logs the exception and moves on to the next
                                    // key.
                                    GeneralEvents.Reference.TraceError(this, "Null Value Invalid Input" + ae.ToString());
                                }
                                catch (FormatException fe)
                                {
                                    GeneralEvents.Reference.TraceError(this, "Null Value Invalid Input" + fe.ToString());
                                }
                                catch (Exception e)
                                {
                                    GeneralEvents.Reference.TraceError(this, "Null Value Invalid Input" + e.ToString());
                                }
                            }
                        }
                        return sb.ToString();
                    // Graph styles not listed above have no crosshair text.
                    default:
                        return null;
                }
            }
            catch (Exception te)
            {
                // Only the stack trace is logged here, not the exception message, before null is
                // returned.
                GeneralEvents.Reference.TraceError(this, "At Crosshair DrawString Problem" + te.StackTrace);
                return null;
            }
        }
    }
}
