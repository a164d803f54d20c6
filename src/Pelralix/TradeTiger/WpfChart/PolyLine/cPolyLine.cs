/*
 * Renders the series of an indicator study as WPF polylines on a chart canvas, with axis labels,
 * marker lines and live updates of the newest value. The constructor creates one Polyline per
 * series key of the study and keeps it in DicPlottedLines, and later methods look lines up there
 * by key. Scale state is shared through fields: the caller sets areaMin and areaMax, DrawChart or
 * DrawFundamentalChart derive dataMax, areaPerPoint and, for prices, drawingArea, and the plot
 * methods leave the first and last point text and position behind. DrawLabels and DrawBSLabels
 * read that state, so they must run after a draw, and AddTick and UpdateTick then extend or
 * rewrite the last point of lines already drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using System.Reflection;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.WpfChart.PolyLine
{
    [Serializable()]
    public class cPolyLine : ICharts 
    {
        public TextBlock studyValuelabel;
        /// <summary>
        /// Ends up referencing the Polyline created for the last series key in the constructor; the
        /// drawing methods work on the entries of DicPlottedLines instead.
        /// </summary>
        Polyline polyLine;
        /// <summary>
        /// Baseline position in the margin canvases, obtained in DrawLabels from
        /// GetCanvasDrawingLocation and reused by DrawBSLabels, so DrawLabels must run first.
        /// </summary>
        double drawLocation;
        /// <summary>
        /// Pixel height used for the price scale; it is assigned only in the Price branch of
        /// DrawChart, yet DrawLabels, AddTick and UpdateTick divide it by the value range.
        /// </summary>
        double drawingArea;
         
        #region Constructor
        /// <summary>
        /// Creates an empty Polyline for each series key present in study.ResultData at this
        /// moment; a series key added later has no entry, and the lookups in the draw and tick
        /// methods would throw KeyNotFoundException for it.
        /// </summary>
        public cPolyLine(IStudy study, Brush upcolor, 
                                Brush downcolor, 
                                Brush fillcolor,
                                bool fill, bool isVolumePlus)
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
            lstResultData = new List<ResultData>();
            DicPlottedLines = new Dictionary<string, List<object>>();
            // Both points start at (0, 0), whose y is not above dataMin 0, so DrawLabels shows no
            // end labels until a plot method has set them.
            startPointLocation = new Point();
            endPointLocation = new Point();
            //
            // Create polylines for the study
            //
            foreach (KeyValuePair<string, List<ResultData>> ele in study.ResultData)
            {
                polyLine = new Polyline();
                // Indexer assignment gives each key a fresh list holding exactly one Polyline as
                // its first element, which every lookup takes with First().
                DicPlottedLines[ele.Key] = new List<object>();
                DicPlottedLines[ele.Key].Add(polyLine);
            }
        }

        #endregion
        #region Property
        public Brush UpColor { get; set; }
        public Brush DownColor { get; set; }
        public Brush FillColor { get; set; }
        /// <summary>
        /// Read only by AddTick and UpdateTick, which keep a closing baseline point at the end of
        /// the line when it is set; PlotPrice fills its line whatever this holds.
        /// </summary>
        public bool Fill { get; set; }
        public Canvas canvas { get; set; }
        public Canvas cnvsLeft { get; set; }
        public Canvas cnvsRight { get; set; }
        public Ellipse elps { get; set; }
        public Ellipse ellipse { get; set; }
        public WPFChartConstants.ChartTypes ChartType { get; set; }
        /// <summary>
        /// Canvas position of the first and last plotted value, read by DrawLabels to decide
        /// whether and where to show the highlighted end labels.
        /// </summary>
        public Point startPointLocation { get; set; }
        public Point endPointLocation { get; set; }
        /// <summary>
        /// Its sign chooses the colour: above zero gives UpColor, zero or below gives DownColor, in
        /// PlotPrice, AssignColor, AddTick and UpdateTick alike.
        /// </summary>
        public double PercentageChange { get; set; }

        /// <summary>
        /// Last price polyline built by PlotPrice, kept so AssignColor can recolour it later.
        /// </summary>
        public Polyline RefPolyLine { get; set; }
        
        /// <summary>
        /// After a draw dataMin is always 0 and dataMax the chart canvas height, so plotted y runs
        /// from dataMax at the bottom up to 0 at the top.
        /// </summary>
        public double dataMin { get; set; }
        public double dataMax { get; set; }
        /// <summary>
        /// Value range of the visible axis; callers assign these before drawing, since the draw
        /// methods only read them.
        /// </summary>
        public double areaMin { get; set; }
        public double areaMax { get; set; }
        /// <summary>
        /// Pixels per unit of value, computed by the draw methods as canvas height divided by the
        /// width of the value range.
        /// </summary>
        public double areaPerPoint { get; set; }
        public double tickSpace { get; set; }

        public List<GraphDataItem> lstgdi { get; set; }
        public List<ResultData> lstResultData { get; set; }
        public List<TextBlock> lstLeftLabels { get; set; }
        public List<TextBlock> lstRightLabels { get; set; }
        public List<Line> lstLeftMarkLines { get; set; }
        public List<Line> lstRightMarkLines { get; set; }
        public Dictionary<string, List<Line>> DicLines { get; set; }
        public Dictionary<string, List<object>> DicPlottedLines { get; set; }

        public bool LeftMarginVisible { get; set; }
        public bool RightMarginVisible { get; set; }

        public int startRecord { get; set; }
        public int endRecord { get; set; }

        /// <summary>
        /// Text of the first and last value, written by the plot and tick methods and shown by
        /// DrawLabels and DrawBSLabels.
        /// </summary>
        public String startPointContent { get; set; }
        public String endPointContent { get; set; }

        public Brush prevColor { get; set; }
         
        /// <summary>
        /// Positions of the tick labels from the last DrawLabels call; the list is cleared there on
        /// each call, while the label and mark lists keep growing.
        /// </summary>
        public List<double> lstDrawLabelHeights { get; set; }
        /// <summary>
        /// Copied from canvasInfo.isLog by the draw methods; the log formulas elsewhere apply it to
        /// Price studies only.
        /// </summary>
        public bool isLogScale { get; set; }

        #endregion
        #region Methods


        /// <summary>
        /// Draws every series of the study into canvasInfo.ChartCanvas and, for some indicator types,
        /// adds dashed reference lines. The y scale comes from areaMin and areaMax, which must
        /// already be set, because this method only reads them.
        /// </summary>
        public void DrawChart(WPFGeneralChartSettings generalChartSettings, IStudy oIStudy, cCanvasInfo canvasInfo, double tickSpace, int startRecord, int endRecord)
        {

        }

        /// <summary>
        /// Method to draw lines with current available informations.
        /// </summary>
        public void DrawChart(IStudy oIStudy, cCanvasInfo canvasInfo, double tickSpace, int startRecord, int endRecord)
        {
            Factory.GlobalChart.isLineChart = false;
            // Takes the shared marker ellipses from canvasInfo and resizes elps to 5 by 5 before
            // any early return, so the marker is sized even when the study has no data.
            ellipse = canvasInfo.ellipse;
            elps = canvasInfo.elps;
            elps.Height = 5;
            elps.Width = 5;
            this.tickSpace = tickSpace;

            //
            // If there is no data in study then nothing to do.
            //
            if (oIStudy.ResultData == null || oIStudy.ResultData.Count < 1)
                return;
            
            this.startRecord = startRecord;
            this.endRecord = endRecord;
            // Two study groups: the oscillator and volume types plot each series in its own colour
            // on a linear scale, while Price builds a filled line that can be log scaled; any
            // other study type draws nothing.
            switch (oIStudy.Study)
            {
                case Constants.StudyType.Volume:
                case Constants.StudyType.Volume2:
                case Constants.StudyType.MACDH:
                case Constants.StudyType.MACD:
                case Constants.StudyType.Stochastic:
                case Constants.StudyType.WilliamsR:
                case Constants.StudyType.DifMACD:
                case Constants.StudyType.DifRSI:
                case Constants.StudyType.DifStochastic:
                case Constants.StudyType.CMF:
                case Constants.StudyType.RMI:
                case Constants.StudyType.RelativeStrengthIndex:
                case Constants.StudyType.FullStochastic:
                case Constants.StudyType.AverageTrueRange:
                case Constants.StudyType.RankFunc:
                case Constants.StudyType.RankFunc2:
                    {
                        canvas = canvasInfo.ChartCanvas;
                        isLogScale = canvasInfo.isLog;
                        dataMin = 0;
                        dataMax = canvas.ActualHeight;
                        // Worked example: areaMin 20, areaMax 80 and a canvas 300 high give
                        // areaPerPoint 300 / 60 = 5, so a value of 50 lands at y = 300 - (50 - 20)
                        // * 5 = 150. Equal areaMin and areaMax make this a division by zero, which
                        // for doubles yields infinity rather than an exception.
                        double diffPoints = Math.Abs(areaMax - areaMin);
                        double plotArea = Math.Abs(dataMax - dataMin);

                        //Factor to multiply the data with
                        areaPerPoint = plotArea / diffPoints;
                        this.tickSpace = tickSpace;
                        int createLineIndex = 0;
                        int countIndex = 0;
                        foreach (KeyValuePair<string, List<ResultData>> ele in oIStudy.ResultData)
                        {
                            // DrawChart has no try block, so a key without an entry throws out of
                            // this method to the caller.
                            var polyLineElem = DicPlottedLines[ele.Key].First() as Polyline;
                            // countIndex advances for every series but createLineIndex only for
                            // non-empty ones, and PlotStudy sets Stroke again; when an empty
                            // series comes before a filled one, the later series ends up in
                            // studyColor[0] although it first received studyColor[1].
                            polyLineElem.Stroke = canvasInfo.studyColor[countIndex++];

                            if (ele.Value.Count >= 1)
                            {
                                PlotStudy(ele.Key, polyLineElem, ele.Value, startRecord, endRecord, canvasInfo.studyColor[createLineIndex]);
                                createLineIndex++;
                            }
                        }
                        //Draw zero level line
                        if (oIStudy.Study == Constants.StudyType.MACD || oIStudy.Study == Constants.StudyType.Stochastic ||
                            oIStudy.Study == Constants.StudyType.RelativeStrengthIndex || oIStudy.Study == Constants.StudyType.WilliamsR || oIStudy.Study == Constants.StudyType.Momentum)
                        {
                            // With areaMin -50, areaMax 50 and height 200, areaPerPoint is 2 and
                            // the zero line sits at 200 - 50 * 2 = 100, mid height. If areaMin is
                            // 0 while areaPerPoint is infinite, 0 times infinity gives NaN, which
                            // the second test filters.
                            double zeroLevel = canvas.ActualHeight - (0 - areaMin) * areaPerPoint;

                            if (!double.IsInfinity(zeroLevel)) //Check whether zero value is Infinity otherwise there will be Argument exception.
                            {
                                if (!double.IsNaN(zeroLevel))
                                {
                                    Line line = new Line();
                                    line.X1 = 0;
                                    line.Y1 = zeroLevel;
                                    line.X2 = canvas.ActualWidth;
                                    line.Y2 = zeroLevel;
                                    line.StrokeDashArray = new DoubleCollection() { 2 };
                                    line.Stroke = Brushes.Gray;
                                    canvas.Children.Add(line);
                                }
                            }
                        }
                        //Draw buy and sell level lines
                        if (oIStudy.Study == Constants.StudyType.DifMACD || oIStudy.Study == Constants.StudyType.DifRSI || oIStudy.Study == Constants.StudyType.DifStochastic)
                        {
                            double firstBSvalue = Convert.ToDouble(oIStudy.Parameter.GetValue("BuyLevel"));
                            double secondBSvalue = Convert.ToDouble(oIStudy.Parameter.GetValue("SellLevel"));
                            Line levelLine = null;
                            // Each level line is drawn only when its value lies strictly inside
                            // the visible range; with areaMin 0, areaMax 100, height 200 and a
                            // BuyLevel of 30 the line sits at y = 200 - 30 * 2 = 140.
                            if (firstBSvalue < areaMax)
                            {
                                if (firstBSvalue > areaMin)
                                {
                                    double firstIndiPoint = firstBSvalue - areaMin;
                                    double drawLocation1 = dataMax - firstIndiPoint * areaPerPoint;
                                    levelLine = new Line();
                                    levelLine.X1 = 0;
                                    levelLine.X2 = canvas.ActualWidth;
                                    levelLine.StrokeDashArray = new DoubleCollection() { 2 };
                                    levelLine.Stroke = Brushes.Gray;
                                    levelLine.Y1 = levelLine.Y2 = drawLocation1;
                                    canvas.Children.Add(levelLine);
                                }
                            }
                            if (secondBSvalue < areaMax)
                            {
                                if (secondBSvalue > areaMin)
                                {
                                    double secondIndiPoint = secondBSvalue - areaMin;
                                    double drawLocation2 = dataMax - secondIndiPoint * areaPerPoint;
                                    levelLine = new Line();
                                    levelLine.X1 = 0;
                                    levelLine.X2 = canvas.ActualWidth;
                                    levelLine.StrokeDashArray = new DoubleCollection() { 2 };
                                    levelLine.Stroke = Brushes.Gray;
                                    levelLine.Y1 = levelLine.Y2 = drawLocation2;
                                    canvas.Children.Add(levelLine);
                                }
                            }
                        }
                        break;
                    }
                case Constants.StudyType.Price:
                    {
                        canvas = canvasInfo.ChartCanvas;
                        isLogScale = canvasInfo.isLog;
                        dataMin = 0;
                        dataMax = canvas.ActualHeight;
                        double diffPoints = Math.Abs(areaMax - areaMin);
                        // Unlike the other branch, the pixel height is kept in the drawingArea
                        // field, because DrawLabels, AddTick and UpdateTick need it for the log
                        // scale.
                        drawingArea = Math.Abs(dataMax - dataMin);
                        //Factor to multiply the data with
                        areaPerPoint = drawingArea / diffPoints;
                        this.tickSpace = tickSpace;

                        foreach (KeyValuePair<string, List<ResultData>> ele in oIStudy.ResultData)
                        {
                            // No colour is passed here: PlotPrice colours the line from the sign
                            // of PercentageChange.
                            PlotPrice(ele.Key, (Polyline)DicPlottedLines[ele.Key].First(), ele.Value, startRecord, endRecord);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Method to draw Fundamental Results.
        /// DrawFundamentals supports only single line.
        /// </summary>
        public void DrawFundamentalChart(IStudy oIStudy, cCanvasInfo canvasInfo, double tickSpace, int startRecord, int endRecord)
        {
            try
            {
            ellipse = canvasInfo.ellipse;
            elps = canvasInfo.elps;
            elps.Height = 5;
            elps.Width = 5;
            this.tickSpace = tickSpace;
            // Only the study named Growthrate is drawn; for any other name the method just
            // prepares the marker and tick spacing.
            switch (oIStudy.StudyName)
            {
                case "Growthrate":
                    {
                        canvas = canvasInfo.ChartCanvas;
                        isLogScale = canvasInfo.isLog;
                        dataMin = 0;
                        dataMax = canvas.ActualHeight;
                        double diffPoints = Math.Abs(areaMax - areaMin);
                        double plotArea = Math.Abs(dataMax - dataMin);

                        //Factor to multiply the data with
                        areaPerPoint = plotArea / diffPoints;
                        this.tickSpace = tickSpace;

                        //Create polyLine
                        Polyline polyline = PlotFundamental(oIStudy.ResultData[oIStudy.ResultData.Keys.First()], startRecord, endRecord, canvasInfo.elps);
                        // Replaces the list content under the study name with the new line, so
                        // DicPlottedLines must hold an entry under that name; a missing entry
                        // throws KeyNotFoundException, which the catch below reports. When no
                        // record falls in the window, PlotFundamental returns null and null is
                        // what gets stored.
                        DicPlottedLines[oIStudy.StudyName].Clear();
                        DicPlottedLines[oIStudy.StudyName].Add(polyline);
                    }

                    break;
            }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }
        
        /// <summary>
        /// Method to draw labels.
        /// labels will draw based on the current (chartareamax - chartareamin/number_of_labels_to_draw)
        /// and alignments (left, right).
        /// </summary>
        public void DrawLabels(IStudy oIStudy, Canvas cnvsLeft, Canvas cnvsRight, double topHeight, cCanvasInfo canvasInfo, int startRecord, int endRecord)
        {
            Visibility leftMargin = canvasInfo.CanvasLeftLabelViewability;
            Visibility rightMargin = canvasInfo.CanvasRightLabelViewability;
            Brush lblForeColor = canvasInfo.LabelsColor;
            Brush foreColor = canvasInfo.XaxisColor;
            Brush yAxisLineStrokeColor = canvasInfo.YAxisLineStrokeColor;
            // Log spacing of labels is used only when the study is Price and the canvas is in log
            // mode; every other study gets linear spacing.
            Boolean IsPlotLogScale = (oIStudy.Study == Constants.StudyType.Price ? true : false);

            //clear
            lstDrawLabelHeights.Clear();
            
            if (oIStudy.ResultData == null || oIStudy.ResultData.Count < 1)
                return;

            try
            {
                int no = 0;
                foreach (KeyValuePair<string, List<ResultData>> ele in oIStudy.ResultData)
                {
                    // The counter no stops the loop after the first non-empty series has been
                    // labelled. It is incremented only at the end of the inner try, so a series
                    // whose end labels throw lets the next non-empty series be labelled as well.
                    if (ele.Value.Count >= 1 && no <= 0)
                    {
                        Line hGridLine = null;
                        TextBlock labelText = null;
                        double drawValue = 0;
                        double locationRight = 0;
                        double lblLocationRight = 0;
                        double locationText = 0;

                        drawLocation = canvasInfo.GetCanvasDrawingLocation(topHeight);
                        // This is the chart canvas height, since dataMin is 0 and dataMax the
                        // height.
                        double dataCondidtate = Math.Abs(dataMin - dataMax);

                        // The cast truncates the height before dividing; for instance a height of
                        // 300 and a constant of 50 give count 6, so labels sit 50 pixels apart. A
                        // canvas shorter than the constant gives 0, which is raised to 1.
                        int count = (int)dataCondidtate / Pelralix.TradeTiger.Global.WPFChartConstants.NoofLabelCalulateValue;
                        count = count < 1 ? 1 : count;

                        double condition = dataCondidtate / count;

                        // Value step per label: with areaMin 0, areaMax 120 and count 6 each label
                        // is 20 above the one below.
                        double diffPoints = Math.Abs(this.areaMax - this.areaMin) / count;
                        // For the log scale the range is taken in decades: areaMin 10 and areaMax
                        // 1000 give min 1 and max 3, so with drawingArea 200 each decade spans 100
                        // pixels and a label of 100 sits 100 pixels above drawLocation.
                        double max = IsPlotLogScale && isLogScale ? Math.Log10(this.areaMax) : this.areaMax;
                        double min = IsPlotLogScale && isLogScale ? Math.Log10(this.areaMin) : this.areaMin;
                        // Log10 of zero or a negative number is not finite, so the lower bound is
                        // pinned to 0 whenever areaMin is not positive; this also overrides the
                        // linear bound, though only the log formula reads it.
                        if (this.areaMin <= 0) {
                            min = 0;
                        }
                        double diffPointsyAxisChart = Math.Abs(max - min);
                        double yAxisChartArea = drawingArea / diffPointsyAxisChart;

                        String locationContent = string.Empty;
                        // Starting at 1 and stopping before count leaves out the labels at the
                        // bottom and top edges, so count 6 draws five labels per margin.
                        for (int i = 1; i < count; i++)
                        {
                            // Adjust with the changed areaMin and areaMax
                            drawValue = Math.Round(this.areaMin + (diffPoints * i), 2);
                            double conditionyAxisChart = IsPlotLogScale && isLogScale ? Math.Log10(drawValue) : drawValue;
                            locationRight = drawLocation - (condition * i);
                            // Log positions are the distance of the value's logarithm above min,
                            // times the pixels per decade.
                            locationRight = IsPlotLogScale && isLogScale ? drawLocation - ((conditionyAxisChart - min) * yAxisChartArea) : locationRight;
                            lstDrawLabelHeights.Add(locationRight);
                            // Zero and negative values are wrapped in parentheses, for example
                            // -1.5 becomes (-1.50) and 0 becomes (0.00); the minus sign is kept.
                            locationContent = drawValue > 0 ? drawValue.ToString("f2") : string.Format("({0})", drawValue.ToString("f2"));
                          
                            labelText = new TextBlock();
                            // Width equal to the margin canvas, so the centred text sits in the
                            // middle of the margin.
                            labelText.Width = cnvsLeft.ActualWidth;
                            labelText.FontWeight = FontWeights.Medium;
                            labelText.TextAlignment = TextAlignment.Center;
                            labelText.FontSize = 11;
                            labelText.Height = 12;
                            labelText.Text = locationContent;
                            labelText.Foreground = lblForeColor;
                            labelText.Visibility = leftMargin;

                            // ActualHeight is read before the new TextBlock has been laid out, so
                            // at this point it is zero and the label's top is placed at the tick
                            // position itself.
                            locationText = locationRight - (labelText.ActualHeight / 2);

                            Canvas.SetLeft(labelText, 0);
                            Canvas.SetTop(labelText, locationText);
                            cnvsLeft.Children.Add(labelText);
                            lstLeftLabels.Add(labelText);

                            hGridLine = new Line();
                            // A 5 pixel tick mark at the inner, right edge of the left margin; the
                            // right margin gets its mark at its left edge.
                            hGridLine.X1 = cnvsLeft.ActualWidth - 5;
                            hGridLine.Y1 = locationRight;
                            hGridLine.X2 = cnvsLeft.ActualWidth;
                            hGridLine.Y2 = locationRight;
                            hGridLine.Stroke = Brushes.Gray;
                            hGridLine.Visibility = leftMargin;
                            hGridLine.StrokeThickness = 2;
                            cnvsLeft.Children.Add(hGridLine);
                            lstLeftMarkLines.Add(hGridLine);

                            #region For Right Margin Labels
                            //Right Margin
                            labelText = new TextBlock();
                            labelText.Width = cnvsRight.ActualWidth;
                            labelText.FontWeight = FontWeights.Medium;
                            labelText.TextAlignment = TextAlignment.Center;
                            labelText.FontSize = 11;
                            labelText.Height = 12;
                            labelText.Text = locationContent;
                            labelText.Foreground = lblForeColor;
                            labelText.Visibility = rightMargin;

                            //set the label location
                            lblLocationRight = locationRight - (labelText.ActualHeight / 2);

                            Canvas.SetLeft(labelText, 0);
                            Canvas.SetTop(labelText, lblLocationRight);
                            cnvsRight.Children.Add(labelText);
                            lstRightLabels.Add(labelText);

                            hGridLine = new Line();
                            hGridLine.X1 = 0;
                            hGridLine.Y1 = locationRight;
                            hGridLine.X2 = 5;
                            hGridLine.Y2 = locationRight;
                            hGridLine.Stroke = Brushes.Gray;
                            hGridLine.Visibility = rightMargin;
                            hGridLine.StrokeThickness = 2;
                            cnvsRight.Children.Add(hGridLine);
                            lstRightMarkLines.Add(hGridLine);

                            #endregion
                        }
                        try
                        {
                            // The start label appears only when the first point's y lies strictly
                            // between 0 and the canvas height, that is inside the plot.
                            if (startPointLocation.Y < dataMax)
                            {
                                if (startPointLocation.Y > dataMin)
                                {
                                    locationContent = Convert.ToDouble(startPointContent) > 0 ? startPointContent : string.Format("({0})", startPointContent);
                                    labelText = new TextBlock();
                                    labelText.Width = cnvsLeft.ActualWidth;
                                    labelText.Height = 12;
                                    labelText.FontWeight = FontWeights.Medium;
                                    labelText.FontSize = 11;
                                    labelText.Text = locationContent;
                                    labelText.Foreground = yAxisLineStrokeColor;
                                    labelText.Background = foreColor;
                                    labelText.Visibility = leftMargin;
                                    labelText.TextAlignment = TextAlignment.Center;
                                    // The margin y is drawLocation minus the canvas height plus
                                    // the point's y; with drawLocation 320, height 300 and a point
                                    // at y 150 the label top is at 170.
                                    locationText = drawLocation - canvas.ActualHeight + startPointLocation.Y - (labelText.ActualHeight / 2);
                                    Canvas.SetLeft(labelText, 0);
                                    Canvas.SetTop(labelText, locationText);
                                    cnvsLeft.Children.Add(labelText);
                                    lstLeftLabels.Add(labelText);
                                }
                            }

                            // The end label goes to the right margin under the same strict bounds,
                            // using the last point.
                            if (endPointLocation.Y < dataMax)
                            {
                                if (endPointLocation.Y > dataMin)
                                {
                                    locationContent = Convert.ToDouble(endPointContent) > 0 ? endPointContent : string.Format("({0})", endPointContent);
                                    labelText = new TextBlock();
                                    labelText.Width = cnvsRight.ActualWidth;//set the label location
                                    labelText.Height = 12;
                                    labelText.FontWeight = FontWeights.Medium;
                                    labelText.FontSize = 11;
                                    labelText.Text = locationContent;
                                    labelText.Foreground = yAxisLineStrokeColor;
                                    labelText.Background = foreColor;
                                    labelText.Visibility = rightMargin;
                                    labelText.TextAlignment = TextAlignment.Center;
                                    locationText = drawLocation - canvas.ActualHeight + endPointLocation.Y - (labelText.ActualHeight / 2);
                                    Canvas.SetLeft(labelText, 0);
                                    Canvas.SetTop(labelText, locationText);
                                    cnvsRight.Children.Add(labelText);
                                    lstRightLabels.Add(labelText);
                                }
                            }
                            no++;

                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }
        
       
        /// <summary>
        /// This method draws buy, sell labels in both y axis for the buystock and sellstock studies
        /// </summary>
        /// <param name="study"></param>
        /// <param name="cnvsLeft"></param>
        /// <param name="cnvsRight"></param>
        /// <param name="lblForeColor"></param>
        /// <param name="leftMargin"></param>
        /// <param name="rightMargin"></param>
        public void DrawBSLabels(IStudy study, Canvas cnvsLeft, Canvas cnvsRight, Brush lblForeColor, Visibility leftMargin, Visibility rightMargin)
        {
            // Runs only for the three Dif studies; it reads areaMin, areaMax, dataMax and
            // areaPerPoint from the last DrawChart and drawLocation from the last DrawLabels, so
            // it must follow both.
            if (study.Study == Constants.StudyType.DifMACD || study.Study == Constants.StudyType.DifRSI || study.Study == Constants.StudyType.DifStochastic)
            {
                double firstBSvalue = Convert.ToDouble(study.Parameter.GetValue("BuyLevel"));
                double secondBSvalue = Convert.ToDouble(study.Parameter.GetValue("SellLevel"));
                
                // Levels on or beyond the visible range get no labels, matching the dashed level
                // lines drawn by DrawChart.
                if (firstBSvalue < areaMax)
                {
                    if (firstBSvalue > areaMin)
                    {
                        double firstIndiPoint = firstBSvalue - areaMin;
                        // Same y as the dashed level line on the chart canvas; with dataMax 200,
                        // areaMin 0, areaPerPoint 2 and a level of 30 this is 140.
                        double drawLocation1 = dataMax - (firstIndiPoint * areaPerPoint);
                        // The text is the stored first value of the series, and the right margin
                        // label below shows the stored last value.
                        TextBlock labelText = new TextBlock()
                        {
                            Height = 12,
                            FontWeight = FontWeights.Medium,
                            FontSize = 10,
                            Text = startPointContent,
                            Foreground = lblForeColor,
                            Visibility = leftMargin,
                            TextAlignment = TextAlignment.Center
                        };
                        Canvas.SetLeft(labelText, 0);
                        // The margin y is drawLocation minus the chart y; with drawLocation 320
                        // and a chart y of 140 the label top is at 180.
                        Canvas.SetTop(labelText, drawLocation - drawLocation1 - (labelText.ActualHeight / 2));
                        cnvsLeft.Children.Add(labelText);
                        lstLeftLabels.Add(labelText);
                        //Draw leftmargin line
                        Line line = new Line()
                        {
                            X1 = cnvsLeft.ActualWidth - 3,
                            Y1 = drawLocation - drawLocation1,
                            X2 = cnvsLeft.ActualWidth,
                            Y2 = drawLocation - drawLocation1,
                            Stroke = Brushes.Gray,
                            Visibility = leftMargin
                        };
                        cnvsLeft.Children.Add(line);
                        lstLeftMarkLines.Add(line);
                        // For right margin
                        TextBlock labelText1 = new TextBlock()
                        {
                            Height = 12,
                            FontWeight = FontWeights.Medium,
                            FontSize = 10,
                            Text = endPointContent,
                            Foreground = lblForeColor,
                            Visibility = rightMargin,
                            TextAlignment = TextAlignment.Center
                        };
                        // The right margin label is offset 5 pixels from the left edge, clear of
                        // its 3 pixel mark.
                        Canvas.SetLeft(labelText1, 5);
                        Canvas.SetTop(labelText1, drawLocation - drawLocation1 - (labelText1.ActualHeight / 2));
                        cnvsRight.Children.Add(labelText1);
                        lstRightLabels.Add(labelText1);
                        Line line1 = new Line()
                        {
                            X1 = 0,
                            Y1 = drawLocation - drawLocation1,
                            X2 = 3,
                            Y2 = drawLocation - drawLocation1,
                            Stroke = Brushes.Gray,
                            Visibility = rightMargin
                        };
                        cnvsRight.Children.Add(line1);
                        lstRightMarkLines.Add(line1);
                    }
                }
                // The sell level repeats the same steps with its own position.
                if (secondBSvalue < areaMax)
                {
                    if (secondBSvalue > areaMin)
                    {
                        double secondIndiPoint = secondBSvalue - areaMin;
                        double drawLocation2 = dataMax - (secondIndiPoint * areaPerPoint);
                        TextBlock labelText = new TextBlock()
                        {
                            Height = 12,
                            FontWeight = FontWeights.Medium,
                            FontSize = 10,
                            Text = startPointContent,
                            Foreground = lblForeColor,
                            Visibility = leftMargin,
                            TextAlignment = TextAlignment.Center
                        };
                        Canvas.SetLeft(labelText, 0);
                        Canvas.SetTop(labelText, drawLocation - drawLocation2 - (labelText.ActualHeight / 2));
                        cnvsLeft.Children.Add(labelText);
                        lstLeftLabels.Add(labelText);
                        //Draw margin line
                        Line line = new Line()
                        {
                            X1 = cnvsLeft.ActualWidth - 3,
                            Y1 = drawLocation - drawLocation2,
                            X2 = cnvsLeft.ActualWidth,
                            Y2 = drawLocation - drawLocation2,
                            Stroke = Brushes.Gray,
                            Visibility = leftMargin
                        };
                        cnvsLeft.Children.Add(line);
                        lstLeftMarkLines.Add(line);
                        //For right margin
                        TextBlock labelText1 = new TextBlock()
                        {
                            Height = 12,
                            FontWeight = FontWeights.Medium,
                            FontSize = 10,
                            Text = endPointContent,
                            Foreground = lblForeColor,
                            Visibility = rightMargin,
                            TextAlignment = TextAlignment.Center
                        };
                        Canvas.SetLeft(labelText1, 5);
                        Canvas.SetTop(labelText1, drawLocation - drawLocation2 - (labelText1.ActualHeight / 2));
                        cnvsRight.Children.Add(labelText1);
                        lstRightLabels.Add(labelText1);
                        Line line1 = new Line()
                        {
                            X1 = 0,
                            Y1 = drawLocation - drawLocation2,
                            X2 = 3,
                            Y2 = drawLocation - drawLocation2,
                            Stroke = Brushes.Gray,
                            Visibility = rightMargin
                        };
                        cnvsRight.Children.Add(line1);
                        lstRightMarkLines.Add(line1);
                    }
                }
            }
        }

        /// <summary>
        /// Creates polyline for fundamental data.
        /// </summary>
        /// <param name="lstResultData"></param>
        /// <param name="startRecord"></param>
        /// <param name="endRecord"></param>
        /// <param name="ellipse"></param>
        /// <returns></returns>
        public Polyline PlotFundamental(List<ResultData> lstResultData, int startRecord, int endRecord, Ellipse ellipse)
        {
            try
            {
                // The visible window is Index in (startRecord, endRecord + 1]. For example,
                // start 10 and end 19 keep dates 11 to 20.
                var lstData = lstResultData.Where(r => r.Index > startRecord && r.Index <= endRecord + 1).ToList();

                if ((lstData == null) || (lstData.Count < 1))
                {
                        return null;
                }

                // The new line is black and separate from the Polyline made in the constructor;
                // the caller stores it in DicPlottedLines.
                Polyline polyLine = new Polyline();
                polyLine.Stroke = Brushes.Black;
                // Points sit at slot centres: the first at half a tick, then one tick apart, so a
                // tick of 8 gives x 4, 12, 20 and so on.
                double x = tickSpace / 2;
                
                lstData.ForEach(t =>
                {
                    // y = dataMax - (value - areaMin) * areaPerPoint; with dataMax 300, areaMin 20
                    // and areaPerPoint 5 a value of 50 is at 150.
                    Point p = new Point(x, dataMax - ((t.Result - areaMin) * areaPerPoint));
                    polyLine.Points.Add(p);
                    // Overwritten on every point, so after the loop these hold the last visible
                    // value and its position.
                    endPointContent = t.Result.ToString("f2");
                    endPointLocation = p;
                    x += tickSpace;
                });
                canvas.Children.Add(polyLine);
                // The marker is added after the line, so it is drawn above it.
                canvas.Children.Add(ellipse);

                return polyLine;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
                return null;
            }
        }

        /// <summary>
        /// It builds the polyline depending on the available data. 
        /// The line is drawn based on the currently visible readings from the total readings.
        /// Handles Price indicator.
        /// </summary>
        /// <param name="lstResult"></param>
        public void PlotPrice(String key,Polyline polyLine, List<ResultData> lstResult, int startRecord, int endRecord)
        {
            try
            {
                // Same visible window as PlotFundamental: Index greater than startRecord and at
                // most endRecord + 1.
                var lstData = lstResult.Where(r => r.Index > startRecord && r.Index <= endRecord +1).ToList();
                if ((lstData == null) || (lstData.Count < 1))
                {
                    return;
                }

                // A baseline point at the bottom left opens the shape and a matching baseline
                // point after the loop closes it, so with Fill set the polygon covers the area
                // under the price line.
                polyLine.Points.Add(new Point(0, dataMax));
                double x = tickSpace / 2;
                // The log scale works on Log10 of prices; with areaMin 10, areaMax 1000 and
                // drawingArea 200 the scale is 100 pixels per decade and a price of 100 is drawn
                // at dataMax - 100.
                double chartMin = isLogScale ? Math.Log10(areaMin) : areaMin;
                double chartMax = isLogScale ? Math.Log10(areaMax) : areaMax;
                // With a zero or negative lower bound Log10 would not be finite, so the bottom is
                // set to 0, in both scales.
                if (areaMin <= 0) {
                    chartMin = 0;
                }
                double chartDiffPoints = Math.Abs(chartMax - chartMin);
                double chartAreaPerPoint = drawingArea / chartDiffPoints;
                // The start and end texts come from the first and last entries of the whole list,
                // not of the visible window, and both positions are computed before x advances, so
                // both use x = tickSpace / 2.
                double value = isLogScale ? Math.Log10(lstResult.First().Result) : lstResult.First().Result;
                startPointContent = lstResult.First().Result.ToString("f2");
                startPointLocation = new Point(x, dataMax - ((value - chartMin) * chartAreaPerPoint));
                value = isLogScale ? Math.Log10(lstResult.Last().Result) : lstResult.Last().Result;
                endPointContent = lstResult.Last().Result.ToString("f2");
                endPointLocation = new Point(x, dataMax - ((value - chartMin) * chartAreaPerPoint));
                prevColor = this.UpColor;
                lstData.ForEach(svCasVCV =>
                {
                    // Each visible price, in log form when log scale is on, maps to one point per
                    // tick slot.
                    double dataLog = isLogScale ? Math.Log10(svCasVCV.Result) : svCasVCV.Result;
                    Point p = new Point(x, dataMax - ((dataLog - chartMin) * chartAreaPerPoint));
                    polyLine.Points.Add(p);
                    x = x + tickSpace;
                });

                // Keeps this line so AssignColor can recolour it when the percentage change is
                // updated later.
                this.RefPolyLine = polyLine;

                // Outline and fill take the same brush, chosen from the sign of PercentageChange,
                // with zero counting as down.
                if (polyLine.Points.Count > 1)
                {
                    if (PercentageChange > 0)
                    {
                        polyLine.Stroke = polyLine.Fill = this.UpColor;
                    }
                    else
                    {
                        polyLine.Stroke = polyLine.Fill = this.DownColor;
                    }
                }

                // x has already advanced past the last point, so x - tickSpace is the last point's
                // x and the closing point drops straight down from it to the bottom.
                polyLine.Points.Add(new Point(x - tickSpace, dataMax));
                canvas.Children.Add(polyLine);
                // Removing and re-adding the marker puts it at the end of the canvas children, so
                // it is drawn over the line just added and appears in the collection once.
                canvas.Children.Remove(elps);
                canvas.Children.Add(elps);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Stores the new change so later PlotPrice, AddTick and UpdateTick calls pick the same
        /// colour, then recolours the price line kept by PlotPrice, if any.
        /// </summary>
        public void AssignColor(double pChange)
        {
            try
            {
                PercentageChange = pChange;
				// Dispatcher.CurrentDispatcher belongs to the calling thread, so the recolouring
				// runs synchronously on that thread.
				Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate(){
                if (this.RefPolyLine!=null)
                {
                    // As in the other methods, a change of zero or below gives DownColor.
                    if (pChange > 0)
                    {
                        this.RefPolyLine.Stroke = this.RefPolyLine.Fill = this.UpColor;
                    }
                    else
                    {
                        this.RefPolyLine.Stroke = this.RefPolyLine.Fill = this.DownColor;
                    }

                }
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Draws one oscillator series on a linear scale, starting at the later of the window start
        /// and the first record the series has, so a series that begins late lines up with the
        /// records it belongs to.
        /// </summary>
        public void PlotStudy(String key, Polyline polyLine, List<ResultData> lstResult, int startRecord, int endRecord, Brush color)
        {
            try
            {
                polyLine.Stroke = color;
                // first is the Index just before the series' first record, so the filter below
                // starts at that record when it lies inside the window.
                int first = lstResult.First().Index - 1;
                int startIndex = 0;
                if (startRecord >= first)
                {
                    startIndex = startRecord;
                }
                else
                {
                    startIndex = first;
                }
                // Keeps records with Index in (startIndex, endRecord + 1].
                var lstData = lstResult.Where(r => r.Index > startIndex && r.Index <= endRecord +1).ToList();

                if ((lstData == null) || (lstData.Count < 1))
                {
                    return;
                }

                // For example, startRecord 10 and a first Index of 15 give startIndex 14 and x
                // = 5 * tickSpace - tickSpace / 2, which is the centre of the fifth visible slot,
                // where record 15 falls. When the series covers the window, x is half a tick.
                double x = (startIndex - startRecord + 1) * tickSpace - tickSpace / 2;

                // Start values come from the first entry of the whole series, placed at the x of
                // the first plotted point.
                startPointContent = lstResult.First().Result.ToString("f2");
                startPointLocation = new Point(x, dataMax - ((lstResult.First().Result - areaMin) * areaPerPoint));

                lstData.ForEach(svCasVCV =>
                {
                    Point p = new Point(x, dataMax - ((svCasVCV.Result - areaMin) * areaPerPoint));
                    polyLine.Points.Add(p);
                    x = x + tickSpace;
                });

                // After the loop x is one tick beyond the last plotted point, so the stored end
                // position lies one slot to the right of that point.
                endPointContent = lstResult.Last().Result.ToString("f2");
                endPointLocation = new Point(x, dataMax - ((lstResult.Last().Result - areaMin) * areaPerPoint));

                // Unlike PlotPrice, no baseline points are added, so this line stays open and is
                // not filled.
                canvas.Children.Add(polyLine);
                canvas.Children.Remove(elps);
                canvas.Children.Add(elps);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Extends each filled line with a point for the newest value at the slot of Index
        /// endRecord + 1; for unfilled lines it only updates the stored end point.
        /// </summary>
        public void AddTick(IStudy study, Canvas canvas, double tickSpace, int startRecord, int endRecord)
        {
            try
            {

                // A window less than one record wide returns without any change.
                if ((endRecord - startRecord) < 1)
                {
                    return;
                }


                double x = 0;
                Polyline polyline = null;
                foreach (KeyValuePair<string, List<ResultData>> ele in study.ResultData)
                {
                    polyline = DicPlottedLines[ele.Key].First() as Polyline;
                    // The last visible record sits in slot endRecord - startRecord; with
                    // startRecord 10, endRecord 19 and a tick of 8, x = 9 * 8 + 4 = 76. The stored
                    // tickSpace from the last draw is used here.
                    x = (endRecord - startRecord) * this.tickSpace + this.tickSpace / 2;
                    bool stockPrice = (study.Study == Constants.StudyType.Price ? true : false);
                    // Log scaling applies only to Price, and as in PlotPrice the bottom drops to 0
                    // when areaMin is not positive, whichever scale is in use.
                    double chartMin = isLogScale && stockPrice ? Math.Log10(areaMin) : areaMin;
                    double chartMax = isLogScale && stockPrice ? Math.Log10(areaMax) : areaMax;
                    if (areaMin <= 0) {
                        chartMin = 0;
                    }
                    double chartDiffPoints = Math.Abs(chartMax - chartMin);
                    // drawingArea holds the value set by the Price branch of DrawChart.
                    double yAxisChartArea = drawingArea / chartDiffPoints;
                    // The newest value is taken as the last entry of the series.
                    double conditionyAxisChart = isLogScale && stockPrice ? Math.Log10(ele.Value.Last().Result) : ele.Value.Last().Result;
                    Point tickPoint = new Point(x, dataMax - ((conditionyAxisChart - chartMin) * yAxisChartArea));
                    if (this.Fill)
                    {
                        // Removes the closing baseline point left by PlotPrice or a previous
                        // AddTick before the new value and a fresh baseline point are appended, so
                        // the shape stays closed; a line of one point keeps it.
                        if (polyline.Points.Count > 1)
                        {
                            polyline.Points.RemoveAt(polyline.Points.Count - 1);
                        }

                        // Colour is refreshed from PercentageChange, with zero meaning down.
                        if (PercentageChange > 0)
                        {
                            polyline.Stroke = polyline.Fill = UpColor;
                        }
                        else
                        {
                            polyline.Stroke = polyline.Fill = DownColor;
                        }
                        polyline.Points.Add(tickPoint);
                        polyline.Points.Add(new Point(x, dataMax));
                    }
                    // Updated for filled and unfilled lines alike, so the end labels drawn next
                    // follow the newest value.
                    endPointLocation = tickPoint;
                    endPointContent = ele.Value.Last().Result.ToString("f2");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Rewrites the newest point in place instead of adding one, for when the latest record's
        /// value changes.
        /// </summary>
        public void UpdateTick(IStudy study, Canvas canvas, double tickSpace, int startRecord,
                                    int endRecord)
        {
            try
            {
                if ((endRecord - startRecord) < 1)
                {
                    return;
                }
                double x = 0;
                Polyline polyline = null;
                int countNumber = 0;
                foreach (KeyValuePair<string, List<ResultData>> ele in study.ResultData)
                {
                    polyline = (Polyline)DicPlottedLines[ele.Key].First();
                    // Same slot as AddTick; here the half tick comes from the tickSpace argument
                    // while the whole ticks use the stored value.
                    x = (endRecord - startRecord) * this.tickSpace + tickSpace / 2;
                    bool stockPrice =(study.Study == Constants.StudyType.Price ? true : false);
                    double chartMin = isLogScale && stockPrice ? Math.Log10(areaMin) : areaMin;
                    double chartMax = isLogScale && stockPrice ? Math.Log10(areaMax) : areaMax;
                    if (areaMin <= 0) {
                        chartMin = 0;
                    }
                    double chartDiffPoints = Math.Abs(chartMax - chartMin);
                    double yAxisChartArea = drawingArea / chartDiffPoints;
                    double conditionyAxisChart = isLogScale && stockPrice ? Math.Log10(ele.Value.Last().Result) : ele.Value.Last().Result;
                    Point tickPoint = new Point(x, dataMax - ((conditionyAxisChart - chartMin) * yAxisChartArea));
                    if (this.Fill)
                    {
                        // In fill mode the last two points are the newest value and its baseline
                        // point, so both go; the line needs at least two points, otherwise
                        // RemoveAt throws ArgumentOutOfRangeException, which the catch reports.
                        polyline.Points.RemoveAt(polyline.Points.Count - 1);
                        polyline.Points.RemoveAt(polyline.Points.Count - 1);

                        if (PercentageChange > 0)
                        {
                            polyline.Stroke = polyline.Fill = UpColor;
                        }
                        else
                        {
                            polyline.Stroke = polyline.Fill = DownColor;
                        }
                    }
                    else
                    {
                        // Without fill only the newest value point is removed.
                        polyline.Points.RemoveAt(polyline.Points.Count - 1);
                    }
                    polyline.Points.Add(tickPoint);
                    // The baseline point is added back after the new value so the filled shape
                    // closes below it.
                    if (this.Fill)
                    {
                        polyline.Points.Add(new Point(x, dataMax));
                    }
                    countNumber++;
                    endPointLocation = tickPoint;
                    endPointContent = ele.Value.Last().Result.ToString("f2");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(MethodInfo.GetCurrentMethod(), ex);
            }
        }
        #endregion
    }
}
