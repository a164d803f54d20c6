/*
 * Computes and repaints the regions of this chart control that change when price data updates,
 * sends a comma-separated pattern trace line through a callback, maps chart-type strings to a
 * graph data type name, and handles one menu click. UpdationArea looks up the designer of the
 * active tab group in graphInstContainer and stores it in avh. For the given update kind it builds
 * rectangles from GetX/GetY and each designer's layout values, calling Invalidate on each so only
 * those strips repaint. It returns the last rectangle built. ChartBaseData, graphInstContainer and
 * IchimokuFutureData are shared state read throughout, and an empty ChartBaseData stops
 * UpdationArea before any invalidation.
 */
#region NameSpaces ...

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Size = System.Drawing.Size;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
        : System.Windows.Forms.UserControl, IDisposable
    {
        #region Methods ...

        /// <summary>
        /// Builds one comma-separated line only when Symbol equals one of the two pattern button
        /// constants. Its fields are the call type, the session id, the full version, the version
        /// suffix, AmiDay, the graph item code from exchange and symbol, and the pattern header.
        /// For any other symbol nothing is built or sent.
        /// </summary>
        void EmitPatternTrace()
        {
            try
            {
                if ((Symbol == ConstantNests.BtnPatterns) || (Symbol == ConstantNests.BtnPatternsChild))
                {
                    var PatternVersion = Constants.AppVersionNumber;
                    var patCallData = new StringBuilder();
                    patCallData.Append(Constants.PatternsCallType).Append(",");
                    patCallData.Append(Constants.SessionID).Append(",");
                    patCallData.Append(PatternVersion).Append(",");
                    // Takes the text after the last occurrence of FromAppVersionNumber. If the
                    // separator were "." and the version "3.2.7", this appends "7". When the
                    // separator is absent, LastIndexOf gives -1, so the +1 makes the start index 0
                    // and the whole version is appended a second time.
                    patCallData.Append(PatternVersion.Substring(PatternVersion.LastIndexOf(ConstantNests.FromAppVersionNumber) + 1)).Append(",");
                    patCallData.Append(Constants.AmiDay).Append(",");
                    patCallData.Append(Constants.GraphItemCode(GraphKey.Exchange, GraphKey.Symbol)).Append(",");
                    patCallData.Append(Constants.Patterns_Header);
                    // When bei is unset, the built line is silently dropped and no error is
                    // raised.
                    if (bei != null)
                    {
                        bei(patCallData.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building or sending is reported through GeneralEvents with a
                // null sender instead of propagating, so a failed trace never interrupts the
                // caller.
                GeneralEvents.Reference.OnEvent(null, ConstantNests.PatternsDataCallNotSent + ex.ToString());
            }
        }

        /// <summary>
        /// This function returns the visible rectangle of the text we write on the
        /// grapgh control
        /// </summary>
        /// <param name="UpdateString">Type of string</param>
        public Rectangle UpdationArea(string UpdateString, int startingX = 0, int startingY = 0, int height1 = 0, int width1 = 0)
        {
            var rectArea = new Rectangle();

            // The active tab group's key selects which designer the single-designer branches below
            // measure against; the loops over graphInstContainer still visit every designer.
            string graphKey = null;
            graphKey = WinFormUtil.Instance.GetActiveTabGroup(this);
            GraphDesigner graphDesigner = graphInstContainer[graphKey];
            // avh is pointed at the same designer, so the later avh.lstPriceDataFut read refers to
            // the active tab's designer.
            avh = graphDesigner;

            #region ...
            // With no bars there is nothing to measure, so the default Rectangle (all zeros) is
            // returned and nothing is invalidated.
            if (ChartBaseData.Count == 0)
            {
                return rectArea;
            }

            // An UpdateString that matches none of the cases leaves rectArea empty and invalidates
            // nothing.
            switch (UpdateString)
            {
                case ConstantNests.AddPriceChanged:
                    {
                        int x;
                        int y;
                        int y1;
                        int x2;
                        int y2;
                        int width;
                        var height = 0;
                        var gdi = CreateGraphics();

                        if (ChartBaseData.Count > 0)
                        {
                            // For bar-style price charts, the strip is one label wide, centred on
                            // a bar's X and as tall as the designer's client area. It starts at
                            // GraphAreaBottom offset by the label rectangle's Y. For example, GetX
                            // 400 and label width 60 give x 370 and width 60.
                            if ((graphDesigner.GraphType == WinFormChartConstant.GraphType.Candle) ||
                                (graphDesigner.GraphType == WinFormChartConstant.GraphType.CandleStick) ||
                                (graphDesigner.GraphType == WinFormChartConstant.GraphType.Bar) ||
                                (graphDesigner.GraphType == WinFormChartConstant.GraphType.EnhancedCandleStick) ||
                                (graphDesigner.GraphType == WinFormChartConstant.GraphType.RenkoChart) ||
                                (graphDesigner.GraphType == WinFormChartConstant.GraphType.HeikinAshi))
                            {
                                height = (int)(graphDesigner.ClientAreaHeight);
                                // When avh.lstPriceDataFut has entries, the strip is centred on
                                // the bar one before the position of its first entry. Otherwise it
                                // is centred on the last bar of ChartBaseData.
                                if (avh.lstPriceDataFut.Count > 0)
                                {
                                    x = (int) GetX(lstPriceDataFut.IndexOf(avh.lstPriceDataFut[0]) - 1) -
                                        (CreateGraphics().LabelSize(WidthFinderString).Width/2);
                                    y = (int) graphDesigner.GraphAreaBottom + graphDesigner.recClientAreaLabel.Y;
                                    width = CreateGraphics().LabelSize(WidthFinderString).Width;
                                    rectArea = new Rectangle(x, y, width, height);
                                    Invalidate(rectArea);
                                }
                                else
                                {
                                    x = (int) GetX(ChartBaseData.Count - 1) -
                                        (CreateGraphics().LabelSize(WidthFinderString).Width/2);
                                    y = (int) graphDesigner.GraphAreaBottom + graphDesigner.recClientAreaLabel.Y;
                                    width = CreateGraphics().LabelSize(WidthFinderString).Width;
                                    rectArea = new Rectangle(x, y, width, height);
                                    Invalidate(rectArea);
                                }
                            }

                            // For a line chart, the region runs from the previous point's X to the
                            // last point's X, and its top is taken from the last bar's High.
                            if (graphDesigner.GraphType == WinFormChartConstant.GraphType.Line)
                            {
                                if (ChartBaseData.Count > 1)
                                {
                                    x = (int) GetX(ChartBaseData.Count - 2);
                                    y = (int) GetY(ChartBaseData[ChartBaseData.Count - 1].High, graphKey);
                                    y1 = (int) GetY(ChartBaseData[ChartBaseData.Count - 2].Close, graphKey);
                                    x2 = (int) GetX(ChartBaseData.Count - 1);
                                    y2 = (int) GetY(ChartBaseData[ChartBaseData.Count - 1].Low, graphKey);
                                    // When the previous close lies above the last bar's High, the
                                    // swap makes the rectangle's top y come from the previous
                                    // close, so the connecting segment stays inside. Only y feeds
                                    // the rectangle; y1 and y2 are just exchanged.
                                    if (ChartBaseData[ChartBaseData.Count - 2].Close > ChartBaseData[ChartBaseData.Count - 1].High)
                                    {
                                        var temp = y;
                                        y = y1;
                                        y1 = temp;
                                    }
                                    if (ChartBaseData[ChartBaseData.Count - 2].Close < ChartBaseData[ChartBaseData.Count - 1].Low)
                                    {
                                        var temp = y2;
                                        y2 = y1;
                                        y1 = temp;
                                    }
                                    // The width adds 3 pixels beyond the gap between the two
                                    // points. For example, x 380 and x2 400 give a width of 23.
                                    width = x2 - x + 3;
                                    height = (int) graphDesigner.ClientAreaHeight;
                                    rectArea = new Rectangle(x, y, width, height);
                                    Invalidate(rectArea);
                                }
                                else
                                {
                                    // A line with a single point has no previous segment to bound,
                                    // so the whole control is repainted.
                                    Invalidate();
                                }
                            }

                            // Every designer, including the active one, is visited so each pane
                            // repaints its own strip. rectArea is overwritten on each match, so
                            // the returned value comes from the last pane that built one.
                            foreach (var GI in graphInstContainer.Values)
                            {
                                switch (GI.GraphType)
                                {
                                    case WinFormChartConstant.GraphType.Volume:
                                    case WinFormChartConstant.GraphType.VolumePlus:
                                    case WinFormChartConstant.GraphType.Weighted:
                                    case WinFormChartConstant.GraphType.OI:
                                    case WinFormChartConstant.GraphType.Volatility:
                                    case WinFormChartConstant.GraphType.PutCallRatio:
                                    case WinFormChartConstant.GraphType.DeliveryPercentage:
                                    case WinFormChartConstant.GraphType.DeliveryQuantity:
                                        // Volume-like panes use the label-wide strip on the last
                                        // bar, widened 3 pixels left and 4 in total. For example,
                                        // x 370 and width 60 give Rectangle(367, y, 64, height).
                                        height = (int) (GI.ClientAreaHeight);
                                        x = (int) GetX(ChartBaseData.Count - 1) -
                                            (CreateGraphics().LabelSize(WidthFinderString).Width/2);
                                        y = (int) (GI.GraphAreaBottom) + GI.recClientAreaLabel.Y;
                                        width = CreateGraphics().LabelSize(WidthFinderString).Width;
                                        rectArea = new Rectangle(x - 3, y, width + 4, height);
                                        Invalidate(rectArea);
                                        break;

                                    // Ichimoku panes cover from the previous bar to the end of the
                                    // projected future data, whose index is Count +
                                    // IchimokuFutureData.Count - 1. With 100 bars and 26 future
                                    // entries, that is GetX(98) to GetX(125). The absolute gap
                                    // plus 5 is the width.
                                    case WinFormChartConstant.GraphType.Ichimoku:
                                        if (ChartBaseData.Count > 1)
                                        {
                                            x = (int) GetX(ChartBaseData.Count - 2);
                                            x2 = (int) GetX(ChartBaseData.Count + IchimokuFutureData.Count - 1);
                                            // The top is pushed 20 pixels below GraphAreaBottom
                                            // and the height shortened by 20, leaving the pane's
                                            // top band unrepainted.
                                            y = (int) GI.GraphAreaBottom + 20;
                                            if (x2 > x)
                                            {
                                                width = x2 - x;
                                            }
                                            else
                                            {
                                                width = x - x2;
                                            }
                                            width += 5;
                                            height = (int) GI.ClientAreaHeight - 20;
                                            rectArea = new Rectangle(x, y, width, height);
                                            Invalidate(rectArea);
                                        }
                                        break;
                                    // Renko panes are measured from the static
                                    // RenkoChart.fixedResultData. The count of the first entry's
                                    // value marks the last Renko bar, and the strip runs from that
                                    // bar to the pane's right edge. With one entry or none, the
                                    // whole control is repainted.
                                    case WinFormChartConstant.GraphType.RenkoChart:
                                        if (Pelralix.TradeTiger.Indicators.RenkoChart.fixedResultData.Count > 1)
                                        {
                                            var keyValuePair = Indicators.RenkoChart.fixedResultData.ElementAt(0);
                                            int first = keyValuePair.Value.Count;
                                            x = (int) GetX(first - 1);
                                            x2 = (int) GI.GraphAreaRight;
                                            y = (int) GI.GraphAreaBottom + 20;
                                            if (x2 > x)
                                            {
                                                width = x2 - x;
                                            }
                                            else
                                            {
                                                width = x - x2;
                                            }
                                            width += 5;
                                            height = (int) GI.ClientAreaHeight - 20;
                                            rectArea = new Rectangle(x, y, width, height);
                                            Invalidate(rectArea);
                                        }
                                        else
                                        {
                                            Invalidate();
                                        }
                                        break;
                                    // Any other pane type is treated as an indicator and covers
                                    // the last two bars. The three momentum types reach four bars
                                    // back once more than 4 bars exist, so with 10 bars the span
                                    // is GetX(5) to GetX(9).
                                    default:
                                        if (ChartBaseData.Count > 1)
                                        {
                                            if ((GI.GraphType == WinFormChartConstant.GraphType.RohitLongMomentum ||
                                                 GI.GraphType == WinFormChartConstant.GraphType.RohitMomentum ||
                                                 GI.GraphType == WinFormChartConstant.GraphType.RohitShortMomentum) &&
                                                ChartBaseData.Count > 4)
                                            {
                                                x = (int) GetX(ChartBaseData.Count - 5);
                                            }
                                            else
                                            {
                                                x = (int) GetX(ChartBaseData.Count - 2);
                                            }

                                            x2 = (int) GetX(ChartBaseData.Count - 1);
                                            y = (int) GI.GraphAreaBottom + 20;
                                            if (x2 > x)
                                            {
                                                width = x2 - x;
                                            }
                                            else
                                            {
                                                width = x - x2;
                                            }
                                            width += 5;
                                            height = (int) GI.ClientAreaHeight - 20;
                                            rectArea = new Rectangle(x, y, width, height);
                                            Invalidate(rectArea);
                                        }
                                        break;

                                    // Main price types listed after default are skipped with
                                    // continue, which moves to the next designer. Their repaint
                                    // was handled by the active-designer branch above. Case order
                                    // does not affect matching in C#.
                                    case WinFormChartConstant.GraphType.Line:
                                    case WinFormChartConstant.GraphType.Bar:
                                    case WinFormChartConstant.GraphType.Candle:
                                    case WinFormChartConstant.GraphType.CandleStick:
                                    case WinFormChartConstant.GraphType.HeikinAshi:
                                    case WinFormChartConstant.GraphType.EnhancedCandleStick:
                                        continue;
                                }
                            }
                        }
                    }
                    break;
                // Tick updates repaint less than full bar updates. HeikinAshi gets only the
                // widened label strip on the last bar. Line charts or tick-interval data get the
                // segment between the last two closes.
                case ConstantNests.AddPriceTickChanged:
                    {
                        int x;
                        int y;
                        int x2;
                        int y2;
                        int width;
                        var height = 0;
                        var gdi = CreateGraphics();

                        if (ChartBaseData.Count > 0)
                        {
                            if (graphDesigner.GraphType == WinFormChartConstant.GraphType.HeikinAshi)
                            {
                                height = (int) graphDesigner.ClientAreaHeight;
                                x = (int) GetX(ChartBaseData.Count - 1) -
                                    (CreateGraphics().LabelSize(WidthFinderString).Width/2);
                                y = (int) graphDesigner.GraphAreaBottom + graphDesigner.recClientAreaLabel.Y;
                                width = CreateGraphics().LabelSize(WidthFinderString).Width;
                                rectArea = new Rectangle(x - 3, y, width + 4, height);
                                Invalidate(rectArea);
                            }

                            // This branch also runs for any graph type when GraphItemInterval is
                            // the tick interval, because tick data is drawn as connected closes.
                            if (GraphItemInterval == ConstantNests.TickInterval ||
                                graphDesigner.GraphType == WinFormChartConstant.GraphType.Line)
                            {
                                if (ChartBaseData.Count > 1)
                                {
                                    x = (int) GetX(ChartBaseData.Count - 2);
                                    y = (int) GetY(ChartBaseData[ChartBaseData.Count - 2].Close, graphKey);
                                    x2 = (int) GetX(ChartBaseData.Count - 1);
                                    y2 = (int) GetY(ChartBaseData[ChartBaseData.Count - 1].Close, graphKey);
                                    // When the last close rose above the previous one, the two Y
                                    // values are exchanged so the rectangle's top y comes from the
                                    // last close.
                                    if (ChartBaseData[ChartBaseData.Count - 1].Close > ChartBaseData[ChartBaseData.Count - 2].Close)
                                    {
                                        var temp = y;
                                        y = y2;
                                        y2 = temp;
                                    }
                                    if (x2 > x)
                                    {
                                        width = x2 - x;
                                    }
                                    else
                                    {
                                        width = x - x2;
                                    }
                                    height = (int) graphDesigner.ClientAreaHeight;
                                    // The segment box is widened 3 pixels left and 4 in total. For
                                    // example, x 380 and x2 400 give Rectangle(377, y, 24,
                                    // height).
                                    rectArea = new Rectangle(x - 3, y, width + 4, height);
                                    Invalidate(rectArea);
                                }
                            }

                            foreach (var GI in graphInstContainer.Values)
                            {
                                switch (GI.GraphType)
                                {
                                    case WinFormChartConstant.GraphType.Volume:
                                    case WinFormChartConstant.GraphType.VolumePlus:
                                    case WinFormChartConstant.GraphType.Weighted:
                                    case WinFormChartConstant.GraphType.OI:
                                    case WinFormChartConstant.GraphType.Volatility:
                                    case WinFormChartConstant.GraphType.PutCallRatio:
                                    case WinFormChartConstant.GraphType.DeliveryPercentage:
                                    case WinFormChartConstant.GraphType.DeliveryQuantity:
                                        height = (int) (GI.ClientAreaHeight);
                                        x = (int) GetX(ChartBaseData.Count - 1) -
                                            (CreateGraphics().LabelSize(WidthFinderString).Width/2);
                                        y = (int) (GI.GraphAreaBottom) + GI.recClientAreaLabel.Y;
                                        width = CreateGraphics().LabelSize(WidthFinderString).Width;
                                        rectArea = new Rectangle(x - 3, y, width + 4, height);
                                        Invalidate(rectArea);
                                        break;

                                    case WinFormChartConstant.GraphType.Ichimoku:
                                        if (ChartBaseData.Count > 1)
                                        {
                                            // Unlike the bar update, the tick case covers only the
                                            // final step of the Ichimoku projection, with no extra
                                            // 5 pixels.
                                            x = (int) GetX(ChartBaseData.Count + IchimokuFutureData.Count - 2);
                                            x2 = (int) GetX(ChartBaseData.Count + IchimokuFutureData.Count - 1);
                                            y = (int) GI.GraphAreaBottom + 20;
                                            if (x2 > x)
                                            {
                                                width = x2 - x;
                                            }
                                            else
                                            {
                                                width = x - x2;
                                            }
                                            height = (int) GI.ClientAreaHeight - 20;
                                            rectArea = new Rectangle(x, y, width, height);
                                            Invalidate(rectArea);
                                        }
                                        break;
                                    // Indicator panes on a tick cover just the last two bars. The
                                    // momentum widening and the +5 padding of the bar update are
                                    // not applied here.
                                    default:
                                        if (ChartBaseData.Count > 1)
                                        {
                                            x = (int) GetX(ChartBaseData.Count - 2);
                                            x2 = (int) GetX(ChartBaseData.Count - 1);
                                            y = (int) GI.GraphAreaBottom + 20;
                                            if (x2 > x)
                                            {
                                                width = x2 - x;
                                            }
                                            else
                                            {
                                                width = x - x2;
                                            }
                                            height = (int) GI.ClientAreaHeight - 20;
                                            rectArea = new Rectangle(x, y, width, height);
                                            Invalidate(rectArea);
                                        }
                                        break;

                                    case WinFormChartConstant.GraphType.Line:
                                    case WinFormChartConstant.GraphType.Bar:
                                    case WinFormChartConstant.GraphType.Candle:
                                    case WinFormChartConstant.GraphType.CandleStick:
                                    case WinFormChartConstant.GraphType.HeikinAshi:
                                    case WinFormChartConstant.GraphType.EnhancedCandleStick:
                                        continue;
                                }
                            }
                        }
                    }
                    break;
                case ConstantNests.ResetGraphContainerChanged:
                    {
                        // A fixed 250 by 25 area is cleared, starting at the horizontal middle of
                        // the graph area and at GraphAreaBottom. For example, a GraphAreaRight of
                        // 800 gives x 400.
                        var x = (int) graphDesigner.GraphAreaRight/2;
                        var y = (int) graphDesigner.GraphAreaBottom;
                        var width = 250;
                        int height = 25;
                        rectArea = new Rectangle(x, y, width, height);
                        Invalidate(rectArea);
                    }
                    break;
                case ConstantNests.ChartSymbolChanged:
                    // The area comes entirely from the caller. Because the arguments map to
                    // Rectangle(x, y, width, height), height1 supplies the width and width1 the
                    // height.
                    rectArea = new Rectangle(startingX, startingY, height1, width1);
                    Invalidate(rectArea);
                    break;
                case ConstantNests.AddPriceIntervalChanged:
                    {
                        Graphics g = CreateGraphics();
                        // This local shadows the member WidthFinderString used by the other cases.
                        // The currency format is chosen when iscurrency is set.
                        string WidthFinderString = ConstantNests.WidthFinderString;
                        if (iscurrency)
                        {
                            WidthFinderString = ConstantNests.WidthFinderStringCurrency;
                        }
                        // The interval is rounded to a whole number before formatting, and the
                        // measured text size, taken with avv, gives the label width.
                        float intervalsIntoTwoDigits = (float) Math.Round(graphDesigner.AddPriceInterval);
                        var InvalidationRectangle = g.LabelSize(intervalsIntoTwoDigits.ToString(WidthFinderString),
                                                                avv);
                        int W;
                        float F;
                        // When azc is set, the width is the default graph-area left and the height
                        // reaches 70 pixels below the default top. Otherwise the measured label
                        // width and the default top are used.
                        if (azc)
                        {
                            W = (int) GetDefaultGraphAreaLeft();
                            F = GetDefaultGraphAreaTop() + 70f;
                        }
                        else
                        {
                            W = (int) InvalidationRectangle.Width;
                            F = GetDefaultGraphAreaTop();
                        }
                        // The strip starts 2 pixels left of the graph area at y 0 and adds 10 to
                        // the width. For example, left 60, label width 40 and top 30 give
                        // Rectangle(58, 0, 50, 30).
                        rectArea = new Rectangle((int) GetDefaultGraphAreaLeft() - 2, 0, W + 10, (int) F);
                        Invalidate(rectArea);
                    }
                    break;
            }
            #endregion
            // Only the last rectangle assigned is returned; earlier ones were already invalidated.
            return rectArea;
        }

        /// <summary>
        /// Converts the ChartType From Ignite Which Is String To Chart Type Which
        /// is used by the Chart Library
        /// </summary>
        /// <param name="ChartType">ChartType</param>
        /// <returns></returns>
        public string convertIgCallChartTYpeToGraphkeyChartType(string ChartType)
        {
            // Gives one of three names. It returns Daily when ChartType exactly matches a
            // DailyIntervals member name (case-sensitive), IntraDay when it equals Intra_Day, and
            // Basic otherwise, including for null. If an exception is caught, the empty string is
            // returned.
            string chartType = string.Empty;
            try
            {
                if (Enum.GetNames(typeof (Constants.DailyIntervals)).Contains(ChartType))
                {
                    chartType = Constants.GraphDataType.Daily.ToString();
                }
                else if (ChartType == ConstantNests.Intra_Day)
                {
                    chartType = Constants.GraphDataType.IntraDay.ToString();
                }
                else
                {
                    chartType = Constants.GraphDataType.Basic.ToString();
                }
            }
            catch (ArgumentNullException ex)
            {
                // Expected exception types are logged with this control as sender and the filter
                // prefix. Any other exception is logged with a null sender and no prefix.
                GeneralEvents.Reference.OnEvent(this, ConstantNests.CallChartTypeFiltered + ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.CallChartTypeFiltered + ex.ToString());
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.CallChartTypeFiltered + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(null, ex.ToString());
            }
            return chartType;
        }

        /// <summary>
        /// Converts the ChartType From Ignite Levels Which Is String WIth additional interval To Chart Type Which
        /// is used by the Chart Library
        /// </summary>
        /// <param name="ChartType">ChartType</param>
        /// <returns></returns>
        public string convertIgLevelChartTYpeToGraphkeyChartType(string ChartType)
        {
            // Same mapping as the call variant, applied only to the part before the first '-'. For
            // example, "X-15" is matched as "X", and text without '-' is matched whole.
            string chartType = string.Empty;
            // Split runs outside the try, so ChartType must not be null; a null value throws to
            // the caller instead of being logged.
            string myChartType = ChartType.Split('-')[0];
            try
            {
                if (Enum.GetNames(typeof (Constants.DailyIntervals)).Contains(myChartType))
                {
                    chartType = Constants.GraphDataType.Daily.ToString();
                }
                else if (myChartType == ConstantNests.Intra_Day)
                {
                    chartType = Constants.GraphDataType.IntraDay.ToString();
                }
                else
                {
                    chartType = Constants.GraphDataType.Basic.ToString();
                }
            }
            catch (ArgumentNullException ex)
            {
                // These handlers use the levels prefix so log entries can be told apart from the
                // call variant. On any caught exception, the empty string is returned.
                GeneralEvents.Reference.OnEvent(this, ConstantNests.LevelsChartTypeFiltered + ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.LevelsChartTypeFiltered + ex.ToString());
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.LevelsChartTypeFiltered + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(null, ex.ToString());
            }
            return chartType;
        }

        /// <summary>
        /// Menu handler that passes this control to Horizontalbarlist. Any exception is logged
        /// through GeneralEvents instead of escaping the click event.
        /// </summary>
        private void mnuHorizontalBarList_Click(object sender, EventArgs e)
        {
            try
            {
                Horizontalbarlist(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.HorizontalBarEvent + ex.ToString());
            }
        }
        #endregion
    }
}
