/*
 * Draws a study's result series as a line chart in WPF, in three ways: as WPF Line shapes (Plot),
 * as segments added to a shared DrawingGroup (PlotDrawingContext, AddTick, UpdateTick), and as
 * filled area polylines (PlotPrice). A DrawChart overload first maps a value range from the canvas
 * info onto the left canvas height and stores it in dataMin, dataMax, areaMax and areaPerPoint.
 * Each plotting method then turns a value v into a screen Y of areaMax minus (v minus the range
 * minimum) times pixels per unit, so higher values sit higher on screen. DrawLabels builds the
 * axis labels from the same range and stores drawLocation. AddTick and UpdateTick pass
 * drawLocation on when they extend or replace the newest segment for live records, while the last
 * pen and end point live in GlobalChart statics that these methods share. Most of the work in each
 * public method runs inside try blocks that log exceptions through GeneralEvents instead of
 * rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.WpfChart.Factory;
using System.Windows.Shapes;
using System.Windows;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Constants = Pelralix.TradeTiger.Global.Constants;
using System.Windows.Media;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.WpfChart.line
{
    /// <summary>
    /// Implements ICharts for the line study type, and its methods read fields that earlier calls
    /// set. The scale fields come from a DrawChart overload, drawLocation from DrawLabels, and the
    /// DrawingGroup contents from PlotDrawingContext, which AddTick and UpdateTick then extend or
    /// edit.
    /// </summary>
    [Serializable]
    public class cLine : ICharts
    {
        #region Constants

        /// <summary>
        /// Dictionary key under which the constructor stores the three polylines that PlotPrice
        /// reads back by position.
        /// </summary>
        private const string PlottedLinesKey = "PLOTTED_LINES";
        /// <summary>
        /// Passed as the format string to every ToString of a result value, so the start, end and
        /// axis label texts all share it.
        /// </summary>
        private const string ValueFormat = "VALUE_FORMAT";
        /// <summary>
        /// Used as the font family name for every label TextBlock that DrawLabels creates.
        /// </summary>
        private const string CanvasFont = "CANVAS_FONT";
        /// <summary>
        /// AddTick writes a console message made of this prefix, the DrawingGroup child count,
        /// TickLogSeparator and endRecord - startRecord - 1.
        /// </summary>
        private const string TickLogPrefix = "TICK_LOG_PREFIX";
        private const string TickLogSeparator = "TICK_LOG_SEPARATOR";
        /// <summary>
        /// Set as the Tag of the start-value label in lstRightLabels, which sets that TextBlock
        /// apart from the axis labels in the same list.
        /// </summary>
        private const string RightTopLabelTag = "RIGHT_TOP_LABEL";

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the brushes and the fill flag, creates every collection empty, and gives
        /// DicPlottedLines one list of three polylines under PlottedLinesKey. The study argument is
        /// not read here.
        /// </summary>
        public cLine(IStudy study, Brush upcolor, Brush downcolor, Brush fillcolor, bool fill)
        {
            ChartType = WPFChartConstants.ChartTypes.Line;
            UpColor = upcolor;
            DownColor = downcolor;
            FillColor = fillcolor;
            Fill = fill;
            lstLeftLabels = new List<TextBlock>();
            lstLeftMarkLines = new List<Line>();
            lstDrawLabelHeights = new List<double>();
            lstRightLabels = new List<TextBlock>();
            lstRightMarkLines = new List<Line>();
            lstLineStore = new List<Line>();
            lstResultData = new List<ResultData>();
            DicLines = new Dictionary<string, List<Line>>();
            DicPlottedLines = new Dictionary<string, List<object>>();
            startPointLocation = new Point();
            endPointLocation = new Point();
            // The three polylines are added in a fixed order that PlotPrice relies on: index 0 is
            // stroked with DownColor, index 1 is stroked with UpColor, and index 2 has no stroke
            // and is later filled with the left canvas background.
            polyLine = new Polyline();
            polyLine.Stroke = DownColor;
            DicPlottedLines[PlottedLinesKey] = new List<object>();
            DicPlottedLines[PlottedLinesKey].Add(polyLine);
            polyLine = new Polyline();
            polyLine.Stroke = UpColor;
            DicPlottedLines[PlottedLinesKey].Add(polyLine);
            // From here on the polyLine property refers to the unstroked third polyline.
            polyLine = new Polyline();
            DicPlottedLines[PlottedLinesKey].Add(polyLine);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Y offset that DrawLabels gets from canvasInfo.GetCanvasDrawingLocation. AddTick and
        /// UpdateTick pass it to RefreshChart, so it stays 0 until DrawLabels has run.
        /// </summary>
        private double drawLocation;
        /// <summary>
        /// Line shapes from both Plot overloads. Nothing here clears this list, and every key in
        /// DicLines refers to this same list.
        /// </summary>
        private List<Line> lstLineStore;

        public Brush UpColor { get; set; }

        public Brush DownColor { get; set; }

        public Brush FillColor { get; set; }

        public Canvas canvas { get; set; }
        public Canvas cnvsLeft { get; set; }
        public Canvas cnvsRight { get; set; }
        public Ellipse elps { get; set; }
        public Ellipse ellipse { get; set; }

        public WPFChartConstants.ChartTypes ChartType { get; set; }

        public Point startPointLocation { get; set; }

        public Point endPointLocation { get; set; }


        /// <summary>
        /// The coloured polyline in PlotPrice that got the full quad of the last non-flat step.
        /// Flat steps follow it, so a run of equal values keeps the previous colour.
        /// </summary>
        private Polyline polyLineHavingLastPt { get; set; }
        private Polyline polyLineNotHavingLastPt { get; set; }
        /// <summary>
        /// Working reference used only while the constructor fills DicPlottedLines.
        /// </summary>
        private Polyline polyLine { get; set; }

        /// <summary>
        /// Value range mapped onto the chart height. Both DrawChart overloads load it from the
        /// canvas info, and the log-scale path stores the logarithms instead.
        /// </summary>
        public double dataMin { get; set; }
        public double dataMax { get; set; }
        /// <summary>
        /// Pixel range of the chart: areaMin is 0 and areaMax is the left canvas height, so screen
        /// Y grows downward from the top.
        /// </summary>
        public double areaMin { get; set; }
        public double areaMax { get; set; }
        /// <summary>
        /// Pixels per unit of value, drawingArea / abs(dataMax - dataMin). With a height of 400 and
        /// a range of 100 to 200, each unit is 4 pixels, and a value of 150 lands at 400 - 50 * 4 =
        /// 200.
        /// </summary>
        public double areaPerPoint { get; set; }
        /// <summary>
        /// Horizontal distance between consecutive records. Most plotting methods start at
        /// tickSpace / 2 and step right by tickSpace.
        /// </summary>
        public double tickSpace { get; set; }

        /// <summary>
        /// Chart height in pixels, abs(areaMax - areaMin), kept for the label and tick methods that
        /// rebuild their own pixels-per-unit value.
        /// </summary>
        private double drawingArea;
        /// <summary>
        /// DrawLabels appends label and mark-line shapes to these lists and nothing in this class
        /// clears them, so repeated DrawLabels calls keep adding to them.
        /// </summary>
        public List<TextBlock> lstLeftLabels { get; set; }
        public List<TextBlock> lstRightLabels { get; set; }
        public List<Line> lstLeftMarkLines { get; set; }
        public List<Line> lstRightMarkLines { get; set; }
        public List<GraphDataItem> lstgdi { get; set; }
        public List<ResultData> lstResultData { get; set; }


        /// <summary>
        /// Line shapes per result key, filled by Plot and PlotDrawingContext.
        /// </summary>
        public Dictionary<string, List<Line>> DicLines { get; set; }
        /// <summary>
        /// Polylines for PlotPrice. Only the first value list is read, and it is read by position.
        /// </summary>
        public Dictionary<string, List<object>> DicPlottedLines { get; set; }

        public int startRecord { get; set; }
        public int endRecord { get; set; }

        public bool Fill { get; set; }
        public bool LeftMarginVisible { get; set; }
        public bool RightMarginVisible { get; set; }
        public String startPointContent { get; set; }
        public String endPointContent { get; set; }

        /// <summary>
        /// Points of the last PlotPrice step. The colour that got the full quad holds all four
        /// corners, and the other holds only the two baseline corners.
        /// </summary>
        List<Point> lstUpColorEndPoints = new List<Point>();
        List<Point> lstDownColorEndPoints = new List<Point>();
        /// <summary>
        /// Y positions of the axis labels from the last DrawLabels call. The list is cleared at the
        /// start of each call.
        /// </summary>
        public List<double> lstDrawLabelHeights { get; set; }
        /// <summary>
        /// Shared vector drawing. PlotDrawingContext appends the visible segments, AddTick adds one
        /// GeometryDrawing per new record, and UpdateTick replaces the newest one.
        /// </summary>
        DrawingGroup drawingVisual = new DrawingGroup();
        Image myImage = new Image();

        /// <summary>
        /// When true, values pass through Math.Log before mapping. Math.Log returns negative
        /// infinity for zero and NaN for negative values.
        /// </summary>
        public bool isLogScale { get; set; }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Sets up the scale for a line study and draws each result series into the shared
        /// DrawingGroup through PlotDrawingContext. If the data is empty or the study type is not
        /// Line, only the margin flags, tickSpace and the 5 by 5 canvas size change. A null canvas
        /// or cnvsLeft throws inside the try, and the exception is only logged.
        /// </summary>
        public void DrawChart(DrawingContext drawingContext, WPFGeneralChartSettings generalChartSettings, IStudy oIStudy, cCanvasInfo canvasInfo, double tickSpace, int startRecord, int endRecord)
        {
            try
            {
                #region "Drawing Canvas, TopHeight and Bottom Height"

                LeftMarginVisible = canvasInfo.LeftMarginVisible;
                RightMarginVisible = canvasInfo.RightMarginVisible;
                // The canvas is shrunk to 5 by 5 here; PlotDrawingContext later removes it from
                // cnvsLeft.
                canvas.Height = 5;
                canvas.Width = 5;
                this.tickSpace = tickSpace;

                #endregion

                if (oIStudy.Data == null || oIStudy.Data.Count < 1)
                {
                    return;
                }

                switch (oIStudy.Study)
                {
                    case Constants.StudyType.Line:

                        dataMin = canvasInfo.CanvasLeftWidthStartPos;
                        dataMax = canvasInfo.CanvasLeftEndPos;
                        areaMin = 0;
                        areaMax = cnvsLeft.Height;
                        // On log scale the stored bounds become logarithms, so dataMin and dataMax
                        // are in log units from here on. The clamp below then applies to the log
                        // value: a lower bound under 1 gives a negative log, which is raised to 0.
                        dataMin = isLogScale ? Math.Log(dataMin) : dataMin;
                        dataMax = isLogScale ? Math.Log(dataMax) : dataMax;
                        if (dataMin <= 0)
                        {
                            dataMin = 0;
                        }
                        // A zero range makes areaPerPoint infinite. PlotDrawingContext reuses
                        // areaPerPoint for every point.
                        double rangeDiff = Math.Abs(dataMax - dataMin);
                        drawingArea = Math.Abs(areaMax - areaMin);
                        areaPerPoint = drawingArea / rangeDiff;

                        this.tickSpace = tickSpace;

                        // Each ResultData entry is one series, and each is drawn into the same
                        // DrawingGroup with the same scale.
                        foreach (KeyValuePair<string, List<ResultData>> xmlData in oIStudy.ResultData)
                        {
                            PlotDrawingContext(drawingContext, generalChartSettings, canvasInfo, xmlData.Key, xmlData.Value, startRecord, endRecord);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Draws the records whose Index lies from startRecord through endRecord + 1 as connected
        /// segments appended to drawingVisual, and records the first and last values of the whole
        /// series for the value tags. The DrawingContext argument is replaced by a context opened
        /// on drawingVisual, so nothing is drawn into the caller's context. Segment colour comes
        /// from canvasInfo: FgColor for a rise, BgColor for a fall, and the previous
        /// GlobalChart.LastColor when a step is flat.
        /// </summary>
        public void PlotDrawingContext(DrawingContext drawingContext, WPFGeneralChartSettings generalChartSettings, cCanvasInfo canvasInfo, String key, List<ResultData> lstResult, int startRecord, int endRecord)
        {
            List<ResultData> lstCanvasResult;
            try
            {
                // Filters by the Index property, inclusive on both ends plus one extra record.
                // With startRecord 10 and endRecord 20, indices 10 to 21 are kept, so the last
                // segment reaches one tick past the visible range.
                lstCanvasResult = lstResult.Where(r => r.Index >= startRecord && r.Index <= endRecord + 1).ToList();

                // Where never returns null, so only the empty case returns here. Nothing is drawn,
                // and the start and end tags stay unchanged.
                if (lstCanvasResult == null || lstCanvasResult.Count < 1)
                {
                    return;
                }

                double drawingLocation = tickSpace / 2;
                // The start and end tags come from the first and last items of the whole list, not
                // the filtered window, and both points use X = tickSpace / 2.
                double first = isLogScale ? Math.Log(lstResult.First().Result) : lstResult.First().Result;
                startPointContent = lstResult.First().Result.ToString(ValueFormat);
                startPointLocation = new Point(drawingLocation, areaMax - (first - dataMin) * areaPerPoint);
                double last = isLogScale ? Math.Log(lstResult.Last().Result) : lstResult.Last().Result;
                endPointContent = lstResult.Last().Result.ToString(ValueFormat);
                endPointLocation = new Point(drawingLocation, areaMax - (last - dataMin) * areaPerPoint);

                Point lastPt = new Point();
                Pen pen1;
                // Frozen pens can't be changed afterwards, and WPF can render them without
                // tracking changes.
                pen1 = new Pen(canvasInfo.FgColor, 1);
                pen1.Freeze();
                Pen pen2;
                pen2 = new Pen(canvasInfo.BgColor, 1);
                pen2.Freeze();

                if (isLogScale)
                {
                    myImage = new Image();
                    // Append opens a context whose drawings are added after drawingVisual's
                    // existing children, so repeated calls stack on top of earlier content.
                    using (drawingContext = drawingVisual.Append())
                    {
                        GlobalChart.Lastpoint1.X = drawingLocation;
                        // The starting Y uses positional index startRecord into the unfiltered
                        // list, so startRecord must be below lstResult.Count. Otherwise the
                        // indexer throws, and the rest of the method is logged and abandoned.
                        GlobalChart.Lastpoint1.Y = areaMax - (Math.Log(lstResult[startRecord].Result) - dataMin) * areaPerPoint;
                        // Draws a stroke in the chart canvas background colour along the bottom
                        // edge, from x = 0 to the first tick. It also stretches the drawing's
                        // bounds to x = 0 and y = areaMax, and the DrawingImage takes those bounds
                        // as its extent.
                        drawingContext.DrawLine(new Pen(canvasInfo.ChartCanvas.Background, 1), new Point(0, areaMax),
                                           new Point(drawingLocation, areaMax));
                        // The first filtered point has the same X as Lastpoint1, so the first
                        // segment is vertical; later segments each step right by tickSpace.
                        foreach (ResultData item in lstCanvasResult)
                        {
                            double nextValue = Math.Log(item.Result);
                            lastPt = new Point(drawingLocation, areaMax - (nextValue - dataMin) * areaPerPoint);
                            // Screen Y shrinks as values rise, so a larger previous Y means this
                            // step went up. An equal Y leaves GlobalChart.LastColor unchanged,
                            // which may be a pen set by an earlier call.
                            if (GlobalChart.Lastpoint1.Y > lastPt.Y)
                            {
                                GlobalChart.LastColor = pen1;
                            }
                            else if (GlobalChart.Lastpoint1.Y < lastPt.Y)
                            {
                                GlobalChart.LastColor = pen2;
                            }
                            // Lastpoint1 is shared state: AddTick and UpdateTick also set it, and
                            // UpdateTick checks it for zero.
                            drawingContext.DrawLine(GlobalChart.LastColor, GlobalChart.Lastpoint1, lastPt);
                            GlobalChart.Lastpoint1 = lastPt;
                            drawingLocation += tickSpace;
                        }
                    }
                    myImage.Source = new DrawingImage(drawingVisual);
                }
                else
                {
                    // Linear branch: the same steps as the log branch, using raw values.
                    myImage = new Image();
                    using (drawingContext = drawingVisual.Append())
                    {
                        GlobalChart.Lastpoint1.X = drawingLocation;
                        GlobalChart.Lastpoint1.Y = areaMax - (lstResult[startRecord].Result - dataMin) * areaPerPoint;
                        drawingContext.DrawLine(new Pen(canvasInfo.ChartCanvas.Background, 1), new Point(0, areaMax),
                                             new Point(drawingLocation, areaMax));
                        foreach (ResultData item in lstCanvasResult)
                        {
                            double nextValue = item.Result;
                            lastPt = new Point(drawingLocation, areaMax - (nextValue - dataMin) * areaPerPoint);
                            if (GlobalChart.Lastpoint1.Y > lastPt.Y)
                            {
                                GlobalChart.LastColor = pen1;
                            }
                            else if (GlobalChart.Lastpoint1.Y < lastPt.Y)
                            {
                                GlobalChart.LastColor = pen2;
                            }
                            drawingContext.DrawLine(GlobalChart.LastColor, GlobalChart.Lastpoint1, lastPt);
                            GlobalChart.Lastpoint1 = lastPt;
                            drawingLocation += tickSpace;
                        }
                    }
                    myImage.Source = new DrawingImage(drawingVisual);
                }

                // Detaches the 5 by 5 canvas that DrawChart resized from the left canvas.
                cnvsLeft.Children.Remove(canvas);
                // Stores the shared lstLineStore under this key; PlotDrawingContext adds no Line
                // shapes to it.
                DicLines[key] = lstLineStore;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Line-shape version of DrawChart. It sets up the same scale without log handling, then
        /// Plot builds one WPF Line per pair of records for each series. The Lines are stored only
        /// in lstLineStore and DicLines; this method does not add them to any canvas.
        /// </summary>
        public void DrawChart(IStudy oIStudy, cCanvasInfo canvasInfo, double tickSpace, int startRecord, int endRecord)
        {
            try
            {
                #region "Drawing Canvas, TopHeight and Bottom Height"

                LeftMarginVisible = canvasInfo.LeftMarginVisible;
                RightMarginVisible = canvasInfo.RightMarginVisible;
                canvas.Height = 5;
                canvas.Width = 5;
                this.tickSpace = tickSpace;

                #endregion

                if (oIStudy.Data == null || oIStudy.Data.Count < 1)
                {
                    return;
                }

                switch (oIStudy.Study)
                {
                    case Constants.StudyType.Line:

                        #region "Draw Data Line"
                        dataMin = canvasInfo.CanvasLeftWidthStartPos;
                        dataMax = canvasInfo.CanvasLeftEndPos;
                        areaMin = 0;
                        areaMax = cnvsLeft.Height;
                        // Unlike the other overload, there is no log transform or zero clamp here,
                        // so dataMin may be negative and values keep their sign.
                        double rangeDiff = Math.Abs(dataMax - dataMin);
                        drawingArea = Math.Abs(areaMax - areaMin);
                        areaPerPoint = drawingArea / rangeDiff;

                        this.tickSpace = tickSpace;

                        foreach (KeyValuePair<string, List<ResultData>> xmlData in oIStudy.ResultData)
                        {
                            Plot(xmlData.Key, xmlData.Value, startRecord, endRecord);
                        }
                        #endregion

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Builds axis labels and five-pixel marks for both margins, plus value tags at the start
        /// and end points, and appends them to the label lists without adding them to any canvas.
        /// It reads the scale and the start and end points left by the last draw or tick call, so
        /// it gives meaningful output only after one of them. The cnvsLeft and cnvsRight parameters
        /// hide the properties of the same name, and only their sizes are read.
        /// </summary>
        public void DrawLabels(IStudy oIStudy, Canvas cnvsLeft, Canvas cnvsRight, double topHeight, cCanvasInfo canvasInfo, int startRecord, int endRecord)
        {
            Visibility canvasLeftLabelViewability = canvasInfo.CanvasLeftLabelViewability;
            Visibility canvasRightLabelViewability = canvasInfo.CanvasRightLabelViewability;

            Brush LabelsColor = canvasInfo.LabelsColor;
            Brush LabelsBgColor = canvasInfo.LabelsBgColor;
            Brush gridColor = canvasInfo.GridColor;


            // Cleared before the empty-data check, so an empty study leaves no stored label
            // heights.
            lstDrawLabelHeights.Clear();

            #region "Drawing Left and right labels"

            if (oIStudy.Data == null || oIStudy.Data.Count < 1)
            {
                return;
            }

            try
            {

                foreach (var xmlData in oIStudy.ResultData)
                {
                    Line leftLabelLine = null;
                    TextBlock leftLabelText = null;
                    double leftlabel = 0, leftLabelLocation = 0;
                    // Base Y for the labels, also kept in the drawLocation field for AddTick and
                    // UpdateTick. It is recomputed for each series from the same topHeight.
                    drawLocation = canvasInfo.GetCanvasDrawingLocation(topHeight);


                    double difference = Math.Abs(areaMin - areaMax);
                    // The cast applies to difference before the integer division, so a 400-pixel
                    // chart with a divisor of 50 gives 8 intervals.
                    int noOfLabels = (int)difference / WPFChartConstants.NoofLabelCalulateValue;
                    // There is at least one interval; with only one, the loop below draws no axis
                    // labels.
                    noOfLabels = noOfLabels < 1 ? 1 : noOfLabels;
                    double labelDifference = difference / noOfLabels;
                    // labelDifference is the pixel size of each interval and labelDiff its value
                    // size. A range of 100 to 200 over 8 intervals gives 50 pixels and 12.5 per
                    // step.
                    double labelDiff = Math.Abs(dataMax - dataMin) / noOfLabels;
                    // Log-scale bounds for placing the labels; areaMinValue is set to 0 when
                    // dataMin is not positive, as in the plotting code.
                    double areaMinValue = isLogScale ? Math.Log(dataMin) : dataMin;
                    double areaMaxValue = isLogScale ? Math.Log(dataMax) : dataMax;
                    if (dataMin <= 0)
                    {
                        areaMinValue = 0;
                    }

                    double diff = Math.Abs(areaMaxValue - areaMinValue);
                    double markLineAreaPerPoint = drawingArea / diff;

                    // Starts at 1 and stops before noOfLabels, so the bottom and top edges get no
                    // label: 8 intervals give 7 labels.
                    for (int i = 1; i < noOfLabels; i++)
                    {
                        // The label value is rounded to two decimals. With the numbers above, i =
                        // 1 gives 112.5, placed 50 pixels above drawLocation.
                        leftlabel = (Math.Round(dataMin + labelDiff * i, 2));

                        double labelValue = isLogScale ? Math.Log(leftlabel) : leftlabel;

                        leftLabelLocation = drawLocation - labelDifference * i;
                        // On log scale the evenly spaced label values are placed by their
                        // logarithms, so the higher labels sit closer together.
                        leftLabelLocation = isLogScale ? drawLocation - (labelValue - areaMinValue) * markLineAreaPerPoint : leftLabelLocation;
                        // Stored in the same order as the labels, from the bottom label upward.
                        lstDrawLabelHeights.Add(leftLabelLocation);

                        #region "Left Labels"

                        // Left-margin text centred on the label Y: its Top is the label Y minus
                        // half of the 12-pixel height.
                        leftLabelText = new TextBlock
                        {
                            TextAlignment = TextAlignment.Center,
                            Width = cnvsLeft.Width,
                            Height = 12,
                            FontSize = 11,
                            Foreground = LabelsColor,
                            Visibility = canvasLeftLabelViewability,
                            FontFamily = new FontFamily(CanvasFont),
                            Text = leftlabel.ToString(ValueFormat)
                        };

                        Canvas.SetRight(leftLabelText, 0);
                        Canvas.SetTop(leftLabelText, leftLabelLocation - leftLabelText.Height / 2);
                        lstLeftLabels.Add(leftLabelText);

                        // Five-pixel mark at the right edge of the left margin, at the label Y.
                        leftLabelLine = new Line()
                        {
                            X1 = cnvsLeft.Width - 5,
                            Y1 = leftLabelLocation,
                            X2 = cnvsLeft.Width,
                            Y2 = leftLabelLocation,
                            Stroke = Brushes.Gray,
                            Visibility = canvasLeftLabelViewability,
                            StrokeThickness = 2
                        };

                        lstLeftMarkLines.Add(leftLabelLine);
                        #endregion

                        #region "Right Labels"

                        // The right label has the same text and Y as the left one; only its width
                        // and visibility source differ.
                        TextBlock rightLabelText = new TextBlock()
                        {
                            Width = cnvsRight.Width,
                            Height = 12,
                            FontSize = 11,
                            Foreground = LabelsColor,
                            FontFamily = new FontFamily(CanvasFont),
                            Visibility = canvasRightLabelViewability,
                            TextAlignment = TextAlignment.Center,
                            Text = leftlabel.ToString(ValueFormat)
                        };
                        Canvas.SetRight(rightLabelText, 0);
                        Canvas.SetTop(rightLabelText, leftLabelLocation - rightLabelText.Height / 2);
                        lstRightLabels.Add(rightLabelText);

                        // Matching five-pixel mark at the left edge of the right margin.
                        Line rightLabelLine = new Line()
                        {
                            X1 = 0,
                            Y1 = leftLabelLocation,
                            X2 = 5,
                            Y2 = leftLabelLocation,
                            Visibility = canvasRightLabelViewability,
                            Stroke = Brushes.Gray,
                            StrokeThickness = 2
                        };

                        lstRightMarkLines.Add(rightLabelLine);
                        #endregion
                    }

                    try
                    {
                        #region "Left Top Labels"

                        // The end-value tag is added only when its Y lies strictly inside the
                        // chart, so a value outside the range or exactly on an edge gets no tag.
                        if (endPointLocation.Y < areaMax && endPointLocation.Y > areaMin)
                        {
                            TextBlock leftTopLabelText = new TextBlock()
                            {
                                FontSize = 11,
                                Width = cnvsLeft.Width,
                                Height = 12,
                                Foreground = gridColor,
                                Background = LabelsBgColor,
                                FontFamily = new FontFamily(CanvasFont),
                                Visibility = GlobalChart.ValueLabelVisibility,
                                TextAlignment = TextAlignment.Center,
                                Text = endPointContent
                            };

                            Canvas.SetRight(leftTopLabelText, 0);
                            // Top is drawLocation minus the left canvas height plus the end point
                            // Y, minus 6 to centre the 12-pixel box. When drawLocation equals the
                            // canvas height, this is just the point's Y minus 6.
                            Canvas.SetTop(leftTopLabelText, (drawLocation - this.cnvsLeft.Height + ((endPointLocation.Y) - leftTopLabelText.Height / 2)));
                            lstLeftLabels.Add(leftTopLabelText);
                        }

                        #endregion

                        #region "Right Top Labels"

                        // The same rule applies to the start-value tag, which goes into
                        // lstRightLabels.
                        if (startPointLocation.Y < areaMax && startPointLocation.Y > areaMin)
                        {
                            TextBlock rightTopLabelText = new TextBlock()
                            {
                                FontSize = 11,
                                Width = cnvsLeft.Width,
                                Height = 12,
                                Foreground = gridColor,
                                Background = LabelsBgColor,
                                Tag = RightTopLabelTag,
                                FontFamily = new FontFamily(CanvasFont),
                                Visibility = GlobalChart.ValueLabelVisibility,
                                TextAlignment = TextAlignment.Center,
                                Text = startPointContent
                            };

                            Canvas.SetRight(rightTopLabelText, 0);
                            Canvas.SetTop(rightTopLabelText, (drawLocation - this.cnvsLeft.Height + ((startPointLocation.Y) - rightTopLabelText.Height / 2)));
                            lstRightLabels.Add(rightTopLabelText);
                        }

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
            #endregion
        }

        /// <summary>
        /// Appends one segment for a new record to drawingVisual, continuing from the end point of
        /// the newest drawing, then refreshes the display. It needs at least two records in the
        /// window and at least one child in the group; otherwise it does nothing. Rises use a green
        /// pen and falls a red one; a flat step keeps the previous GeometryDrawing's pen.
        /// </summary>
        public void AddTick(IStudy study, Canvas canvas, double tickSpace, int startRecord, int endRecord)
        {
            try
            {
                if (endRecord - startRecord < 1)
                {
                    return;
                }
                // The group is empty until PlotDrawingContext has run, so ticks before the first
                // full draw are ignored.
                if (drawingVisual.Children.Count >= 1)
                {
                    #region "Variable Declaration"
                    Point prevPt = new Point();
                    Point currPt = new Point();
                    string a = TickLogPrefix;
                    string b = drawingVisual.Children.Count.ToString();
                    string c = TickLogSeparator;
                    string strResult = a + b + c + (endRecord - startRecord - 1);
                    Console.WriteLine(strResult);
                    #endregion
                    // If the newest child is not a GeometryDrawing holding a LineGeometry, prevPt
                    // stays at (0, 0) and the new segment starts at X = 0.
                    var lastItem = drawingVisual.Children[drawingVisual.Children.Count - 1];
                    if (lastItem is GeometryDrawing)
                    {
                        var DrawingItem = lastItem as GeometryDrawing;
                        if (DrawingItem.Geometry is LineGeometry)
                            prevPt = ((DrawingItem.Geometry as LineGeometry).EndPoint);
                        GlobalChart.LastColor = DrawingItem.Pen;
                        GlobalChart.LastColor.Freeze();
                    }
                    // The new segment's X continues from the previous end point rather than from a
                    // record index.
                    double drawingLocation = prevPt.X;
                    // Only the first series of the study is used.
                    List<ResultData> lstCanvasResult = study.ResultData.Values.First();
                    if (lstCanvasResult.Count < 1)
                    {
                        return;
                    }
                    #region "Primary Parameters for Line"

                    // The range and pixels per unit are recomputed locally from the stored bounds
                    // and drawingArea.
                    double rangeMin = isLogScale ? Math.Log(dataMin) : dataMin;
                    double rangeMax = isLogScale ? Math.Log(dataMax) : dataMax;
                    if (dataMin <= 0)
                    {
                        rangeMin = 0;
                    }
                    double rangeDiff = Math.Abs(rangeMax - rangeMin);
                    double pointArea = drawingArea / rangeDiff;
                    double startDataPoint = isLogScale ? Math.Log(lstCanvasResult.First().Result) : lstCanvasResult.First().Result;
                    startPointContent = lstCanvasResult.First().Result.ToString(ValueFormat);
                    // Both points get the previous end X; endPointLocation is overwritten below
                    // with the new segment's end.
                    startPointLocation = new Point(drawingLocation, areaMax - (startDataPoint - rangeMin) * pointArea);
                    double endDataPoint = isLogScale ? Math.Log(lstCanvasResult.Last().Result) : lstCanvasResult.Last().Result;
                    endPointContent = lstCanvasResult.Last().Result.ToString(ValueFormat);
                    endPointLocation = new Point(drawingLocation, areaMax - (endDataPoint - rangeMin) * pointArea);


                    // Fixed green and red pens, whereas PlotDrawingContext takes its colours from
                    // canvasInfo.
                    Pen pen1 = new Pen(new SolidColorBrush(Color.FromRgb(0, 255, 0)), 1);
                    Pen pen2 = new Pen(new SolidColorBrush(Color.FromRgb(255, 0, 0)), 1);
                    pen1.Freeze();
                    pen2.Freeze();
                    #endregion


                    #region "Generic Bitmap Source"

                    if (isLogScale)
                    {
                        // The start Y is recomputed from record endRecord - 1, so only the X of
                        // prevPt comes from the previous drawing. endRecord must be a valid
                        // position in the list. Example: with tickSpace 10 and a previous end X of
                        // 95, the segment runs from X 95 to X 105.
                        prevPt.Y = areaMax - (Math.Log(lstCanvasResult[endRecord - 1].Result) - rangeMin) * pointArea;
                        currPt.X = prevPt.X + tickSpace;
                        currPt.Y = areaMax - (Math.Log(lstCanvasResult[endRecord].Result) - rangeMin) * pointArea;
                        if (prevPt.Y > currPt.Y)
                        {
                            GlobalChart.LastColor = pen1;
                        }
                        else if (prevPt.Y < currPt.Y)
                        {
                            GlobalChart.LastColor = pen2;
                        }
                        // The pen's brush also serves as the fill, which draws nothing on a
                        // LineGeometry because it has no area.
                        GeometryDrawing tempGeomLine = new GeometryDrawing(GlobalChart.LastColor.Brush, GlobalChart.LastColor, new LineGeometry(prevPt, currPt));
                        drawingVisual.Children.Add(tempGeomLine);
                        GlobalChart.Lastpoint1 = currPt;
                    }
                    else
                    {
                        prevPt.Y = areaMax - (lstCanvasResult[endRecord - 1].Result - rangeMin) * pointArea;
                        currPt.X = prevPt.X + tickSpace;
                        currPt.Y = areaMax - (lstCanvasResult[endRecord].Result - rangeMin) * pointArea;
                        if (prevPt.Y > currPt.Y)
                        {
                            GlobalChart.LastColor = pen1;
                        }
                        else if (prevPt.Y < currPt.Y)
                        {
                            GlobalChart.LastColor = pen2;
                        }
                        GeometryDrawing tempGeomBack = new GeometryDrawing(GlobalChart.LastColor.Brush, GlobalChart.LastColor, new LineGeometry(prevPt, currPt));
                        drawingVisual.Children.Add(tempGeomBack);
                        GlobalChart.Lastpoint1 = currPt;
                    }
                    #endregion

                    // The end tag now follows the new record rather than the last item of the
                    // series.
                    endPointLocation = currPt;
                    endPointContent = lstCanvasResult[endRecord].Result.ToString(ValueFormat);

                    // drawLocation is the value from the last DrawLabels call.
                    RefreshChart.RefreshCanvasDisplayWithNewOrientation(drawLocation, this);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Replaces the newest segment in drawingVisual with one that ends at the current value of
        /// record endRecord, for a tick that changes the latest record instead of adding one. It
        /// needs at least two children, so that a previous segment remains to start from after the
        /// removal.
        /// </summary>
        public void UpdateTick(IStudy study, Canvas canvas, double tickSpace, int startRecord, int endRecord)
        {
            try
            {
                if (endRecord - startRecord < 1)
                {
                    return;
                }
                if (drawingVisual.Children.Count >= 2)
                {
                    // X comes from the child count before the removal: with 5 children and
                    // tickSpace 10 this is 40, and the replacement segment ends at X 50.
                    double drawingLocation = (drawingVisual.Children.Count - 1) * tickSpace;
                    List<ResultData> lstCanvasResult = study.ResultData.Values.First();

                    if (lstCanvasResult.Count < 1)
                    {
                        return;
                    }

                    #region "Primary Parameters for Line"

                    // The scale is recomputed the same way as in AddTick.
                    double rangeMin = isLogScale ? Math.Log(dataMin) : dataMin;
                    double rangeMax = isLogScale ? Math.Log(dataMax) : dataMax;
                    if (dataMin <= 0)
                    {
                        rangeMin = 0;
                    }
                    double rangeDiff = Math.Abs(rangeMax - rangeMin);
                    double pointArea = drawingArea / rangeDiff;
                    double startDataPoint = isLogScale ? Math.Log(lstCanvasResult.First().Result) : lstCanvasResult.First().Result;
                    startPointContent = lstCanvasResult.First().Result.ToString(ValueFormat);
                    startPointLocation = new Point(drawingLocation, areaMax - (startDataPoint - rangeMin) * pointArea);
                    double endDataPoint = isLogScale ? Math.Log(lstCanvasResult.Last().Result) : lstCanvasResult.Last().Result;
                    endPointContent = lstCanvasResult.Last().Result.ToString(ValueFormat);
                    endPointLocation = new Point(drawingLocation, areaMax - (endDataPoint - rangeMin) * pointArea);

                    Point prevPt = new Point();
                    Point currPt = new Point();
                    Pen pen1 = new Pen(new SolidColorBrush(Color.FromRgb(0, 255, 0)), 1);
                    Pen pen2 = new Pen(new SolidColorBrush(Color.FromRgb(255, 0, 0)), 1);
                    pen1.Freeze();
                    pen2.Freeze();
                    #endregion

                    #region "Generic Bitmap Source"
                    if (isLogScale)
                    {
                        // Removes the newest segment; the segment before it supplies prevPt and
                        // the fallback pen.
                        drawingVisual.Children.RemoveAt(drawingVisual.Children.Count - 1);

                        var lastItems = drawingVisual.Children[drawingVisual.Children.Count - 1];

                        if (lastItems is GeometryDrawing)
                        {
                            var DrawingItem = lastItems as GeometryDrawing;
                            if (DrawingItem.Geometry is LineGeometry)
                                prevPt = ((DrawingItem.Geometry as LineGeometry).EndPoint);
                            GlobalChart.LastColor = DrawingItem.Pen;
                            GlobalChart.LastColor.Freeze();
                        }
                        // When GlobalChart.Lastpoint1 has an X or Y of exactly 0, the method
                        // returns here, after the removal above. The group is then one segment
                        // shorter and no refresh happens.
                        double lastBreakings = GlobalChart.Lastpoint1.X;

                        if (lastBreakings.CompareTo(0) == 0 || GlobalChart.Lastpoint1.Y.CompareTo(0) == 0)
                        {
                            return;
                        }

                        // Unlike AddTick, prevPt keeps the stored end point of the previous
                        // segment, including its Y.
                        currPt.X = drawingLocation + tickSpace;
                        currPt.Y = areaMax - (Math.Log(lstCanvasResult[endRecord].Result) - rangeMin) * pointArea;
                        if (prevPt.Y > currPt.Y)
                        {
                            GlobalChart.LastColor = pen1;
                        }
                        else if (prevPt.Y < currPt.Y)
                        {
                            GlobalChart.LastColor = pen2;
                        }
                        GeometryDrawing tempGeomLine = new GeometryDrawing(GlobalChart.LastColor.Brush, GlobalChart.LastColor, new LineGeometry(prevPt, currPt));
                        drawingVisual.Children.Add(tempGeomLine);
                        GlobalChart.Lastpoint1 = currPt;
                    }
                    else
                    {
                        // Linear branch: the same steps as above, using raw values.
                        drawingVisual.Children.RemoveAt(drawingVisual.Children.Count - 1);
                        var lastItems = drawingVisual.Children[drawingVisual.Children.Count - 1];
                        if (lastItems is GeometryDrawing)
                        {
                            var DrawingItem = lastItems as GeometryDrawing;
                            if (DrawingItem.Geometry is LineGeometry)
                                prevPt = ((DrawingItem.Geometry as LineGeometry).EndPoint);
                            GlobalChart.LastColor = DrawingItem.Pen;
                            GlobalChart.LastColor.Freeze();
                        }
                        double lastBreakings = GlobalChart.Lastpoint1.X;

                        if (lastBreakings.CompareTo(0) == 0 || GlobalChart.Lastpoint1.Y.CompareTo(0) == 0)
                        {
                            return;
                        }

                        currPt.X = drawingLocation + tickSpace;
                        currPt.Y = areaMax - (lstCanvasResult[endRecord].Result - rangeMin) * pointArea;
                        if (prevPt.Y > currPt.Y)
                        {
                            GlobalChart.LastColor = pen1;
                        }
                        else if (prevPt.Y < currPt.Y)
                        {
                            GlobalChart.LastColor = pen2;
                        }
                        GeometryDrawing tempGeomLine = new GeometryDrawing(GlobalChart.LastColor.Brush, GlobalChart.LastColor, new LineGeometry(prevPt, currPt));
                        drawingVisual.Children.Add(tempGeomLine);
                        GlobalChart.Lastpoint1 = currPt;
                    }
                    #endregion

                    endPointLocation = currPt;
                    endPointContent = lstCanvasResult[endRecord].Result.ToString(ValueFormat);

                    #region "Need to work with Linechart dynamically"

                    RefreshChart.RefreshCanvasDisplayWithNewOrientation(drawLocation, this);

                    #endregion

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Appends one Line from the last stored item to gdi using their CPrice values, then
        /// records gdi. lstgdi must not be empty, because Last() throws on an empty list; that
        /// exception is logged and nothing is added. The segment runs from X = lstgdi.Count *
        /// tickSpace to one tick further, without the half-tick offset the other methods use.
        /// </summary>
        public void Plot(GraphDataItem gdi)
        {
            try
            {
                double drawLocation = 0;

                drawLocation = lstgdi.Count * tickSpace;

                Line lineLocation = new Line();
                lineLocation.X1 = drawLocation;
                lineLocation.Y1 = areaMax - (lstgdi.Last().CPrice - dataMin) * areaPerPoint;
                lineLocation.X2 = drawLocation + tickSpace;
                lineLocation.Y2 = areaMax - (gdi.CPrice - dataMin) * areaPerPoint;
                // A rising price (smaller Y) uses GlobalChart.cbreakupcolor, and a falling or flat
                // one uses cbreakDownColor.
                if (lineLocation.Y1 > lineLocation.Y2)
                {
                    lineLocation.Stroke = GlobalChart.cbreakupcolor;
                }
                else
                {
                    lineLocation.Stroke = GlobalChart.cbreakDownColor;
                }

                // Appends to lstLineStore only; DicLines sees the line through the shared list
                // reference.
                lstLineStore.Add(lineLocation);
                lstgdi.Add(gdi);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Builds one Line per consecutive pair of records, by list position, starting at tickSpace
        /// / 2 and stepping right by tickSpace, and stores them under key. Lines from earlier calls
        /// and other series stay in lstLineStore.
        /// </summary>
        public void Plot(String key, List<ResultData> lstResult, int startRecord, int endRecord)
        {
            try
            {
                double drawLocation = tickSpace / 2;
                // The loop runs while i < endRecord - 1, so i + 1 stays below endRecord:
                // startRecord 0 and endRecord 5 give 4 lines joining records 0 to 4. If endRecord
                // - 1 is past the last position in the list, the indexer throws and the remaining
                // lines are skipped.
                for (int i = startRecord; i < endRecord - 1; i++)
                {
                    Line lineLocation = new Line();
                    lineLocation.X1 = drawLocation;
                    lineLocation.Y1 = areaMax - (lstResult[i].Result - dataMin) * areaPerPoint;
                    lineLocation.X2 = drawLocation + tickSpace;
                    lineLocation.Y2 = areaMax - (lstResult[i + 1].Result - dataMin) * areaPerPoint;
                    drawLocation += tickSpace;
                    // A rising value uses UpColor, and a falling or flat value uses DownColor.
                    if (lineLocation.Y1 > lineLocation.Y2)
                    {
                        lineLocation.Stroke = UpColor;
                    }
                    else
                    {
                        lineLocation.Stroke = DownColor;
                    }
                    lstLineStore.Add(lineLocation);
                }

                // Every key shares the single lstLineStore list, so each key sees every Line built
                // so far.
                DicLines[key] = lstLineStore;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        private static Brush GetColor(Brush drawColor)
        {
            SolidColorBrush brush = (SolidColorBrush)drawColor;
            Color gradBase = brush.Color;
            System.Drawing.Color gradDraw = System.Drawing.Color.FromArgb(gradBase.R, gradBase.G, gradBase.B, gradBase.A);
            Color gradColor = Color.FromArgb(gradDraw.A, gradDraw.R, gradDraw.G, gradDraw.B);
            var gradient = new LinearGradientBrush();
            gradient.StartPoint = new Point(0, 0);
            gradient.EndPoint = new Point(0, 1.5);
            gradient.GradientStops.Add(new GradientStop(gradColor, 0.0));
            gradient.GradientStops.Add(new GradientStop(Colors.Black, 1.5));
            drawColor = gradient;
            return drawColor;
        }

        /// <summary>
        /// using for Price component plotting
        /// </summary>
        public void PlotPrice(String key, List<ResultData> lstResult, int startRecord, int endRecord)
        {
            // Builds a filled area chart for a price series from the three polylines in
            // DicPlottedLines. Each step from record i to i + 1 is a quad running from the bottom
            // edge up to both values. The full quad goes to one coloured polyline by direction and
            // only its two bottom corners to the other, so each coloured polyline's filled area
            // covers its own steps and collapses to the baseline elsewhere. The third polyline
            // traces the values 1.2 pixels lower and is closed along the bottom.
            try
            {
                UpColor = DownColor.Clone();
                DownColor = UpColor.Clone();
                Polyline DownPolyLine;
                Polyline UpPolyLine;
                Polyline LinePoly;
                // Only the first list in DicPlottedLines is read, using the positions the
                // constructor set.
                DownPolyLine = (Polyline)DicPlottedLines.Values.First()[0];
                UpPolyLine = (Polyline)DicPlottedLines.Values.First()[1];
                LinePoly = (Polyline)DicPlottedLines.Values.First()[2];

                // A miter limit of 1.1 turns sharp joins into bevels instead of long spikes, which
                // matters where a polyline drops from a value to the baseline.
                UpPolyLine.StrokeMiterLimit = DownPolyLine.StrokeMiterLimit = 1.1;
                DownPolyLine.StrokeThickness = 1;
                UpPolyLine.StrokeThickness = 1;
                // Downward offset, in pixels, of the third polyline's trace.
                double LowRangeDeviation = 1.2;

                double drawLocation = tickSpace / 2;

                // Empty input returns after the stroke settings above are applied but before any
                // point is added.
                if (lstResult.Count < 1)
                {
                    return;
                }

                // On log scale the stored bounds are passed through Math.Log here; a dataMin at or
                // below zero makes the range minimum 0.
                double rangeMin = isLogScale ? Math.Log(dataMin) : dataMin;
                double rangeMax = isLogScale ? Math.Log(dataMax) : dataMax;
                if (dataMin <= 0)
                {
                    rangeMin = 0;
                }
                double rangeDiff = Math.Abs(rangeMax - rangeMin);
                double pointArea = drawingArea / rangeDiff;

                double first = isLogScale ? Math.Log(lstResult.First().Result) : lstResult.First().Result;
                startPointContent = lstResult.First().Result.ToString(ValueFormat);
                startPointLocation = new Point(drawLocation, areaMax - (first - rangeMin) * pointArea);

                double last = isLogScale ? Math.Log(lstResult.Last().Result) : lstResult.Last().Result;
                endPointContent = lstResult.Last().Result.ToString(ValueFormat);
                endPointLocation = new Point(drawLocation, areaMax - (last - rangeMin) * pointArea);

                // Opening point of the third polyline, at the bottom-left corner; the closing
                // point is added after the loop.
                LinePoly.Points.Add(new Point(0, areaMax));

                // Flat steps that come before any rise or fall go in full to the index 0 polyline.
                polyLineHavingLastPt = DownPolyLine;
                polyLineNotHavingLastPt = UpPolyLine;
                if (isLogScale)
                {
                    // The loop reads record i + 1, so endRecord must be below the list count. A
                    // failing step is logged and skipped without advancing drawLocation.
                    for (int i = startRecord; i < endRecord; i++)
                    {
                        try
                        {
                            double startRecordPoint = Math.Log(lstResult[i].Result);
                            double finalRecordPoint = Math.Log(lstResult[i + 1].Result);
                            // pt1 and pt4 are the baseline corners, and pt2 and pt3 are the values
                            // at this tick and the next. With areaMax 400, a range of 100 to 200
                            // (4 pixels per unit), tickSpace 10, values 150 then 125, and X 5: pt2
                            // = (5, 200) and pt3 = (15, 300).
                            Point pt1 = new Point(drawLocation, areaMax);
                            Point pt2 = new Point(drawLocation, areaMax - (startRecordPoint - rangeMin) * pointArea);
                            Point pt3 = new Point(drawLocation + tickSpace, areaMax - (finalRecordPoint - rangeMin) * pointArea);
                            Point pt4 = new Point(drawLocation + tickSpace, areaMax);

                            // pt3 being lower on screen means the value fell. In the example above
                            // 300 > 200, so the full quad goes to the index 1 polyline and only
                            // the baseline corners go to index 0.
                            if (pt3.Y > pt2.Y)
                            {
                                WPFHelper.AddPoints(UpPolyLine, pt1, pt2, pt3, pt4);
                                WPFHelper.AddPoints(DownPolyLine, pt1, pt4);
                                WPFHelper.AddPoints(LinePoly, new Point(pt2.X, pt2.Y + LowRangeDeviation), new Point(pt3.X, pt3.Y + LowRangeDeviation));
                                lstUpColorEndPoints.Clear();
                                lstDownColorEndPoints.Clear();
                                lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                polyLineHavingLastPt = UpPolyLine;
                                polyLineNotHavingLastPt = DownPolyLine;
                            }
                            else if (pt3.Y < pt2.Y)
                            {
                                // The value rose, so the full quad goes to the index 0 polyline.
                                WPFHelper.AddPoints(DownPolyLine, pt1, pt2, pt3, pt4);
                                WPFHelper.AddPoints(UpPolyLine, pt1, pt4);
                                WPFHelper.AddPoints(LinePoly, new Point(pt2.X, pt2.Y + LowRangeDeviation), new Point(pt3.X, pt3.Y + LowRangeDeviation));
                                lstUpColorEndPoints.Clear();
                                lstDownColorEndPoints.Clear();
                                lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                polyLineHavingLastPt = DownPolyLine;
                                polyLineNotHavingLastPt = UpPolyLine;
                            }
                            else
                            {
                                // On a flat step, the polyline that took the last full quad gets
                                // this one too, so the colour run stays unbroken.
                                WPFHelper.AddPoints(polyLineHavingLastPt, pt1, pt2, pt3, pt4);
                                WPFHelper.AddPoints(polyLineNotHavingLastPt, pt1, pt4);
                                WPFHelper.AddPoints(LinePoly, new Point(pt2.X, pt2.Y + LowRangeDeviation), new Point(pt3.X, pt3.Y + LowRangeDeviation));
                                lstUpColorEndPoints.Clear();
                                lstDownColorEndPoints.Clear();

                                // The end-point lists are filled the same way as in the non-flat
                                // case for that polyline.
                                if (polyLineHavingLastPt == DownPolyLine)
                                {
                                    lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                    lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                }
                                else
                                {
                                    lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                    lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                }
                            }
                            drawLocation += tickSpace;
                        }
                        catch (IndexOutOfRangeException ex)
                        {
                            GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                }
                else
                {
                    // Linear branch: the same quads, built from raw values.
                    for (int i = startRecord; i < endRecord; i++)
                    {
                        try
                        {
                            double startRecordPoint = lstResult[i].Result;
                            double finalRecordPoint = lstResult[i + 1].Result;
                            Point pt1 = new Point(drawLocation, areaMax);
                            Point pt2 = new Point(drawLocation, areaMax - (startRecordPoint - rangeMin) * pointArea);
                            Point pt3 = new Point(drawLocation + tickSpace, areaMax - (finalRecordPoint - rangeMin) * pointArea);
                            Point pt4 = new Point(drawLocation + tickSpace, areaMax);

                            if (pt3.Y > pt2.Y)
                            {
                                WPFHelper.AddPoints(UpPolyLine, pt1, pt2, pt3, pt4);
                                WPFHelper.AddPoints(DownPolyLine, pt1, pt4);
                                WPFHelper.AddPoints(LinePoly, new Point(pt2.X, pt2.Y + LowRangeDeviation), new Point(pt3.X, pt3.Y + LowRangeDeviation));
                                lstUpColorEndPoints.Clear();
                                lstDownColorEndPoints.Clear();
                                lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                polyLineHavingLastPt = UpPolyLine;
                                polyLineNotHavingLastPt = DownPolyLine;
                            }
                            else if (pt3.Y < pt2.Y)
                            {
                                WPFHelper.AddPoints(DownPolyLine, pt1, pt2, pt3, pt4);
                                WPFHelper.AddPoints(UpPolyLine, pt1, pt4);
                                WPFHelper.AddPoints(LinePoly, new Point(pt2.X, pt2.Y + LowRangeDeviation), new Point(pt3.X, pt3.Y + LowRangeDeviation));
                                lstUpColorEndPoints.Clear();
                                lstDownColorEndPoints.Clear();
                                lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                polyLineHavingLastPt = DownPolyLine;
                                polyLineNotHavingLastPt = UpPolyLine;
                            }
                            else
                            {
                                WPFHelper.AddPoints(polyLineHavingLastPt, pt1, pt2, pt3, pt4);
                                WPFHelper.AddPoints(polyLineNotHavingLastPt, pt1, pt4);
                                WPFHelper.AddPoints(LinePoly, new Point(pt2.X, pt2.Y + LowRangeDeviation), new Point(pt3.X, pt3.Y + LowRangeDeviation));
                                lstUpColorEndPoints.Clear();
                                lstDownColorEndPoints.Clear();

                                if (polyLineHavingLastPt == DownPolyLine)
                                {
                                    lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                    lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                }
                                else
                                {
                                    lstDownColorEndPoints.AddRange(new PointCollection { pt1, pt2, pt3, pt4 });
                                    lstUpColorEndPoints.AddRange(new PointCollection { pt1, pt4 });
                                }
                            }
                            drawLocation += tickSpace;
                        }
                        catch (IndexOutOfRangeException ex)
                        {
                            GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                }

                // Closes the third polyline at the bottom-right corner of the left canvas and
                // fills it with that canvas's background.
                LinePoly.Points.Add(new Point(cnvsLeft.Width, areaMax));
                LinePoly.Fill = cnvsLeft.Background;

                // Detaches the 5 by 5 canvas from the left canvas, as PlotDrawingContext does.
                cnvsLeft.Children.Remove(canvas);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }

        }
        #endregion

        #endregion
    }
}
