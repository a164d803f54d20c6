/*
 * Draws the tracker-ball readout for the bar at index: it builds one text line from the bar's date
 * and the values of the current graph, then draws it near the middle of areaRect at height mouser.
 * The value part depends on Type: Nifty, Sensex and Volume read the parent's own lists, PR reads
 * the price-relative list, and most studies walk every key of the study's ResultParameterList.
 * XLTIV analysis and the three-level semafor have their own layouts. Each path first passes the
 * text to GetMaxwidthString or GetMaxwidthValue, whose float result becomes the y of
 * mouseDownPoint, and only then draws. The study, PR, XLTIV and semafor paths draw their text in
 * coloured parts and return; the others break into a common tail that draws the whole line in red.
 * Failures are written to the log console through GeneralEvents.Reference.UpdateLogConsole and
 * never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using WinFormChartConstant = Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {


        /// <summary>
        /// PointOfClick goes to the helpers by ref, so the X that ends up in mouseDownPoint is
        /// whatever the helper leaves there. The method reads the fields top, bottom, position,
        /// Type, param, areaRect and mouser, the shared pens and brushes, and the parent chart's
        /// data lists. It writes only mouseDownPoint and the colours of those shared pens.
        /// </summary>
        public void TrackerBall(Graphics dc, int index, Point PointOfClick, IntPtr Handle)
        {
            // All five outer handlers only log and then return. A failure leaves any text that was
            // already drawn on screen, and mouseDownPoint keeps its previous value unless it was
            // set before the throw.
            try
            {
                // When top and bottom both hold -9999f, the method builds and draws nothing and
                // leaves mouseDownPoint as it was.
                if (top == -9999f && bottom == -9999f)
                    return;


                #region To Show Tracker Ball

                // recStrValue collects the whole readout. Several branches later split it on
                // commas and colour each part by its position, so the number and order of the
                // commas decide which colour each value gets.
                string recStrValue = "";
                int i = 0;
                // i maps an index past the last ChartBaseData bar onto DateBase. With 100 bars
                // (last position 99), index 100 gives i = 1 and reads DateBase[0], and index 101
                // gives i = 2 and reads DateBase[1]. For an index inside ChartBaseData, i stays 0
                // and DateBase is not read.
                if (index > (parent.ChartBaseData.Count() - 1))
                {
                    i = index - (parent.ChartBaseData.Count() - 1 );
                }
                // A date prefix is built only when position is 1, and its form depends on the
                // chart's GraphDataType. Every form ends with four spaces. Several graph types
                // below overwrite this prefix with their own date.
                if (position == 1)
                {
                    if (parent.chartInfo.GraphDataType == WinFormChartConstant.GraphDataType.FullChart)
                    {
                        if (index > (parent.ChartBaseData.Count() - 1))
                        {
                            // The element is converted to int, and that number goes through
                            // ToString, ToDeep and ToDateTime to produce the shown date.
                            int dt = (int)parent.DateBase[i - 1];
                            recStrValue = dt.ToString().ToDeep().ToDateTime() + "    ";
                        }
                        else
                        {
                            int dt = (int)parent.ChartBaseData[index];
                            recStrValue = dt.ToString().ToDeep().ToDateTime() + "    ";
                        }
                    }
                    else if (parent.chartInfo.GraphDataType == WinFormChartConstant.GraphDataType.LineChart)
                    {
                        if (index > (parent.ChartBaseData.Count() - 1))
                        {
                            // A line chart shows both the converted date and the element's
                            // DateString, each followed by four spaces.
                            int dt = (int)parent.DateBase[i - 1];
                            recStrValue = dt.ToString().ToDeep().ToDateTime() + "    ";
                            recStrValue = recStrValue + parent.DateBase[i - 1].DateString.ToString() + "    ";
                        }
                        else
                        {
                            int dt = (int)parent.ChartBaseData[index];
                            recStrValue = dt.ToString().ToDeep().ToDateTime() + "    ";
                            recStrValue = recStrValue + parent.ChartBaseData[index].DateString.ToString() + "    ";
                        }
                    }                
                    else
                    {
                        // Any other data type shows only the DateString of the bar, or of the
                        // DateBase entry past the end.
                        if (index > (parent.ChartBaseData.Count() - 1))
                            recStrValue = parent.DateBase[i - 1].DateString.ToString() + "    ";
                        else
                            recStrValue = parent.ChartBaseData[index].DateString.ToString() + "    ";
                    }
                }

                // ma receives the float returned by the width helpers, and after ToString and
                // ToInt it becomes the y of mouseDownPoint. A path that sets mouseDownPoint
                // without calling a helper first leaves it at 0.
                float ma = 0;
                // newBottom holds the value read most recently and is handed to the width helpers.
                // With several study keys, only the last assignment before the helper call counts.
                float newBottom = 0;
                // These are the three default colours, at fixed positions 0, 1 and 2. The drawing
                // code picks a colour by part position. TrendingOI replaces the list, and
                // TrendIndicator reverses it.
                List<Pen> sbLowValueColorPen = new List<Pen>();
                sbLowValueColorPen.Add(trackerValuePen0);
                sbLowValueColorPen.Add(trackerValuePen1);
                sbLowValueColorPen.Add(trackerValuePen2);
                // w is the running x offset for the drawn parts. Each part adds its measured
                // width, truncated to int.
                int w = 0;

                int i1 = 0;
                // Every case either draws its own parts and returns, or breaks into the common
                // tail after the switch, which draws the whole recStrValue in red. The tail also
                // covers any Type not listed.
                switch (Type)
                {
                    #region Nifty and Sensex
                    case WinFormChartConstant.GraphType.Nifty:
                        // This replaces any date prefix with the date taken from the Nifty list at
                        // index. The value has four spaces appended to its string before
                        // To_2_Decimal parses it. The format then depends on iscurrency, and the
                        // text is drawn by the common tail.
                        recStrValue = ((int)parent.lstNiftyData[index]).ToString().ToDeep().ToDateTime() + "    ";
                        newBottom = (float)parent.lstNiftyData[index];
                        newBottom = (newBottom.ToString() + "    ").To_2_Decimal();
                        if (parent.iscurrency == true)
                            recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                        else
                            recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                        break;
                    case WinFormChartConstant.GraphType.Sensex:
                        // These are the same steps as the Nifty case, reading lstSensexData
                        // instead.
                        recStrValue = ((int)parent.lstSensexData[index]).ToString().ToDeep().ToDateTime() + "    ";
                        newBottom = (float)parent.lstSensexData[index];
                        newBottom = (newBottom.ToString() + "    ").To_2_Decimal();
                        if (parent.iscurrency == true)
                            recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                        else
                            recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                        break;
                    #endregion

                    #region Price Ratio Chart
                    case WinFormChartConstant.GraphType.PR:
                        try
                        {
                            // PR shows its values only when PriceRelVal has an element at index.
                            // Otherwise the case breaks, and the tail draws just the date prefix,
                            // if one was built.
                            if (parent.PriceRelVal.Count() > index)
                            {
                                float startBottom = 0;
                                // This overwrites the date prefix. The PR value always uses the
                                // currency format, whatever iscurrency says.
                                recStrValue = ((int)parent.PriceRelVal[index]).ToString().ToDeep().ToDateTime() + "    ";
                                newBottom = (float)parent.PriceRelVal[index];
                                newBottom = (newBottom.ToString() + "    ").To_2_Decimal();
                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                IStudy primaryIndicators = (IStudy)param;
                                string prImaginaryStr = string.Empty;
                                // FirstOrDefault on an empty ResultDataList gives a default pair
                                // whose Value is null. The Count test then throws, the handler
                                // below logs it, and the break sends the partial text to the
                                // common tail.
                                KeyValuePair<string, List<ResultData>> pair = primaryIndicators.ResultDataList.FirstOrDefault();
                                List<ResultData> lstResultData1 = pair.Value;
                                int startIndex = 0;
                                // startIndex is the first result element converted to int. An
                                // empty result list returns at once, so nothing is drawn and
                                // mouseDownPoint is not updated.
                                if (lstResultData1.Count > 0)
                                {
                                    startIndex = ((int)lstResultData1[0]);
                                }
                                else
                                    return;
                                // The second value is read by list position at index + 1. For
                                // index 10 this needs startIndex ≤ 11 and at least 12 elements,
                                // and it then reads lstResultData1[11]. The value is prefixed by
                                // three spaces and formatted by iscurrency.
                                if (primaryIndicators.ResultParameterList.Count() > 0 && startIndex <= index + 1)
                                {
                                    if (lstResultData1.Count > index + 1)
                                    {
                                        prImaginaryStr = "   ";
                                        startBottom = (float)lstResultData1[index + 1];
                                        if (parent.iscurrency == true)
                                            prImaginaryStr = prImaginaryStr + startBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                        else
                                            prImaginaryStr = prImaginaryStr + startBottom.ToString(Constants.ROUND_OFF_REST);
                                    }
                                }
                                recStrValue = recStrValue + prImaginaryStr;
                                // The helper and the drawn text both get recStrValue without
                                // trailing commas and spaces.
                                ma = GetMaxwidthString(dc, ref PointOfClick, Handle, recStrValue.TrimEnd(new char[] { ',', ' ' }), newBottom, bottom, top);
                                recStrValue = recStrValue.TrimEnd(new char[] { ',', ' ' });
                                string[] strValue = recStrValue.Split(new char[] { ',' });
                                // Each comma part is drawn on its own, with its comma restored
                                // after every part but the last. Part i takes colour i from the
                                // three-entry list.
                                for (int i2 = 0; i2 < strValue.Count(); i2++)
                                {

                                    StringBuilder strOutValue = new StringBuilder();
                                    strOutValue = strOutValue.Append(strValue[i2]);
                                    if (i2 != (strValue.Count() - 1))
                                    {
                                        strOutValue = strOutValue.Append(",");
                                    }
                                    SizeF sValueSize = dc.MeasureString(strValue[i2], sbTrackerBallText);
                                    sbTackerBallValueColorPen.Color = sbLowValueColorPen[i2].Color;
                                    // The x position is the midpoint of areaRect, plus w, plus
                                    // half of GetLength(recStrValue). For example, with Left 100,
                                    // Right 500 and a length of 40, part 0 lands at 320. If part 0
                                    // measures 55, part 1 lands at 375.
                                    dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                    mouser);

                                    w += (int)sValueSize.Width;
                                }

                                // The y comes from ma via its string form. The return skips the
                                // common tail, so the PR text is not drawn a second time.
                                mouseDownPoint = new Point(((PointOfClick.X)), ma.ToString().ToInt());
                                return;
                            }
                        }
                        catch (Exception e)
                        {
                            GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. " + e);
                        }
                        break;
                    #endregion

                    // Every study type listed here shares one path. Each key of the study's
                    // ResultParameterList appends its value and a separator, then the result is
                    // drawn in coloured parts chosen by study name.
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
                    case WinFormChartConstant.GraphType.RenkoChart:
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
                    case WinFormChartConstant.GraphType.TrendIndicator:
                    case WinFormChartConstant.GraphType.TrendingOI:
                        try
                        {
                            IStudy primaryIndicators = (IStudy)param;
                            // A null param breaks into the common tail, which draws only the date
                            // prefix. A param that is not an IStudy throws on the cast, and the
                            // handlers below log it.
                            if (primaryIndicators == null) break;
                            List<Pen> peBandPens = new List<Pen>();

                            // The default colours 0 and 1 are copied into the two pens used for
                            // up/down colouring. TrendingOI recopies them from its own colour list
                            // for every key.
                            sbTrackerBallPen1.Color = sbLowValueColorPen[1].Color;
                            sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                            // The keys are copied to an array, and the loop follows that order.
                            // The order fixes the sequence of parts and so the colour each part
                            // receives.
                            string[] imaginaryStr = primaryIndicators.ResultParameterList.Keys.ToArray();

                            for (i1 = 0; i1 < imaginaryStr.Length; i1++)
                            {
                                string keys = imaginaryStr[i1];

                                // For TrendingOI, keys whose line object is null are skipped
                                // entirely and add neither a value nor a separator. For the other
                                // keys, the colour list comes from GetColorAsPerGraph, so its
                                // length need not be three.
                                if (this.Type == WinFormChartConstant.GraphType.TrendingOI)
                                {
                                    TrendingOI trendPrice = primaryIndicators as TrendingOI;
                                    if (trendPrice != null)
                                    {
                                        if (keys == "DiffLine")
                                        {
                                            if (trendPrice.DiffLine == null)
                                                continue;

                                        }
                                        if (keys == "TotalCallLine")
                                        {
                                            if (trendPrice.TotalCallLine == null)
                                                continue;

                                        }
                                        if (keys == "TotalPutLine")
                                        {
                                            if (trendPrice.TotalPutLine == null)
                                                continue;

                                        }


                                        sbLowValueColorPen = parent.GetColorAsPerGraph(trendPrice);
                                        sbTrackerBallPen1.Color = sbLowValueColorPen[1].Color;
                                        sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                                    }
                                }

                                // MIN, MAX and LEVEL_NEGATIVE keys are always skipped. The LEVEL
                                // key is skipped only for an ADL study whose Instrument "Visible"
                                // flag is false, because && binds tighter than || and groups the
                                // ADL terms together. Short-circuiting means the "Visible" entry
                                // is read only for ADL studies.
                                if (!(keys == Constants.MIN_KEY ||
                                      keys == Constants.MAX_KEY ||
                                      keys == Constants.LEVEL_NEGATIVE_KEY ||
                                      (primaryIndicators.StudyName == Constants.ADL_KEY) && !(bool)primaryIndicators.Instrument["Visible"] &&
                                      (primaryIndicators.StudyName == Constants.ADL_KEY) && (keys == Constants.LEVEL_KEY)
                                      )
                                    )
                                {
                                    if (primaryIndicators.Study == Constants.StudyType.PEBand)
                                    {
                                        // A PEBand study draws nothing unless the chart is a
                                        // FullChart with period "5m" or "3m". The test parses as A
                                        // || (B && C), so a FullChart at "1d" also returns. The
                                        // return happens before the lock, and mouseDownPoint is
                                        // left unchanged.
                                        if (parent.chartInfo.GraphDataType != WinFormChartConstant.GraphDataType.FullChart || parent.chartInfo.BarNumberOfPeriodReference != "5m" && parent.chartInfo.BarNumberOfPeriodReference != "3m")
                                        {
                                            return;
                                        }
                                        PEBand peBand = param as PEBand;
                                        // Pens are appended for every key that passes the filter,
                                        // so the list repeats the same colour sequence once per
                                        // key. The sequence holds the non-null band lines in this
                                        // order and always ends with FWPELine, which has no null
                                        // check.
                                        if (peBand != null)
                                        {
                                            if (peBand.AvgPELine != null)
                                                peBandPens.Add(new Pen(peBand.AvgPELine.LineColor));
                                            if (peBand.SDPlusOne != null)
                                                peBandPens.Add(new Pen(peBand.SDPlusOne.LineColor));
                                            if (peBand.SDMinusOne != null)
                                                peBandPens.Add(new Pen(peBand.SDMinusOne.LineColor));
                                            if (peBand.SDPlusTwo != null)
                                                peBandPens.Add(new Pen(peBand.SDPlusTwo.LineColor));
                                            if (peBand.SDMinusTwo != null)
                                                peBandPens.Add(new Pen(peBand.SDMinusTwo.LineColor));
                                            peBandPens.Add(new Pen(peBand.FWPELine.LineColor));
                                        }

                                    }

                                    // The key's dictionary is locked while it is read. lockTaken
                                    // makes sure Exit runs only if Enter succeeded. Each continue
                                    // and each exception inside still passes through finally, so
                                    // the lock is released.
                                    Dictionary<int, ResultData> candleInstance = primaryIndicators.ResultParameterList[keys];
                                    bool lockTaken = false;
                                    try
                                    {
                                        Monitor.Enter(candleInstance, ref lockTaken);
                                        // This separator is appended after the key's text at the
                                        // end of the block. A continue in the switch skips that
                                        // append.
                                        string prImaginaryStr = Constants.INVERTED_COMMA;
                                        int startIndex = 0;
                                        // A key is used only when its dictionary is not empty and
                                        // its last value, converted to int, is at least index. The
                                        // test reads the last value, not the last key. A key
                                        // failing this test adds nothing, not even the separator.
                                        if (primaryIndicators.ResultParameterList[keys].Count > 0)
                                        {
                                            if (((int)primaryIndicators.ResultParameterList[keys].Values.Last()) >= index)
                                            {
                                                // startIndex is the first key in the dictionary's
                                                // enumeration order. The range checks below treat
                                                // keys as bar positions.
                                                KeyValuePair<int, ResultData> firstElement = primaryIndicators.ResultParameterList[keys].First();
                                                startIndex = (int)firstElement.Key;
                                                KeyValuePair<int, ResultData> lastElement;
                                                ResultData resultValue;

                                                switch (keys)
                                                {
                                                    case Constants.ADX_KEY:
                                                    case Constants.ADXR_KEY:
                                                    case Constants.MINUS_DIRECTIONAL_INDEX_KEY:
                                                    case Constants.PLUS_DIRECTIONAL_INDEX_KEY:
                                                    case Constants.CCI_KEY:
                                                        // These values are read at index itself and appended
                                                        // as long, which truncates toward zero: 25.9 shows
                                                        // as 25 and -3.7 as -3. A missing index key throws
                                                        // KeyNotFoundException, which is logged below, and
                                                        // the common tail then draws the partial text.
                                                        if (startIndex <= index)
                                                        {
                                                            newBottom = (float)primaryIndicators.ResultParameterList[keys][index];
                                                            recStrValue = recStrValue + (long)newBottom;
                                                        }
                                                        break;
                                                    case WinFormChartConstant.P_E_RATIO_KEY:
                                                    case Constants.INDIAVIX_KEY:
                                                    case Constants.SMA_P_E_RATIO_KEY:
                                                        // Ratio values are read at index and formatted by
                                                        // iscurrency. Like the case above, a missing key
                                                        // throws rather than leaving the slot empty.
                                                        if (startIndex <= index)
                                                        {
                                                            newBottom = (float)primaryIndicators.ResultParameterList[keys][index];
                                                            if (parent.iscurrency == true)
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                                            else
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                                        }
                                                        break;

                                                    case WinFormChartConstant.AVERAGE__KEY:
                                                    case WinFormChartConstant.SD_PLUS_ONE_KEY:
                                                    case WinFormChartConstant.SD_MINUS_ONE_KEY:
                                                    case WinFormChartConstant.SD_MINUS_TWO_KEY:
                                                    case WinFormChartConstant.SD_PLUS_TWO_KEY:
                                                    case WinFormChartConstant.MIDMOST__KEY:
                                                        // For a PEBand study, keys whose line object is null
                                                        // continue to the next key, adding no text and no
                                                        // separator. For any other study these null checks
                                                        // are skipped.
                                                        PEBand peBnd = primaryIndicators as PEBand;
                                                        if (peBnd != null)
                                                        {
                                                            if (keys == WinFormChartConstant.AVERAGE__KEY && peBnd.AvgPELine == null)
                                                                continue;
                                                            if (keys == WinFormChartConstant.SD_PLUS_ONE_KEY && peBnd.SDPlusOne == null)
                                                                continue;
                                                            if (keys == WinFormChartConstant.SD_PLUS_TWO_KEY && peBnd.SDPlusTwo == null)
                                                                continue;
                                                            if (keys == WinFormChartConstant.SD_MINUS_ONE_KEY && peBnd.SDMinusOne == null)
                                                                continue;
                                                            if (keys == WinFormChartConstant.SD_MINUS_TWO_KEY && peBnd.SDMinusTwo == null)
                                                                continue;
                                                        }
                                                        // The value comes from index + 1 and is shown only
                                                        // if present and non-null. The label is the key with
                                                        // SD_MINUS_TEXT replaced by SD_MINUS_LABEL and
                                                        // SD_PLUS_TEXT replaced by "Up", followed by two
                                                        // spaces and the value in ROUND_OFF_REST, whatever
                                                        // iscurrency says.
                                                        if (primaryIndicators.ResultParameterList.ContainsKey(keys) && primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1))
                                                        {
                                                            ResultData vectorValue = primaryIndicators.ResultParameterList[keys][index + 1];
                                                            if (vectorValue != null)
                                                            {
                                                                newBottom = (float)vectorValue;
                                                                string lineLabel = keys;
                                                                lineLabel = lineLabel.Replace(WinFormChartConstant.SD_MINUS_TEXT, WinFormChartConstant.SD_MINUS_LABEL);
                                                                lineLabel = lineLabel.Replace(WinFormChartConstant.SD_PLUS_TEXT, "Up");
                                                                recStrValue = recStrValue + lineLabel + "  ";
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                                                // This Replace runs over the whole accumulated
                                                                // string, not just this label, so every earlier
                                                                // occurrence of the key text is rewritten as well.
                                                                if (keys == WinFormChartConstant.AVERAGE__KEY)
                                                                    recStrValue = recStrValue.Replace(WinFormChartConstant.AVERAGE__KEY, WinFormChartConstant.AVERAGE_KEY);
                                                                else if (keys == WinFormChartConstant.MIDMOST__KEY)
                                                                    recStrValue = recStrValue.Replace(WinFormChartConstant.MIDMOST__KEY, WinFormChartConstant.MIDMOST_KEY);
                                                            }
                                                        }
                                                        break;

                                                    case Constants.SMV_ADJUSTED_P_E_RATIO_KEY:
                                                    case Constants.POS_SMV_ADJUSTED_P_E_RATIO_KEY:
                                                    case Constants.NEG_SMV_ADJUSTED_P_E_RATIO_KEY:
                                                    case Constants.DEVIATION_KEY:
                                                    case Constants.RUNNING_VALUE_KEY_1:
                                                    case Constants.RUNNING_VALUE_KEY_2:
                                                    case Constants.RUNNING_VALUE_KEY_3:
                                                    case Constants.RUNNING_VALUE_KEY_4:
                                                    case Constants.RUNNING_VALUE_KEY_5:
                                                    case Constants.RUNNING_VALUE_KEY_6:
                                                    case Constants.RUNNING_VALUE_KEY_7:
                                                    case Constants.RUNNING_VALUE_KEY_8:
                                                        // The last key must be strictly greater than index.
                                                        // With last key 50, index 49 shows the value at 49,
                                                        // but index 50 shows nothing for this key except its
                                                        // separator.
                                                        lastElement = primaryIndicators.ResultParameterList[keys].Last();
                                                        if (lastElement.Key > index && startIndex <= index)
                                                        {
                                                            newBottom = (float)primaryIndicators.ResultParameterList[keys][index];
                                                            if (parent.iscurrency == true)
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                                            else
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                                        }
                                                        break;

                                                    case Constants.NEXT_VALUE_KEY:
                                                        // This shows the next bar's value. The last key must
                                                        // be at least index + 1, but startIndex is compared
                                                        // with index itself. So with startIndex 5 and index
                                                        // 4, nothing is shown even though key 5 exists.
                                                        lastElement = primaryIndicators.ResultParameterList[keys].Last();
                                                        if (lastElement.Key >= index + 1 && startIndex <= index)
                                                        {
                                                            newBottom = (float)primaryIndicators.ResultParameterList[keys][index + 1];
                                                            if (parent.iscurrency == true)
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                                            else
                                                                recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                                        }
                                                        break;

                                                    case Constants.OPTIONAL_VALUE_KEY_1:
                                                    case Constants.OPTIONAL_VALUE_KEY_2:
                                                        // A null entry appends the separator here and then
                                                        // continue skips the usual one. The key still
                                                        // occupies exactly one empty slot, which keeps the
                                                        // later parts on their colours.
                                                        if (startIndex <= index)
                                                        {
                                                            resultValue = primaryIndicators.ResultParameterList[keys][index];
                                                            if (resultValue != null)
                                                            {
                                                                newBottom = (float)resultValue;
                                                                if (parent.iscurrency == true)
                                                                    recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                                                else
                                                                    recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                                            }
                                                            else
                                                            {
                                                                recStrValue = recStrValue + Constants.INVERTED_COMMA;
                                                                continue;
                                                            }
                                                        }
                                                        break;

                                                    case Constants.HIDDEN_VALUE_KEY_1:
                                                    case Constants.HIDDEN_VALUE_KEY_2:
                                                        // Hidden keys add no text and no separator, so they
                                                        // take no colour slot.
                                                        continue;

                                                    case Constants.NEXT_WHOLE_VALUE_KEY_1:
                                                    case Constants.NEXT_WHOLE_VALUE_KEY_2:
                                                    case Constants.NEXT_WHOLE_VALUE_KEY_3:
                                                        // ContainsKey guards the index + 1 read, so a
                                                        // missing next bar leaves an empty slot instead of
                                                        // throwing. The value is truncated to long.
                                                        if (startIndex <= index + 1 && primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1))
                                                        {
                                                            newBottom = (float)primaryIndicators.ResultParameterList[keys][index + 1];
                                                            recStrValue = recStrValue + (long)newBottom;
                                                        }
                                                        break;

                                                    case Constants.ROUNDED_VALUE_KEY:
                                                        lastElement = primaryIndicators.ResultParameterList[keys].Last();
                                                        // This needs a last key strictly above index + 1.
                                                        // Math.Round receives the float widened to double
                                                        // and rounds midpoints to even. The text then comes
                                                        // from double's default ToString, not the ROUND_OFF
                                                        // formats. For example, 12.34567 shows as 12.3457
                                                        // for currency and as 12.35 otherwise.
                                                        if (lastElement.Key > index + 1 && startIndex <= index + 1)
                                                        {
                                                            newBottom = (float)primaryIndicators.ResultParameterList[keys][index + 1];
                                                            if (parent.iscurrency == true)
                                                                recStrValue = recStrValue + Math.Round(newBottom, 4);
                                                            else
                                                                recStrValue = recStrValue + Math.Round(newBottom, 2);
                                                        }
                                                        break;

                                                    case Constants.TREND_STATE_KEY_1:
                                                        // If the flag at index + 1 is positive, the entire
                                                        // label is replaced with that state's text. Earlier
                                                        // parts, including the date, are dropped. A later
                                                        // positive state overwrites an earlier one. A
                                                        // missing index + 1 entry adds only the
                                                        // separator.
                                                        if (primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1) && (float)primaryIndicators.ResultParameterList[keys][index + 1] > 0)
                                                        {
                                                            recStrValue = Constants.TREND_STATE_TEXT_1;
                                                            continue;
                                                        }
                                                        break;
                                                    case Constants.TREND_STATE_KEY_2:
                                                        if (primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1) && (float)primaryIndicators.ResultParameterList[keys][index + 1] > 0)
                                                        {
                                                            recStrValue = Constants.TREND_STATE_TEXT_2;
                                                            continue;
                                                        }
                                                        break;
                                                    case Constants.TREND_STATE_KEY_3:
                                                        if (primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1) && (float)primaryIndicators.ResultParameterList[keys][index + 1] > 0)
                                                        {
                                                            recStrValue = Constants.TREND_STATE_TEXT_3;
                                                            continue;
                                                        }
                                                        break;
                                                    case Constants.TREND_STATE_KEY_4:
                                                        if (primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1) && (float)primaryIndicators.ResultParameterList[keys][index + 1] > 0)
                                                        {
                                                            recStrValue = Constants.TREND_STATE_TEXT_4;
                                                            continue;
                                                        }
                                                        break;
                                                    case Constants.TREND_STATE_KEY_5:
                                                        if (primaryIndicators.ResultParameterList[keys].ContainsKey(index + 1) && (float)primaryIndicators.ResultParameterList[keys][index + 1] > 0)
                                                        {
                                                            recStrValue = Constants.TREND_STATE_TEXT_5;
                                                            continue;
                                                        }
                                                        break;

                                                    default:
                                                        try
                                                        {
                                                            // The default is the next bar's value. If the last
                                                            // key is below index + 1, VWAP falls back to index.
                                                            // Other studies break, which leaves only the switch,
                                                            // so the separator is still appended. With last key
                                                            // 99 and index 99, VWAP shows bar 99 and the others
                                                            // show an empty slot.
                                                            int goalIndex = index + 1;
                                                            lastElement = primaryIndicators.ResultParameterList[keys].Last();
                                                            if (((int)lastElement.Key) < goalIndex)
                                                            {
                                                                if (primaryIndicators.Study == Constants.StudyType.VWAP)
                                                                    goalIndex = index;
                                                                else
                                                                    break;
                                                            }
                                                            // Both ContainsKey tests must pass, so gaps in the
                                                            // keys give an empty slot rather than an exception.
                                                            if (startIndex <= goalIndex)
                                                            {
                                                                if (primaryIndicators.ResultParameterList.ContainsKey(keys) && primaryIndicators.ResultParameterList[keys].ContainsKey(goalIndex))
                                                                {
                                                                    newBottom = (float)primaryIndicators.ResultParameterList[keys][goalIndex];
                                                                    if (parent.iscurrency == true)
                                                                        recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                                                    else
                                                                        recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // The error is logged with its message and stack
                                                            // trace. The separator after this key is still
                                                            // appended, and the loop goes on to the next key.
                                                            GeneralEvents.Reference.UpdateLogConsole(this, Constants.UPDATE_CONSOLE_LOG_MSG + ex.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + ex.StackTrace);
                                                        }
                                                        break;

                                                }

                                                // Every key that passed the earlier tests reaches
                                                // this append, whether or not it added a value. For
                                                // example, an ADX key whose startIndex is above
                                                // index adds only the separator, which makes an
                                                // empty part.
                                                recStrValue = recStrValue + prImaginaryStr;
                                            }

                                        }
                                    }
                                    finally
                                    {
                                        if (lockTaken) Monitor.Exit(candleInstance);
                                    }
                                }

                            }
                            if (this.Type == WinFormChartConstant.GraphType.TrendingOI)
                            {
                                // TrendingOI feeds the helper the TotalCallLine value at index
                                // instead of newBottom. If that bar is absent, ma stays 0 and
                                // mouseDownPoint gets y 0. A study without a "TotalCallLine" key
                                // throws here, and the handlers below log it.
                                if (primaryIndicators.ResultParameterList["TotalCallLine"].ContainsKey(index))
                                {
                                    float levelValue = (float)primaryIndicators.ResultParameterList["TotalCallLine"][index];
                                    ma = GetMaxwidthString(dc, ref PointOfClick, Handle, recStrValue.TrimEnd(new char[] { ',', ' ' }), levelValue, bottom, top);
                                }
                            }
                            else if (this.Type == WinFormChartConstant.GraphType.TrendIndicator)
                            {
                                // For TrendIndicator, commas become spaces, so the split yields
                                // one part. The colour list is reversed before being passed by ref
                                // to the overload. That single part is then drawn in the
                                // three-part branch using position 0 of whatever list the helper
                                // leaves.
                                recStrValue = recStrValue.Replace(',', ' ');
                                recStrValue = recStrValue.TrimEnd();
                                recStrValue = recStrValue.TrimStart();
                                sbLowValueColorPen.Reverse();
                                ma = GetMaxwidthString(dc, ref PointOfClick, Handle, recStrValue, newBottom, ref sbLowValueColorPen);
                            }
                            else
                                ma = GetMaxwidthString(dc, ref PointOfClick, Handle, recStrValue.TrimEnd(new char[] { ',', ' ' }), newBottom, bottom, top);

                            // Trimming removes the separator after the last key. Empty slots in
                            // the middle survive as empty parts and keep their positions.
                            recStrValue = recStrValue.TrimEnd(new char[] { ',', ' ' });

                            string[] strValue = recStrValue.Split(new char[] { ',' });

                            // PEBand text is drawn only when it has at most six parts. With more
                            // parts nothing is drawn, but the pens are still disposed and
                            // mouseDownPoint is still set.
                            if (primaryIndicators.Study == Constants.StudyType.PEBand)
                            {
                                SizeF spaceSize1 = dc.MeasureString(recStrValue, sbTrackerBallText);
                                float w1 = 0;
                                if (strValue.Count() <= 6)
                                {
                                    for (int i2 = 0; i2 < strValue.Count(); i2++)
                                    {

                                        StringBuilder strOutValue = new StringBuilder();
                                        SizeF sValueSize = dc.MeasureString(strValue[i2], sbTrackerBallText);
                                        // Drawing stops at the first part whose right edge would
                                        // pass areaRect.Right, measured from areaRect.X plus the
                                        // caption width, 170 and the widths drawn so far. All
                                        // later parts are dropped.
                                        if (!((areaRect.X + recCaptionCross.Width + 170 + w1 + sValueSize.Width) < areaRect.Right))
                                            break;
                                        strOutValue = strOutValue.Append(strValue[i2]);
                                        if (i2 != (strValue.Count() - 1))
                                        {
                                            strOutValue = strOutValue.Append(Constants.COMMA);
                                        }
                                        // Each part takes the colour of the PEBand pen at the same
                                        // position.
                                        sbPE.Color = peBandPens[i2].Color;
                                        // The x position shifts left by a tenth of the whole
                                        // string's measured width.
                                        dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbPE, ((areaRect.Right + areaRect.Left) / 2f) + w1 - spaceSize1.Width / 10f,
                                        mouser);
                                        w1 += sValueSize.Width;
                                    }
                                }
                                // These pens were created in this call and are disposed only here,
                                // after the PEBand parts are drawn.
                                foreach (Pen bandPen in peBandPens)
                                    bandPen.Dispose();
                            }
                            else if (strValue.Count() <= 3)
                            {

                                for (i1 = 0; i1 < strValue.Count(); i1++)
                                {

                                    StringBuilder strOutValue = new StringBuilder();
                                    strOutValue = strOutValue.Append(strValue[i1]);
                                    // The guard covers an empty colour list. The per-study
                                    // branches below index the list without such a check.
                                    if (sbLowValueColorPen.Count() > 0)
                                        sbTackerBallValueColorPen.Color = sbLowValueColorPen[i1].Color;


                                    if (i1 != (strValue.Count() - 1))
                                    {
                                        // For ADL, part 1 gets its comma only when the study is
                                        // visible, because part 2 is drawn only then.
                                        if (primaryIndicators.StudyName == Constants.ADL_KEY && i1 == 1)
                                        {
                                            if ((bool)primaryIndicators.Instrument["Visible"])
                                                strOutValue = strOutValue.Append(Constants.COMMA);
                                        }
                                        else
                                        {

                                            strOutValue = strOutValue.Append(Constants.COMMA);
                                        }

                                    }

                                    SizeF sValueSize = dc.MeasureString(strValue[i1], sbTrackerBallText);
                                    if (primaryIndicators.StudyName == Constants.ADL_KEY)
                                    {
                                        // ADL parts 0 and 1 use their own colours. Part 2 is drawn
                                        // only when the study is visible, in colour 1 if it
                                        // contains "Up" and colour 0 otherwise. The continue also
                                        // skips the width increment.
                                        if (i1 != 2)
                                        {
                                            sbTackerBallValueColorPen.Color = sbLowValueColorPen[i1].Color;
                                            dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                        mouser);
                                        }
                                        else if (strValue.Count() >= 3)
                                        {
                                            if (!(bool)primaryIndicators.Instrument["Visible"])
                                                continue;
                                            if (strValue[2].Contains("Up"))
                                            {
                                                dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTrackerBallPen1, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                                    mouser);
                                            }
                                            else
                                            {
                                                dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTrackerBallPen0, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                                  mouser);
                                            }

                                        }
                                    }
                                    else if (primaryIndicators.StudyName == Constants.SUPER_TREND_KEY)
                                    {
                                        // For SuperTrend, a part containing "Up" is drawn in
                                        // colour 1 and any other part in colour 0.
                                        if (strOutValue.ToString().Contains("Up"))
                                        {
                                            sbTrackerBallPen1.Color = sbLowValueColorPen[1].Color;
                                            dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTrackerBallPen1, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                          mouser);
                                        }
                                        else
                                        {
                                            sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                                            dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTrackerBallPen0, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                          mouser);
                                        }
                                    }
                                    else if (primaryIndicators.StudyName == Constants.GANNHILO_KEY)
                                    {
                                        // For GannHilo, and for BBMACD below, the third part takes
                                        // colour 0 and the others take colour 1.
                                        sbTackerBallValueColorPen.Color = (i1 == 2) ? sbLowValueColorPen[0].Color : sbLowValueColorPen[1].Color;
                                        dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                          mouser);


                                    }
                                    else if (primaryIndicators.StudyName == Constants.BBMACD_KEY)
                                    {
                                        sbTackerBallValueColorPen.Color = (i1 == 2) ? sbLowValueColorPen[0].Color : sbLowValueColorPen[1].Color;
                                        dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                          mouser);

                                    }
                                    else if (primaryIndicators.StudyName == Constants.KELTNER_CHANNEL)
                                    {
                                        // For Keltner, part 1 takes colour 0 and the rest take
                                        // colour 1. A part that is only a comma, meaning an empty
                                        // slot, is skipped without advancing w.
                                        sbTackerBallValueColorPen.Color = (i1 == 1) ? sbLowValueColorPen[0].Color : sbLowValueColorPen[1].Color;
                                        if (strOutValue.ToString() == Constants.COMMA)
                                            continue;
                                        sbTackerBallValueColorPen.Color = (i1 == 1) ? sbLowValueColorPen[0].Color : sbLowValueColorPen[1].Color;
                                        dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                          mouser);
                                    }
                                    else if (primaryIndicators.StudyName == Constants.ICHIMAKU_KEY)
                                    {
                                        // When the whole text has length 1, the Ichimoku offset is
                                        // GetLength + 1, which is 2, instead of half the length.
                                        // Otherwise this matches the default drawing.
                                        if (BPHelper.GetLength(recStrValue) == 1)
                                        {
                                            dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) + 1,
                                                   mouser);
                                        }
                                        else
                                        {
                                            dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                                   mouser);
                                        }
                                    }
                                    else
                                    {
                                        dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                                  mouser);
                                    }
                                    // w advances by the width of the part without its appended
                                    // comma.
                                    w += (int)sValueSize.Width;

                                }

                            }
                            //vortex
                            else if (primaryIndicators.StudyName == Constants.VORTEX_KEY)
                            {
                                // Vortex text with more than three parts is coloured by position:
                                // part 1 takes colour 0, part 2 takes colour 1, and part 0 and
                                // every part after 2 take colour 2. A comma follows every part but
                                // the last.
                                for (i1 = 0; i1 < strValue.Count(); i1++)
                                {
                                    StringBuilder strOutValue = new StringBuilder();
                                    strOutValue = strOutValue.Append(strValue[i1]);
                                    if (i1 != (strValue.Count() - 1))
                                    {
                                        strOutValue = strOutValue.Append(Constants.COMMA);
                                    }
                                    SizeF sValueSize = dc.MeasureString(strValue[i1], sbTrackerBallText);
                                    sbTackerBallValueColorPen.Color = (i1 == 2) ? sbLowValueColorPen[1].Color : (i1 == 1) ? sbLowValueColorPen[0].Color : sbLowValueColorPen[2].Color;
                                    dc.DrawString(strOutValue.ToString(), sbTrackerBallText, sbTackerBallValueColorPen, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                              mouser);

                                    w += (int)sValueSize.Width;

                                }

                            }
                            else
                            {
                                // Compare charts draw each part with the colour of its index,
                                // cycling through the available colours. The
                                // comma comes after every part, including the last. Each part is
                                // placed by its own measured width, starting from half of the
                                // first part's length.
                                if (!string.IsNullOrEmpty(primaryIndicators.StudyName) && primaryIndicators.StudyName.Contains(WinFormChartConstant.COMAPRE_KEY))
                                {
                                    string[] tck = recStrValue.Split(new char[] { ',' });
                                    float point = (areaRect.Right + areaRect.Left) / 2f + BPHelper.GetLength(tck[0]) / 2;
                                    for (int i2 = 0; i2 < tck.Length; i2++)
                                    {
                                        dc.DrawString(tck[i2] + Constants.COMMA, sbTrackerBallText, (sbLowValueColorPen[i2 % sbLowValueColorPen.Count].Color.ToSolidBrush()), point, mouser);
                                        SizeF tckSize = dc.MeasureString(tck[i2] + Constants.COMMA, sbTrackerBallText);
                                        point += (int)tckSize.Width;
                                    }
                                }
                                else
                                {
                                    // Other studies with more than three parts draw the whole
                                    // string, commas included, in one call using colour 2.
                                    sbTrackerBallPen2.Color = sbLowValueColorPen[2].Color;
                                    dc.DrawString(recStrValue, sbTrackerBallText, sbTrackerBallPen2, ((areaRect.Right + areaRect.Left) / 2f) + w + BPHelper.GetLength(recStrValue) / 2,
                                              mouser);
                                }

                            }

                            // The return skips the common tail, so the coloured text is not drawn
                            // again in red.
                            mouseDownPoint = new Point(((PointOfClick.X)), ma.ToString().ToInt());
                            return;
                        }
                        catch (ArgumentOutOfRangeException e)
                        {
                            // After any of these logged errors, the break runs and the common tail
                            // draws the text built so far in red, then sets mouseDownPoint again.
                            GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
                        }
                        catch (IndexOutOfRangeException e)
                        {
                            GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
                        }
                        catch (Exception e)
                        {
                            GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
                        }
                        break;
                    case WinFormChartConstant.GraphType.XLTIVAnalysis:

                        // For XLTIV, GetLabelValues appends one entry per key and updates
                        // newBottom through ref. If there are no keys, or the result is empty, the
                        // case returns without drawing.
                        IStudy XlAna = (IStudy)param;
                        if (XlAna.ResultDataList.Keys.Count == 0)
                            return;

                        #region Prime Line Values

                        foreach (string key in XlAna.ResultDataList.Keys)
                        {
                            GetLabelValues(index, ref recStrValue, ref newBottom, XlAna, key);
                        }
                        if (string.IsNullOrEmpty(recStrValue))
                            return;
                        #endregion
                        #region DataSeries Line Values
                        // This finds the graphs whose study is XlDataSeriesHighLow and reads the
                        // labels of the first one at index - 1, appending them after the prime
                        // lines. The filter casts every graph's param to IStudy. The chosen graph
                        // is looked up again in the container by its hash code.
                        List<GraphDesigner> lstLabel = parent.graphInstContainer.Values.Where(c => ((IStudy)c.param).Study == Constants.StudyType.XlDataSeriesHighLow).ToList();
                        if (lstLabel.Count() >= 1)
                        {
                            XlAna = (IStudy)(parent.graphInstContainer[lstLabel[0].GetHashCode()].param);
                            foreach (string key in XlAna.ResultDataList.Keys)
                            {
                                GetLabelValues(index - 1, ref recStrValue, ref newBottom, XlAna, key);

                            }
                        }
                        #endregion
                        recStrValue = recStrValue.TrimEnd(new char[] { ',', ' ' });
                        recStrValue = recStrValue.TrimEnd(new char[] { ',', ' ' });

                        // Fewer than eight parts returns without drawing. Parts beyond the eighth
                        // are never drawn.
                        string[] redStr = recStrValue.Split(new char[] { ',' });
                        if (redStr.Count() < 8)
                            return;

                        // Parts 1 to 6, each followed by a comma, are drawn as one string in
                        // colour 2. Part 0 plus a comma uses colour 0, and part 7 uses colour 1,
                        // placed 10 pixels left of the summed measured widths.
                        string DataSeriesString =
                            redStr[1] + Constants.COMMA +
                            redStr[2] + Constants.COMMA +
                            redStr[3] + Constants.COMMA +
                            redStr[4] + Constants.COMMA +
                            redStr[5] + Constants.COMMA +
                            redStr[6] + Constants.COMMA;

                        ma = GetMaxwidthValue(dc, ref PointOfClick, Handle, recStrValue, newBottom);
                        // The replacement happens after the helper call and after the split. The
                        // helper and the drawn parts see the unreplaced text, while dx uses the
                        // length of the replaced string.
                        recStrValue = recStrValue.Replace("'", Constants.ROUND_OFF_REST);


                        float dx = (areaRect.Right + areaRect.Left) / 2f + BPHelper.GetLength(recStrValue) / 2;

                        SizeF sValueSize1 = dc.MeasureString(redStr[0], sbTrackerBallText);
                        SizeF sValueSize2 = dc.MeasureString(DataSeriesString, sbTrackerBallText);

                        sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                        sbTrackerBallPen1.Color = sbLowValueColorPen[1].Color;
                        sbTrackerBallPen2.Color = sbLowValueColorPen[2].Color;

                        dc.DrawString(redStr[0] + Constants.COMMA, sbTrackerBallText, sbTrackerBallPen0, dx, mouser);
                        dc.DrawString(DataSeriesString, sbTrackerBallText, sbTrackerBallPen2, dx + sValueSize1.Width, mouser);
                        dc.DrawString(redStr[7], sbTrackerBallText, sbTrackerBallPen1, dx + sValueSize1.Width + sValueSize2.Width - 10, mouser);
                        mouseDownPoint = new Point(((PointOfClick.X)), ma.ToString().ToInt());
                        return;


                    case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:

                        // Each semafor key adds exactly one comma-ended slot. For example, with
                        // three keys and only the second holding value V at index, the text
                        // becomes ",V,,", which splits into "", "V", "", "". A date prefix, if
                        // built, sits in part 0. A key with an empty list throws on [0], which the
                        // outer handlers log.
                        IStudy Semafor = (IStudy)param;
                        string density = Constants.COMMA;
                        if (Semafor.ResultDataList.Keys.Count == 0)
                            return;

                        #region 3 Semafor Level
                        foreach (string key in Semafor.ResultDataList.Keys)
                        {
                            if ((int)Semafor.ResultDataList[key][0] <= index)
                            {
                                // FirstOrDefault returns the positive value stored for the bar
                                // at index, if there is one.
                                ResultData value = Semafor.ResultDataList[key].FirstOrDefault(c => (int)c == index && c.value > 0);
                                if (value != null)
                                {
                                    newBottom = (float)value;
                                    if (parent.iscurrency == true)
                                        recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_CURRENCY);
                                    else
                                        recStrValue = recStrValue + newBottom.ToString(Constants.ROUND_OFF_REST);
                                }
                                else
                                {
                                    // When there is no value, the comma is added here and continue
                                    // skips the comma below, so the slot still gets exactly one.
                                    recStrValue += Constants.COMMA;
                                    continue;
                                }
                            }
                            // This comma is also the whole slot for a key whose first entry lies
                            // after index.
                            recStrValue = recStrValue + density;
                        }
                        #endregion
                        string[] Sstr = recStrValue.Split(new char[] { ',' });

                        #region prime label 
                        ma = GetMaxwidthValue(dc, ref PointOfClick, Handle, recStrValue, newBottom);
                        float skt = (areaRect.Right + areaRect.Left) / 2f + BPHelper.GetLength(recStrValue) / 2;
                        SizeF yume = new SizeF(0, 0);
                        string skyData = string.Empty;

                        // Parts 0 and 1 take colour 0, parts 2 and 3 take colour 1, and parts 4
                        // and 5 take colour 2. Parts after 5 are not drawn. Empty parts are
                        // skipped. skyData collects the drawn parts, each followed by four spaces
                        // except part 5, and its measured width gives the x of the next part.
                        for (int kjj = 0; kjj < Sstr.Length; kjj++)
                        {
                            sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                            sbTrackerBallPen1.Color = sbLowValueColorPen[1].Color;
                            sbTrackerBallPen2.Color = sbLowValueColorPen[2].Color;

                            #region Semafor Color Level
                            switch (kjj)
                            {
                                case 0:
                                    {
                                        sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                                        if (BPHelper.GetLength(Sstr[kjj]) > 0)
                                        {
                                            skyData = skyData + Sstr[kjj] + "    ";
                                            dc.DrawString(Sstr[kjj], sbTrackerBallText, sbTrackerBallPen0, skt, mouser);
                                            yume = dc.MeasureString(skyData, sbTrackerBallText);
                                        }
                                    }
                                    break;
                                case 1:
                                    {
                                        sbTrackerBallPen0.Color = sbLowValueColorPen[0].Color;
                                        if (BPHelper.GetLength(Sstr[kjj]) > 0)
                                        {
                                            skyData = skyData + Sstr[kjj] + "    ";
                                            dc.DrawString(Sstr[kjj], sbTrackerBallText, sbTrackerBallPen0, skt + yume.Width, mouser);
                                            yume = dc.MeasureString(skyData, sbTrackerBallText);
                                        }
                                    }
                                    break;
                                case 2:
                                case 3:
                                    {
                                        if (BPHelper.GetLength(Sstr[kjj]) > 0)
                                        {
                                            sbTrackerBallPen1.Color = sbLowValueColorPen[1].Color;
                                            skyData = skyData + Sstr[kjj] + "    ";
                                            dc.DrawString(Sstr[kjj], sbTrackerBallText, sbTrackerBallPen1, skt + yume.Width, mouser);
                                            yume = dc.MeasureString(skyData, sbTrackerBallText);
                                        }
                                    }
                                    break;
                                case 4:
                                    {
                                        if (BPHelper.GetLength(Sstr[kjj]) > 0)
                                        {
                                            sbTrackerBallPen2.Color = sbLowValueColorPen[2].Color;
                                            skyData = skyData + Sstr[kjj] + "    ";
                                            dc.DrawString(Sstr[kjj], sbTrackerBallText, sbTrackerBallPen2, skt + yume.Width, mouser);
                                            yume = dc.MeasureString(skyData, sbTrackerBallText);
                                        }
                                    }
                                    break;
                                case 5:
                                    {
                                        if (BPHelper.GetLength(Sstr[kjj]) > 0)
                                        {
                                            sbTrackerBallPen2.Color = sbLowValueColorPen[2].Color;
                                            skyData = skyData + Sstr[kjj];
                                            dc.DrawString(Sstr[kjj], sbTrackerBallText, sbTrackerBallPen2, skt + yume.Width, mouser);
                                            yume = dc.MeasureString(skyData, sbTrackerBallText);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            #endregion
                        }
                        #endregion
                        mouseDownPoint = new Point(((PointOfClick.X)), ma.ToString().ToInt());
                        return;

                    case WinFormChartConstant.GraphType.Volume:
                    case WinFormChartConstant.GraphType.VolumePlus:
                        // Volume text is added only when index is within the Volume list. The
                        // whole volume is appended when its value, passed through ToDeep, is
                        // positive; otherwise RANDOM_KEY is appended. The text is drawn by the
                        // common tail.
                        if (index < parent.Volume.Count())
                        {
                            long volume = ((long)parent.Volume[index]).ToString().ToLong();
                            newBottom = ((parent.Volume.Count() > 0) ? ((long)parent.Volume[index]).ToString() : Constants.RANDOM_KEY).ToDeep();
                            if (newBottom > 0)
                            {
                                recStrValue = recStrValue + volume.ToString();
                            }
                            else
                            {
                                recStrValue = recStrValue + Constants.RANDOM_KEY;
                            }
                        }
                        break;
                }

                // The common tail is reached by Nifty, Sensex, Volume, unlisted types, PR without
                // data, a null study, and after the logged errors inside the case handlers. The
                // helper runs first; then each "'" is replaced with ROUND_OFF_REST and the line is
                // drawn in red.
                ma = GetMaxwidthValue(dc, ref PointOfClick, Handle, recStrValue, newBottom);
                recStrValue = recStrValue.Replace("'", Constants.ROUND_OFF_REST);
                sbMousePointer.Color = ((SolidBrush)Brushes.Red).Color;
                // A length of 1 gives an x offset of 2; any other length gives half the length.
                if (BPHelper.GetLength(recStrValue) == 1)
                    dc.DrawString(recStrValue, sbTrackerBallText, sbMousePointer, ((areaRect.Right + areaRect.Left) / 2f) + BPHelper.GetLength(recStrValue) + 1, mouser);
                else
                    dc.DrawString(recStrValue, sbTrackerBallText, sbMousePointer, ((areaRect.Right + areaRect.Left) / 2f) + BPHelper.GetLength(recStrValue) / 2, mouser);
                mouseDownPoint = new Point(((PointOfClick.X)), ma.ToString().ToInt());

                #endregion
            }
            catch (ArgumentNullException e)
            {
                // The outer handlers log the graph type, message and stack trace. They draw
                // nothing further and leave mouseDownPoint as it was if the failure came before it
                // was set.
                GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
            }
            catch (ArgumentOutOfRangeException e)
            {
                GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
            }
            catch (FormatException e)
            {
                GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
            }
            catch (InvalidOperationException e)
            {
                GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.UpdateLogConsole(this, "[Exception - 29]. Graph Type: " + this.Type.ToString() + " " + e.Message + Constants.UPDATE_CONSOLE_Stack_TRACE + e.StackTrace);
            }
        }
    }

}
