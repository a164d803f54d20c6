/*
 * Draws a price chart for a window of Chartdata on a WPF canvas and hit-tests mouse positions
 * against the chart's markers. Each OnRender pass runs in a fixed order. PriceDrawing sets the
 * padded price range, CanvasDrawing measures that range to lay out the price, Y-axis and X-axis
 * rectangles, PriceInterval sets the column width, and PriceGridRendring sets the two scale
 * factors that ConvertyaxisToPoint needs. DrawPriceLine then collects the visible items that carry
 * technical or fundamental records, and OnRender places icons and trend lines on them. ZoomIn and
 * ZoomOut move StartRecord and request a redraw, while the mouse methods reuse the last pass's
 * scale to map points back to items and fill shared tooltip and cross-hair state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class ChartCanvas : Canvas
    {
        /// <summary>
        /// Turns a DateTime into the same digits as a GraphDataItem's integer Date, so records are
        /// matched to chart items by comparing the two strings.
        /// </summary>
        private const string DateKeyFormat = "yyyyMMdd";
        private const string LevelFormat = "0.00";
        /// <summary>
        /// Pack URIs of the marker icons, resolved against the application's own resources.
        /// </summary>
        private const string IconDownCircle = "pack://application:,,,/Images/downcircle.png";
        private const string IconHighLight = "pack://application:,,,/Images/hlight.png";
        private const string IconHigh = "pack://application:,,,/Images/bhigh.png";
        private const string IconDefault = "pack://application:,,,/Images/default.png";
        private const string IconTechSell = "pack://application:,,,/Images/techsell.png";

        /// <summary>
        /// Horizontal pixels per data item. PriceInterval recomputes it each render, and item i is
        /// centred at _widthofeachData * (i + 1).
        /// </summary>
        private double _widthofeachData;
        private XInterval _interval;
        /// <summary>
        /// Price span (max minus min) of the padded range. PriceGridRendring divides it by ten into
        /// _areaheight1.
        /// </summary>
        private double _areaheight;
        private double _maxValue;
        private double _minValue;
        /// <summary>
        /// One tenth of the price area height in pixels. It is paired with _areaheight1, one tenth
        /// of the price span, so ConvertyaxisToPoint can scale prices. Both keep the previous
        /// pass's values until PriceGridRendring runs again.
        /// </summary>
        private double _priceInterval;
        private double _areaheight1;
        private int _Start;
        private int _End;
        private int _Startindex;
        /// <summary>
        /// Last traded price. OnRender draws it as a yellow tag on the Y-axis, and the tooltip
        /// methods use it as the base for percentage differences.
        /// </summary>
        public decimal LTP;
        private List<GraphDataItem> dataPointBuffer;
        private GraphDataType _graphDataType;
        private ChartContainer _parentObj;
        private Rect _recChartArea;
        private Rect _recPriceArea;
        private Rect _recYaxisArea;
        private Rect _recXaxisArea;
        private IndexView activeIndexView;
        private List<TechnicalViewGraph> _lstTechView;

        /// <summary>
        /// Level values read from the active IndexView on CMEToday pages. A zero means the level is
        /// not set, and both the range widening in PriceDrawing and the level drawing methods skip
        /// zeros.
        /// </summary>
        private double buyval;
        private double sellval;
        private double reballmax;
        private double c1val;
        private double c2val;
        private double s1val;
        private double s2val;
        private ToolTipNew _objToolTip;
        private int _Noofcandlesforchart;
        private FundamentalViewGraph ObjfundamentalView;
        private List<GraphDataItem> _charData = new List<GraphDataItem>();
        /// <summary>
        /// Maps a visible item index to "date@time" for the items that get an X-axis caption.
        /// GetAxisTimeInterval fills it and DrawXAxis reads it.
        /// </summary>
        private Dictionary<int, string> DataxAxiscoord = new Dictionary<int, string>();
        /// <summary>
        /// brush2 is green and brush1 red. CrossHairLine changes their opacity, so they belong to
        /// each instance and are not frozen.
        /// </summary>
        SolidColorBrush brush2 = new SolidColorBrush(Color.FromRgb(9, 211, 0));
        SolidColorBrush brush1 = new SolidColorBrush(Color.FromRgb(255, 6, 6));
        private Pen axisPen = new Pen(new SolidColorBrush(Color.FromRgb(141, 141, 141)), 2);
        private Pen tickPen = new Pen(new SolidColorBrush(Color.FromRgb(141, 141, 141)), 1);
        /// <summary>
        /// Smallest visible item count at which ZoomIn still narrows the window. At or below this
        /// count ZoomIn returns false.
        /// </summary>
        private int Noofcandlesforchart = 4;
        /// <summary>
        /// Visible item index to item, for items that have a technical record (LstTechViewInfo) or
        /// a fundamental record (LstFmtalViewInfoN). DrawPriceLine clears and refills them every
        /// pass, and OnRender draws markers from them.
        /// </summary>
        private Dictionary<int, GraphDataItem> LstTechViewInfo = new Dictionary<int, GraphDataItem>();
        private Dictionary<int, GraphDataItem> LstFmtalViewInfoN = new Dictionary<int, GraphDataItem>();
        private List<TechnicalViewGraph> techViewList = new List<TechnicalViewGraph>();
        private List<FundamentalViewGraph> fundamentalViewList = new List<FundamentalViewGraph>();

        public ChartCanvas()
        {
            // The tooltip starts hidden. IsLocationwithin fills ToolTipModel, which supplies the
            // tooltip's content.
            ObjToolTip = new ToolTipNew();
            ObjToolTip.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// These pens are static and shared by every ChartCanvas. The level methods set DashStyle
        /// on greenPen and mypen3Changed, which changes them for all instances. mypen1 and mypen2
        /// are frozen on their first use in DrawPriceLine and cannot be modified afterwards.
        /// </summary>
        private static Pen mypen4 = new Pen(new SolidColorBrush(Color.FromRgb(141, 141, 141)), 1);
        private static Pen mypen1 = new Pen(new SolidColorBrush(Color.FromRgb(255, 6, 6)), 2);
        private static Pen mypen2 = new Pen(new SolidColorBrush(Color.FromRgb(9, 211, 0)), 2);
        private static Pen mypen3 = new Pen(Brushes.White, 1);
        private static Pen mypen3Changed = new Pen(new SolidColorBrush(Color.FromRgb(29, 198, 122)), 1);
        private static Pen greenPen = new Pen(new SolidColorBrush(Color.FromRgb(241, 64, 64)), 1);

        #region Properties
        /// <summary>
        /// StartRecord is the first visible Chartdata index and EndRecord is one past the last.
        /// Databuffer, PriceInterval and the zoom methods all work from this pair.
        /// </summary>
        public int StartRecord
        {
            get { return _Start; }

            set { _Start = value; }
        }

        public int EndRecord
        {
            get { return _End; }

            set { _End = value; }
        }

        public int Startindex
        {
            get { return _Startindex; }

            set { _Startindex = value; }
        }

        /// <summary>
        /// Returns a new copy of the visible window, with EndRecord exclusive. For example,
        /// StartRecord 20 and EndRecord 120 give 100 items. Each read of the property builds a new
        /// list, and GetRange throws if the window runs past the end of Chartdata.
        /// </summary>
        public List<GraphDataItem> Databuffer
        {
            get
            {
                // With no data an empty list is returned, so the callers' loops simply do not run.
                if (_charData.Count > 0)
                {
                    return _charData.GetRange(StartRecord, EndRecord - StartRecord);
                }
                else
                {
                    return new List<GraphDataItem>();
                }
            }
        }
        /// <summary>
        /// Full series that the visible window is cut from. OnRender ends a pass early when it is
        /// null or empty.
        /// </summary>
        public List<GraphDataItem> Chartdata
        {
            get { return _charData; }
            set { _charData = value; }
        }

        internal GraphDataType CharType
        {
            get { return _graphDataType; }
            set { _graphDataType = value; }
        }
        public ChartContainer ParentObj
        {
            get { return _parentObj; }
            set { _parentObj = value; }
        }
        public Rect RecChartArea
        {
            get { return _recChartArea; }
            set { _recChartArea = value; }
        }
        public Rect RecPriceArea
        {
            get { return _recPriceArea; }
            set { _recPriceArea = value; }
        }
        public Rect RecYaxisArea
        {
            get { return _recYaxisArea; }
            set { _recYaxisArea = value; }
        }
        public Rect RecXaxisArea
        {
            get { return _recXaxisArea; }
            set { _recXaxisArea = value; }
        }
        public IndexView ActiveIndexView
        {
            get { return activeIndexView; }
            set { activeIndexView = value; }
        }
        public List<TechnicalViewGraph> LstTechView
        {
            get { return _lstTechView; }
            set { _lstTechView = value; }
        }
        internal ToolTipNew ObjToolTip
        {
            get { return _objToolTip; }
            set { _objToolTip = value; }
        }

        #endregion

        #region ---------------------------------------------------  DRAWING PART -------------------------------------------------
        /// <summary>
        /// Any exception during a pass is logged, and the rest of that pass is skipped.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            Point leftptr = new Point();
            Point leftptr1 = new Point();
            try
            {
                if (ParentObj.CurrentpPageViewType == enumChildPageType.CMEToday)
                {
                    // On a CMEToday page whose first load has not happened yet (CMEDataFirstTime
                    // is zero), the page data is requested. The chart is then emptied, its window
                    // reset and zoom disabled, and the empty Chartdata makes the check below end
                    // this pass.
                    if (StockViewCoreData.Reference.CMEDataFirstTime == 0)
                    {
                        StockViewCoreData.Reference.Loadpagedata(ParentObj, ParentObj.CurrentSelectExpiryDate, false, null);
                        Chartdata.Clear();
                        StartRecord = 0;
                        EndRecord = 0;
                        ParentObj.ZoomControl.IsEnabled = false;
                    }
                }

                if (Chartdata == null || Chartdata.Count == 0)
                    return;
                // Zoom is turned back on as soon as there is data to show.
                ParentObj.ZoomControl.IsEnabled = true;

                // PriceDrawing must come before CanvasDrawing, because CanvasDrawing sizes the
                // Y-axis strip from the width of the formatted _maxValue.
                PriceDrawing();
                CanvasDrawing();
                _areaheight = _maxValue - _minValue;

                // Draws the Y-axis line at the left edge of the Y-axis strip and the X-axis line
                // along the top of the X-axis strip, using the rectangles just computed.
                dc.DrawLine(axisPen, new Point(RecYaxisArea.Left, 0), new Point(RecYaxisArea.Left, RecYaxisArea.Height));
                dc.DrawLine(axisPen, new Point(0, RecXaxisArea.Top), new Point(RecXaxisArea.Width, RecXaxisArea.Top));

                // The column width must be known before the grid, axis captions and price line,
                // all of which place items through ConvertdatatoPoint.
                _widthofeachData = PriceInterval();

                // Besides drawing the grid, this sets _priceInterval and _areaheight1, which
                // ConvertyaxisToPoint uses in every step below.
                PriceGridRendring(dc);
                // Intraday and tick charts get time captions. Every other chart type gets the day
                // and month captions of CandleStickDrawing.
                if (CharType == GraphDataType.Intraday || CharType == GraphDataType.Tick)
                {
                    XIndicatorDrawing(dc);
                }
                else
                {
                    CandleStickDrawing(dc);
                }
                // Also rebuilds the marker dictionaries that are read further down, so it must run
                // before the marker blocks.
                DrawPriceLine(dc);

                FormattedText ftPriceData_new = CreateText(LTP.ToString(Constants.DECIMAL_PLACES), Brushes.Black);

                // The tag is a light yellow box whose top sits 7 pixels above the LTP's Y
                // position, with the text 2 pixels lower, so the tag is roughly centred on the
                // price.
                dc.DrawRectangle(new SolidColorBrush(Color.FromRgb(255, 255, 102)), null, new Rect(_recYaxisArea.Left + 2, ConvertyaxisToPoint((double)LTP) - 7, ftPriceData_new.Width + 5, ftPriceData_new.Height + 5));
                dc.DrawText(ftPriceData_new, new Point(_recYaxisArea.Left + 4, ConvertyaxisToPoint((double)LTP) - 5));

                // Intraday CMEToday charts show the C and S levels. Other CMEToday chart types
                // show the buy, sell and RCB levels.
                if (ParentObj.CurrentpPageViewType == enumChildPageType.CMEToday)
                {
                    if (CharType == GraphDataType.Intraday)
                    {
                        DrawResistanceLines(dc);
                        DrawSupportLines(dc);
                    }
                    else
                    {
                        DrawRcbLines(dc);
                        DrawRcbLevel(dc);
                    }
                }
                else
                {
                    // On other page types every level is cleared, so values loaded for an index
                    // view do not carry over when the page type changes back.
                    c1val = 0;
                    c2val = 0;
                    buyval = 0;
                    sellval = 0;
                    s1val = 0;
                    s2val = 0;
                    reballmax = 0;
                }

                //drawing fundamental markers
                if (ParentObj.CurrentpPageViewType == enumChildPageType.SlowViewCharts)
                {
                    // Draws one icon for each visible item that has a fundamental record, then a
                    // trend line through those items' price points.
                    if (LstFmtalViewInfoN.Count > 0)
                    {
                        List<Point> lst = new List<Point>();
                        foreach (KeyValuePair<int, GraphDataItem> fundamentalItem in LstFmtalViewInfoN)
                        {
                            GraphDataItem dataItem = fundamentalItem.Value;
                            // The icon is anchored at the item's column centre and its price.
                            leftptr = new Point(ConvertdatatoPoint(fundamentalItem.Key), ConvertyaxisToPoint((double)dataItem.Value));
                            lst.Add(leftptr);

                            // Picks the most recent event (the highest Ticks value) on the same
                            // calendar day as the data point. Dates are compared as yyyyMMdd
                            // strings against the integer Date.
                            string importance = fundamentalViewList.Where(f => f.InitDate.ToString(DateKeyFormat) == dataItem.Date.ToString())
                                                                   .OrderByDescending(f => f.Ticks)
                                                                   .FirstOrDefault().BNPData;

                            // The icon follows the BNPData text of the latest same-day record.
                            // Yellow gets the down-circle icon 20 pixels above the point, vHigh
                            // gets the highlight icon and High the high icon 5 pixels below it,
                            // and any other text gets the default icon above. Icons are 15 pixels
                            // wide, so X minus 7 roughly centres them.
                            if (importance == "Yellow" || importance == "yellow")
                            {
                                DrawIcon(dc, IconDownCircle, leftptr.X - 7, leftptr.Y - 20);
                            }
                            else if (importance == "vHigh" || importance == "VHigh")
                            {
                                DrawIcon(dc, IconHighLight, leftptr.X - 7, leftptr.Y + 5);
                            }
                            else if (importance == "High" || importance == "HIGH")
                            {
                                DrawIcon(dc, IconHigh, leftptr.X - 7, leftptr.Y + 5);
                            }
                            else
                            {
                                DrawIcon(dc, IconDefault, leftptr.X - 7, leftptr.Y - 20);
                            }
                        }
                        // The points are passed to DataConvertorClass.DrawTrendLines with a white
                        // brush, in the dictionary's enumeration order.
                        TrendlineUnboundedPoints(dc, lst);
                    }
                }

                //drawing technical markers
                if (ParentObj.CurrentpPageViewType == enumChildPageType.TechnicalView)
                {
                    // Types 1 and 4 get the highlight icon below the point and types 2 and 3 the
                    // sell icon above it. Items of any other type add a point to the trend line
                    // but get no icon.
                    if (LstTechViewInfo.Count > 0)
                    {
                        List<Point> lst1 = new List<Point>();
                        foreach (KeyValuePair<int, GraphDataItem> techItem in LstTechViewInfo)
                        {
                            GraphDataItem dataItem = techItem.Value;
                            if (dataItem != null)
                            {
                                // Uses the same matching as for fundamentals: the record with the
                                // highest Ticks whose InitDate, written as yyyyMMdd, equals the
                                // item's Date.
                                TechnicalViewGraph objTechView = techViewList.Where(t => t.InitDate.ToString(DateKeyFormat) == dataItem.Date.ToString())
                                                                             .OrderByDescending(t => t.Ticks)
                                                                             .FirstOrDefault();
                                leftptr1 = new Point(ConvertdatatoPoint(techItem.Key), ConvertyaxisToPoint((double)dataItem.Value));
                                lst1.Add(leftptr1);

                                if (objTechView.TechViewType == 1 || objTechView.TechViewType == 4)
                                {
                                    DrawIcon(dc, IconHighLight, leftptr1.X - 7, leftptr1.Y + 5);
                                }
                                else if (objTechView.TechViewType == 2 || objTechView.TechViewType == 3)
                                {
                                    DrawIcon(dc, IconTechSell, leftptr1.X - 7, leftptr1.Y - 20);
                                }
                            }
                        }
                        TrendlineUnboundedPoints(dc, lst1);
                    }
                }

                // IsCrossHair is a static ChartContainer flag. TechNicalViewMatchwithinPoint sets
                // it while the mouse is over a technical marker.
                if (ChartContainer.IsCrossHair)
                {
                    CrossHairLine(dc);
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.OnRender : ", ex);
            }
        }
        /// <summary>
        /// Function will calculate the Y point
        /// </summary>
        /// <param name="FloatPoint"></param>
        /// <returns></returns>
        private double ConvertyaxisToPoint(double FloatPoint)
        {
            // Maps a price to a Y pixel, with larger prices nearer the top. The two tenths cancel,
            // giving height minus (price minus min) times height over span. With height 200, min
            // 100 and span 50, price 125 lands at 200 - 25 * 20 / 5 = 100. The result depends on
            // _priceInterval and _areaheight1 from the latest PriceGridRendring call.
            return RecPriceArea.Height - (FloatPoint - _minValue) * _priceInterval / _areaheight1;
        }
        /// <summary>
        /// Function finds the highest and lowest price to be shown on the chart
        /// </summary>
        private void PriceDrawing()
        {
            try
            {
                // Starts from the lowest Low and the highest High in the visible window. On an
                // empty window Aggregate throws, the exception is logged and the previous range is
                // kept.
                _minValue = GetLowestPrice();
                _maxValue = GetHighestPrice();

                // On CMEToday the range is widened so the level lines drawn later fall inside the
                // chart.
                if (ParentObj.CurrentpPageViewType == enumChildPageType.CMEToday)
                {
                    if (ActiveIndexView != null)
                    {
                        // The signal type decides which side of the price the buy, sell and RCB
                        // levels are expected on. It matters only for non-intraday charts.
                        int signalType = StockViewCoreData.Reference.GetSignalType(ActiveIndexView.Symbol);
                        LoadResistanceSupport(ActiveIndexView);
                        LoadBuySellLevels(ActiveIndexView);

                        // For intraday charts the top is raised to the larger S level and the
                        // bottom lowered to the smaller non-zero C level. The same is then done
                        // with the roles swapped, so all four levels fit whichever side they lie
                        // on. Zero levels are ignored when lowering the bottom.
                        if (CharType == GraphDataType.Intraday)
                        {
                            if (s1val > _maxValue || s2val > _maxValue)
                            {
                                _maxValue = s1val > s2val ? s1val : s2val;
                            }

                            // For example, with min 100, c1 95 and c2 0, the first branch is
                            // skipped because c2 is zero, and the second sets min to 95.
                            if (c1val < _minValue || c2val < _minValue)
                            {
                                if (c1val != 0 && c2val != 0)
                                {
                                    _minValue = c1val < c2val ? c1val : c2val;
                                }
                                else if (c1val != 0 && c1val < _minValue)
                                {
                                    _minValue = c1val;
                                }
                                else if (c2val != 0 && c2val < _minValue)
                                {
                                    _minValue = c2val;
                                }
                            }

                            if (c1val > _maxValue || c2val > _maxValue)
                            {
                                _maxValue = c1val > c2val ? c1val : c2val;
                            }

                            if (s1val < _minValue || s2val < _minValue)
                            {
                                if (s1val != 0 && s2val != 0)
                                {
                                    _minValue = s1val < s2val ? s1val : s2val;
                                }
                                else if (s1val != 0 && s1val < _minValue)
                                {
                                    _minValue = s1val;
                                }
                                else if (s2val != 0 && s2val < _minValue)
                                {
                                    _minValue = s2val;
                                }
                            }
                        }
                        else if (signalType == 2 || signalType == 3)
                        {
                            // For types 2 and 3, RCB can raise the top, and the buy and sell
                            // levels lower the bottom.
                            if (reballmax > _maxValue)
                            {
                                _maxValue = reballmax;
                            }
                            if (buyval > 0 && sellval > 0)
                            {
                                if (buyval < _minValue || sellval < _minValue)
                                {
                                    _minValue = buyval > sellval ? sellval : buyval;
                                }
                            }
                            else if (buyval != 0 || sellval != 0)
                            {
                                // When only one of the two levels is set, the other is zero, so
                                // the larger of the pair is the set level. That level becomes the
                                // bottom even if it lies above the current minimum.
                                _minValue = buyval < sellval ? sellval : buyval;
                            }
                        }
                        else if (signalType == 1 || signalType == 4)
                        {
                            // For types 1 and 4, a positive RCB can lower the bottom, and the
                            // larger of buy and sell can raise the top.
                            if (reballmax < _minValue && reballmax > 0)
                            {
                                _minValue = reballmax;
                            }
                            if (buyval > _maxValue || sellval > _maxValue)
                            {
                                _maxValue = buyval < sellval ? sellval : buyval;
                            }
                        }
                    }
                    else
                    {
                        // With no index view the levels are cleared, so the later CMEToday drawing
                        // finds nothing to draw.
                        buyval = 0;
                        sellval = 0;
                        reballmax = 0;
                        s1val = 0;
                        s2val = 0;
                        c1val = 0;
                        c2val = 0;
                    }
                }
                else if (ParentObj.CurrentpPageViewType == enumChildPageType.TechnicalView)
                {
                    // On the technical page the range is widened through local copies, using each
                    // technical view that starts on or after the first visible date.
                    double fMaxValue = _maxValue;
                    double fMinValue = _minValue;

                    for (int i = 0; i < LstTechView.Count; i++)
                    {
                        TechnicalViewGraph objTechView = LstTechView[i];

                        DateTime dt = objTechView.InitDate;
                        // InitDate becomes a yyyyMMdd integer for comparison with the first item's
                        // Date, and views that start earlier are ignored.
                        if (Convert.ToInt32(dt.ToString(DateKeyFormat)) >= Databuffer[0].Date)
                        {
                            // Types 1 and 4 stretch the range up to entry and target and down to
                            // the stop loss. Types 2 and 3 do the reverse, and a zero target is
                            // skipped there so it cannot pull the bottom to zero.
                            if (objTechView.TechViewType == 1 || objTechView.TechViewType == 4)
                            {
                                if (objTechView.Entry > fMaxValue)
                                {
                                    fMaxValue = objTechView.Entry;
                                }
                                if (objTechView.Target > fMaxValue)
                                {
                                    fMaxValue = objTechView.Target;
                                }
                                if (objTechView.StopLoss < fMinValue)
                                {
                                    fMinValue = objTechView.StopLoss;
                                }
                            }
                            else if (objTechView.TechViewType == 2 || objTechView.TechViewType == 3)
                            {
                                if (objTechView.Entry < fMinValue)
                                {
                                    fMinValue = objTechView.Entry;
                                }
                                if (objTechView.Target < fMinValue)
                                {
                                    if (objTechView.Target != 0)
                                    {
                                        fMinValue = objTechView.Target;
                                    }
                                }
                                if (objTechView.StopLoss > fMaxValue)
                                {
                                    fMaxValue = objTechView.StopLoss;
                                }
                            }
                        }
                    }
                    _maxValue = fMaxValue;
                    _minValue = fMinValue;
                }

                // Pads the range by a tenth of its span below and two tenths above, never going
                // below zero. For example, min 100 and max 150 give span 50 and pad 5, so the
                // range becomes 95 to 160 with span 65. Min 3 and max 53 also give pad 5, and the
                // min is clamped to 0.
                _areaheight = _maxValue - _minValue;

                double diff = 10 * _areaheight / 100;

                _minValue = _minValue - diff > 0 ? _minValue - diff : 0;
                _maxValue = _maxValue + diff * 2;

                _areaheight = _maxValue - _minValue;
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.PriceDrawing : ", ex);
            }
        }
        /// <summary>
        /// Reads the resistance (C1, C2) and support (S1, S2) levels of the index view
        /// </summary>
        /// <param name="objIndexView"></param>
        private void LoadResistanceSupport(IndexView objIndexView)
        {
            try
            {
                string[] levels;
                if (!string.IsNullOrEmpty(objIndexView.Resistance))
                {
                    // Levels arrive as "first-second" text. "1200-1250" gives C1 1200 and C2 1250,
                    // "1200" gives C1 1200 and C2 0, and "-1250" gives C1 0 and C2 1250. Three or
                    // more parts set the second value to 0. When a string is null or empty, its
                    // two values keep what they held. Numbers are parsed with the current culture.
                    levels = objIndexView.Resistance.Split(new char[] { '-' });
                    c1val = string.IsNullOrEmpty(levels[0]) ? 0 : Convert.ToDouble(levels[0]);
                    c2val = levels.Length == 2 ? Convert.ToDouble(levels[1]) : 0;
                }
                if (!string.IsNullOrEmpty(objIndexView.Support))
                {
                    levels = objIndexView.Support.Split(new char[] { '-' });
                    s1val = string.IsNullOrEmpty(levels[0]) ? 0 : Convert.ToDouble(levels[0]);
                    s2val = levels.Length == 2 ? Convert.ToDouble(levels[1]) : 0;
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.LoadLevels : ", ex);
            }
        }
        /// <summary>
        /// Reads the buy, sell and RCB levels of the index view
        /// </summary>
        /// <param name="objIndexView"></param>
        private void LoadBuySellLevels(IndexView objIndexView)
        {
            try
            {
                // The levels are copied as they are, and a zero again means the level is not set.
                buyval = objIndexView.BuyLevel;
                sellval = objIndexView.SellLevel;
                reballmax = objIndexView.RcbLevel;
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.LoadLevels : ", ex);
            }
        }
        /// <summary>
        /// Draws the RCB level
        /// </summary>
        /// <param name="dc"></param>
        private void DrawRcbLevel(DrawingContext dc)
        {
            try
            {
                // The dash style is set on the shared static pen on every call, which affects
                // every canvas that uses that pen.
                greenPen.DashStyle = DashStyles.Dash;
                if (reballmax != 0)
                {
                    DrawLevel(dc, greenPen, reballmax, "RCB @ ", Color.FromRgb(241, 64, 64));
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.DrawRcbLevel : ", ex);
            }
        }
        /// <summary>
        /// Draws the buy and sell levels
        /// </summary>
        /// <param name="dc"></param>
        private void DrawRcbLines(DrawingContext dc)
        {
            try
            {
                mypen3Changed.DashStyle = DashStyles.Dash;
                if (buyval != 0)
                {
                    DrawLevel(dc, mypen3Changed, buyval, "Buy @ ", Color.FromRgb(29, 198, 122));
                }
                if (sellval != 0)
                {
                    DrawLevel(dc, mypen3Changed, sellval, "Sell @ ", Color.FromRgb(29, 198, 122));
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.DrawRcbLines : ", ex);
            }
        }
        /// <summary>
        /// Draws the C1 and C2 levels
        /// </summary>
        /// <param name="dc"></param>
        private void DrawResistanceLines(DrawingContext dc)
        {
            try
            {
                greenPen.DashStyle = DashStyles.Dash;
                if (c1val != 0)
                {
                    DrawLevel(dc, greenPen, c1val, "C1 @ ", Color.FromRgb(241, 64, 64));
                }
                if (c2val != 0)
                {
                    DrawLevel(dc, greenPen, c2val, "C2 @ ", Color.FromRgb(241, 64, 64));
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.DrawResistanceLines : ", ex);
            }
        }
        /// <summary>
        /// Draws the S1 and S2 levels
        /// </summary>
        /// <param name="dc"></param>
        private void DrawSupportLines(DrawingContext dc)
        {
            try
            {
                mypen3Changed.DashStyle = DashStyles.Dash;
                if (s1val != 0)
                {
                    DrawLevel(dc, mypen3Changed, s1val, "S1 @ ", Color.FromRgb(29, 198, 122));
                }
                if (s2val != 0)
                {
                    DrawLevel(dc, mypen3Changed, s2val, "S2 @ ", Color.FromRgb(29, 198, 122));
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.DrawSupportLines : ", ex);
            }
        }
        /// <summary>
        /// Draws a horizontal level line with its caption
        /// </summary>
        private void DrawLevel(DrawingContext dc, Pen pen, double level, string caption, Color color)
        {
            // Draws the line from the left edge to the Y-axis and the caption at the left, 2
            // pixels below the line. The value is rounded to two places, so 1234.567 shows as "RCB
            // @ 1234.57".
            double vLevel = ConvertyaxisToPoint(level);
            dc.DrawLine(pen, new Point(0, vLevel), new Point(RecYaxisArea.Left, vLevel));
            dc.DrawText(CreateText(caption + Math.Round(level, 2).ToString(LevelFormat), new SolidColorBrush(color)),
                        new Point(RecPriceArea.Left + 3, vLevel + 2));
        }
        /// <summary>
        /// For Drawing the price grid and price captions
        /// </summary>
        /// <param name="dc"></param>
        private void PriceGridRendring(DrawingContext dc)
        {
            Point leftptr = new Point();
            Point leftptr1 = new Point();
            try
            {
                // Sets the grid step: a tenth of the price area height in pixels and a tenth of
                // the price span in price units. These two fields are the scale that
                // ConvertyaxisToPoint uses.
                _priceInterval = 10 * RecPriceArea.Height / 100;
                _areaheight1 = _areaheight * 10 / 100;
                // Freezing makes axisPen read-only, so none of its properties can be changed after
                // the first render.
                axisPen.Freeze();

                // Draws nine ticks at tenths 1 to 9, each labelled with min plus i tenths of the
                // span. With height 200, min 95 and span 65, the first tick sits at Y 180 with the
                // value 101.5. Each tick mark extends 4 pixels on both sides of the Y-axis line.
                for (int i = 1; i < 10; i++)
                {
                    leftptr = new Point(RecYaxisArea.Left - 4, RecPriceArea.Height - _priceInterval * i);
                    leftptr1 = new Point(RecYaxisArea.Left + 4, RecPriceArea.Height - _priceInterval * i);

                    string priceText = (_areaheight1 * i + _minValue).ToString("f");
                    dc.DrawText(CreateText(priceText, new SolidColorBrush(Color.FromRgb(141, 141, 141))), new Point(leftptr1.X + 2, leftptr1.Y));

                    dc.DrawLine(axisPen, leftptr, leftptr1);
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.PriceGridRendring : ", ex);
            }
        }

        /// <summary>
        /// Draws the time based X-axis
        /// </summary>
        /// <param name="dc"></param>
        private void XIndicatorDrawing(DrawingContext dc)
        {
            try
            {
                if (Databuffer == null)
                {
                    return;
                }
                if (Databuffer.Count == 0)
                {
                    return;
                }
                // The time span of the window sets the caption spacing. GetAxisTimeInterval reads
                // that spacing from _interval, so _interval must be assigned first.
                _interval = GetTimeRange();
                GetAxisTimeInterval();
                DrawXAxis(dc, _interval);
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.XIndicatorDrawing : ", ex);
            }
        }
        /// <summary>
        /// Funtion finds the time range of the data in the buffer
        /// </summary>
        /// <returns></returns>
        private XInterval GetTimeRange()
        {
            // SEC is the result if parsing throws.
            XInterval Interval = XInterval.SEC;
            try
            {
                GraphDataItem FirstData = Databuffer[0];
                GraphDataItem LastData = Databuffer.Last();
                string FirstDataBJU = FirstData.Time;
                string LastDataBJU = LastData.Time;

                // Time is read as HH?mm?ss by fixed positions 0, 3 and 6. Any other layout
                // throws and is logged, leaving the interval at SEC.
                TimeSpan firstTime = new TimeSpan(Convert.ToInt32(FirstDataBJU.Substring(0, 2)), Convert.ToInt32(FirstDataBJU.Substring(3, 2)), Convert.ToInt32(FirstDataBJU.Substring(6, 2)));

                // Both values are times of day, so Days stays 0 unless an hour field reaches 24,
                // and the choice rests on the Minutes component, which ignores whole hours. From
                // 09:15, a last time of 09:55 gives 40 and FIFTEENmin, 09:35 gives 20 and TENMIN,
                // and 09:20 gives 5 and ONEMIN. A last time of 11:20 also gives 5 and ONEMIN.
                // Negative differences are handled the same way.
                TimeSpan interval1Diff = new TimeSpan(Convert.ToInt32(LastDataBJU.Substring(0, 2)), Convert.ToInt32(LastDataBJU.Substring(3, 2)), Convert.ToInt32(LastDataBJU.Substring(6, 2))).Subtract(firstTime);

                if (interval1Diff.Days > 1 || interval1Diff.Days < -1)
                {
                    Interval = XInterval.HOUR;
                }
                else if (interval1Diff.Days == 1 || interval1Diff.Days == -1)
                {
                    Interval = XInterval.FIFTEENmin;
                }
                else if (interval1Diff.Minutes < 60 && interval1Diff.Minutes > 30 || interval1Diff.Minutes > -60 && interval1Diff.Minutes < -30)
                {
                    Interval = XInterval.FIFTEENmin;
                }
                else if (interval1Diff.Minutes <= 30 && interval1Diff.Minutes > 10 || interval1Diff.Minutes >= -30 && interval1Diff.Minutes < -10)
                {
                    Interval = XInterval.TENMIN;
                }
                else if (interval1Diff.Minutes <= 10 && interval1Diff.Minutes > 1 || interval1Diff.Minutes >= -10 && interval1Diff.Minutes < -1)
                {
                    Interval = XInterval.ONEMIN;
                }
                else
                {
                    // Differences whose minute part is 1 or less end up here, including whole
                    // hours with a zero minute part.
                    Interval = XInterval.SEC;
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.GetTimeRange : ", ex);
            }
            return Interval;
        }
        /// <summary>
        /// Function to collect the data indexes that get a caption on the x-axis
        /// </summary>
        private void GetAxisTimeInterval()
        {
            int CurrentHour;
            int PreviousHour = 0;
            int CurrentMinute;
            int PreviousMinute = 0;
            int PreviousDate = 0;
            int CurrentSec;
            int PreviousSec = 0;
            // Rebuilt on each pass, with keys that are indexes into the visible window.
            DataxAxiscoord.Clear();
            List<GraphDataItem> temp = Databuffer.ToList();
            try
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    GraphDataItem dataItem = temp[i];
                    string time = dataItem.Time;
                    CurrentHour = Convert.ToInt32(time.Substring(0, 2));
                    CurrentMinute = Convert.ToInt32(time.Substring(3, 2));
                    CurrentSec = Convert.ToInt32(time.Substring(6, 2));
                    // Caption text is the Date digits, an '@', then the raw time. DrawXAxis splits
                    // them apart again.
                    string coord = dataItem.Date.ToString() + "@" + dataItem.Time;

                    switch (_interval)
                    {
                        // SEC captions items whose second is 0, 20 or 40 and differs from the last
                        // captioned second. PreviousSec starts at 0, so a first item at second 0
                        // gets no caption.
                        case XInterval.SEC:
                            if (CurrentSec != PreviousSec)
                            {
                                if (CurrentSec % 20 == 0)
                                {
                                    PreviousSec = CurrentSec;
                                    DataxAxiscoord.Add(i, coord);
                                }
                            }
                            break;
                        case XInterval.ONEMIN:
                            // The minute modes share one pattern. The first item is captioned and
                            // its minute remembered. PreviousDate starts at 0, so the next item is
                            // captioned through the date branch, as is the first item of each new
                            // date. After that, an item is captioned only when its minute is
                            // exactly one step after the last captioned minute. A gap in the data
                            // therefore stops captions until some later minute lands exactly one
                            // step after the last one.
                            if (PreviousMinute == 0)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousMinute = CurrentMinute;
                            }
                            else if (PreviousDate != dataItem.Date)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousDate = dataItem.Date;
                            }
                            else if (CurrentMinute != PreviousMinute)
                            {
                                // A step here is one minute, or -59 when 59 is followed by 0
                                // across the hour. A remembered minute of 0 makes the first branch
                                // caption the next item as well.
                                if (CurrentMinute - PreviousMinute == 1 || CurrentMinute - PreviousMinute == -59)
                                {
                                    DataxAxiscoord.Add(i, coord);
                                    PreviousMinute = CurrentMinute;
                                }
                            }
                            break;
                        case XInterval.TENMIN:
                            if (PreviousMinute == 0)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousMinute = CurrentMinute;
                            }
                            else if (PreviousDate != dataItem.Date)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousDate = dataItem.Date;
                            }
                            else if (CurrentMinute != PreviousMinute)
                            {
                                // Steps of ten minutes, for example 15, 25 and so on up to 55,
                                // then 05 across the hour (-50).
                                if (CurrentMinute - PreviousMinute == 10 || CurrentMinute - PreviousMinute == -50)
                                {
                                    DataxAxiscoord.Add(i, coord);
                                    PreviousMinute = CurrentMinute;
                                }
                            }
                            break;
                        case XInterval.FIFTEENmin:
                            if (PreviousMinute == 0)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousMinute = CurrentMinute;
                            }
                            else if (PreviousDate != dataItem.Date)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousDate = dataItem.Date;
                            }
                            else if (CurrentMinute != PreviousMinute)
                            {
                                // Steps of fifteen minutes, or -45 across the hour. A step to
                                // minute 00 sets PreviousMinute to 0, so the item after it is
                                // captioned through the first branch.
                                if (CurrentMinute - PreviousMinute == 15 || CurrentMinute - PreviousMinute == -45)
                                {
                                    DataxAxiscoord.Add(i, coord);
                                    PreviousMinute = CurrentMinute;
                                }
                            }
                            break;
                        case XInterval.HOUR:
                            // HOUR captions the first item of each date and each item where the
                            // hour changes.
                            if (PreviousDate != dataItem.Date)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousDate = dataItem.Date;
                                PreviousHour = CurrentHour;
                            }
                            else if (CurrentHour != PreviousHour)
                            {
                                DataxAxiscoord.Add(i, coord);
                                PreviousHour = CurrentHour;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.GetAxisTimeInterval : ", ex);
            }
        }
        /// <summary>
        /// Objective:Function will draw the date and time captions of the X-axis
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="interval"></param>
        private void DrawXAxis(DrawingContext dc, XInterval interval)
        {
            try
            {
                float textEnd = 0;
                double xPos = 0;
                int hour;
                int minute;
                string timeText = string.Empty;
                int prevDay;
                int curDay;
                int prevMonth = 0;
                int curMonth;
                // The dashed tickPen is used for the day separator lines.
                tickPen.DashStyle = DashStyles.Dash;
                if (DataxAxiscoord.Count == 0)
                {
                    return;
                }

                // The first caption is the day and month of the first captioned item, placed at
                // the far left in the lower row. The date digits are read by position as yyyyMMdd,
                // with the month at 4 and the day at 6.
                string[] parts = DataxAxiscoord[DataxAxiscoord.Keys.First()].Split(new char[] { '@' });
                prevDay = Convert.ToInt32(parts[0].Substring(6, 2));
                prevMonth = Convert.ToInt32(parts[0].Substring(4, 2));
                string dateText = prevDay.ToString() + "-" + GetMonthDesc(Convert.ToInt32(parts[0].Substring(4, 2)));
                dc.DrawText(CreateText(dateText, new SolidColorBrush(Color.FromRgb(255, 255, 0))), new Point(xPos, RecXaxisArea.Top + 14));

                foreach (KeyValuePair<int, string> coord in DataxAxiscoord)
                {
                    parts = coord.Value.Split(new char[] { '@' });
                    curDay = Convert.ToInt32(parts[0].Substring(6, 2));
                    curMonth = Convert.ToInt32(parts[0].Substring(4, 2));

                    switch (interval)
                    {
                        case XInterval.SEC:
                            // In SEC mode prevDay follows curDay, so no day separators are drawn
                            // there, and the raw time string is used as the label.
                            prevDay = curDay;
                            timeText = parts[1];
                            break;
                        case XInterval.ONEMIN:
                        case XInterval.TENMIN:
                        case XInterval.HOUR:
                            hour = Convert.ToInt32(parts[1].Substring(0, 2));
                            minute = Convert.ToInt32(parts[1].Substring(3, 2));
                            // Hours and minutes are padded to two digits, so hour 9 and minute 5
                            // give "09:05".
                            timeText = (hour < 10 ? "0" + hour : hour.ToString()) + (minute < 10 ? ":0" : ":") + minute;
                            break;
                        case XInterval.FIFTEENmin:
                            hour = Convert.ToInt32(parts[1].Substring(0, 2));
                            minute = Convert.ToInt32(parts[1].Substring(3, 2));
                            // Minute zero is written as ":00", which is what the general format
                            // below would also give.
                            if (minute == 0)
                            {
                                timeText = (hour < 10 ? "0" + hour : hour.ToString()) + ":00";
                            }
                            else
                            {
                                timeText = (hour < 10 ? "0" + hour : hour.ToString()) + (minute < 10 ? ":0" : ":") + minute;
                            }
                            break;
                        default:
                            return;
                    }

                    xPos = ConvertdatatoPoint(coord.Key);
                    // On a day change, draws the day in the lower row, with the month name if the
                    // month also changed, and a dashed separator from the chart top down to the
                    // X-axis.
                    if (curDay != prevDay)
                    {
                        if (prevMonth != curMonth)
                        {
                            dateText = curDay.ToString() + "-" + GetMonthDesc(curMonth);
                        }
                        else
                        {
                            dateText = curDay.ToString();
                        }
                        dc.DrawText(CreateText(dateText, new SolidColorBrush(Color.FromRgb(255, 255, 0))), new Point(xPos - 3, RecXaxisArea.Top + 14));
                        dc.DrawLine(tickPen, new Point(xPos, RecChartArea.Top), new Point(xPos, RecXaxisArea.Top));
                        prevMonth = curMonth;
                        prevDay = curDay;
                    }
                    // A time label is skipped if it would start before the previous label's right
                    // edge. textEnd moves forward even when the label is then not drawn for lack
                    // of room, so the next label also stays clear of that space.
                    if (!(xPos < textEnd))
                    {
                        textEnd = (float)xPos + (float)CreateText(timeText, new SolidColorBrush(Color.FromRgb(21, 21, 21))).WidthIncludingTrailingWhitespace;
                        if (!string.IsNullOrEmpty(timeText))
                        {
                            FormattedText ftTime = CreateText(timeText, new SolidColorBrush(Color.FromRgb(141, 141, 141)));
                            // Only labels that end inside the price area are drawn, each with a
                            // 3-pixel tick.
                            if (xPos + ftTime.Width < RecPriceArea.Width)
                            {
                                dc.DrawText(ftTime, new Point(xPos - 3, RecXaxisArea.Top + 4));
                                dc.DrawLine(axisPen, new Point(xPos, RecXaxisArea.Top), new Point(xPos, RecXaxisArea.Top + 3));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.DrawXAxis : ", ex);
            }
        }
        /// <summary>
        /// Draws the date based X-axis
        /// </summary>
        /// <param name="dc"></param>
        private void CandleStickDrawing(DrawingContext dc)
        {
            double xPointAlignment;
            double textalignment = 0;
            double prvVal = _widthofeachData;
            int _ithr = -1;
            int intervalhelper = 0;
            int previousDay = 0;
            int Year, Month, Day;
            string time1;
            string timestr;
            try
            {
                List<GraphDataItem> buffer = Databuffer.ToList();
                for (int i = 0; i < buffer.Count; i++)
                {
                    // The date is padded to eight digits and read as yyyyMMdd. TryParse leaves 0
                    // for any part that fails to parse.
                    time1 = buffer[i].Date.ToString().PadLeft(8, '0');
                    xPointAlignment = ConvertdatatoPoint(i);

                    int.TryParse(time1.Substring(0, 4), out Year);
                    int.TryParse(time1.Substring(4, 2), out Month);
                    int.TryParse(time1.Substring(6, 2), out Day);

                    // A new year only records the year and month, so the first month of the window
                    // and of each new year gets no month caption. Later month changes are labelled
                    // whenever columns are wider than half a pixel.
                    if (Year != _ithr)
                    {
                        _ithr = Year;
                        intervalhelper = Month;
                    }
                    else if (Month != intervalhelper && prvVal > 0.5)
                    {
                        timestr = GetMonthDesc(Month);
                        intervalhelper = Month;
                        dc.DrawText(CreateText(timestr, new SolidColorBrush(Color.FromRgb(255, 255, 0))), new Point(xPointAlignment, RecXaxisArea.Top + 14));
                        dc.DrawLine(axisPen, new Point(xPointAlignment, RecXaxisArea.Top), new Point(xPointAlignment, RecXaxisArea.Top + 3));
                    }
                    // A day label goes on the first item of each new day whose X lies past the end
                    // of the previous day label. With narrow columns, several days are skipped
                    // between labels.
                    if (Day != previousDay && xPointAlignment > textalignment)
                    {
                        FormattedText ftDay = CreateText(Day < 10 ? "0" + Day : Day.ToString(), new SolidColorBrush(Color.FromRgb(141, 141, 141)));
                        dc.DrawText(ftDay, new Point(xPointAlignment, RecXaxisArea.Top + 4));
                        textalignment = xPointAlignment + ftDay.Width;
                        previousDay = Day;
                        dc.DrawLine(axisPen, new Point(xPointAlignment, RecXaxisArea.Top), new Point(xPointAlignment, RecXaxisArea.Top + 3));
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.CandleStickDrawing : ", ex);
            }
        }
        #endregion
        /// <summary>
        /// zoom out the chart
        /// </summary>
        /// <returns></returns>
        public bool ZoomOut()
        {
            try
            {
                // Already at the first record, so there is nothing to zoom out to.
                if (StartRecord <= 0)
                {
                    return false;
                }

                // The step is a fifth of the visible count, with a minimum of 5. StartRecord 100
                // and EndRecord 200 move StartRecord to 80, and a StartRecord of 3 is clamped to
                // 0. EndRecord stays put, so the window widens to the left.
                int ival = (EndRecord - StartRecord) * 20 / 100;

                _Noofcandlesforchart = ival < 5 ? 5 : ival;

                StartRecord = StartRecord - _Noofcandlesforchart < 0 ? 0 : StartRecord - _Noofcandlesforchart;

                if ((_charData.Count - StartRecord) > StartRecord)
                {
                    dataPointBuffer = _charData.GetRange(StartRecord, _charData.Count - StartRecord);
                }
                // The redraw picks up the new window through Databuffer.
                this.InvalidateVisual();
                return true;
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.Zoom : ", ex);
            }
            return false;
        }
        /// <summary>
        /// zoom in the chart
        /// </summary>
        /// <returns></returns>
        public bool ZoomIn()
        {
            try
            {
                // A window of four items or fewer is not narrowed any further.
                if ((EndRecord - StartRecord) <= Noofcandlesforchart)
                {
                    return false;
                }

                // StartRecord moves forward by a fifth of the visible count, using integer
                // division, so with at least five items visible the step is at least 1. For
                // example, StartRecord 0 and EndRecord 100 move StartRecord to 20. The move is
                // refused and false returned when fewer than 11 items would remain from the new
                // StartRecord to the end of Chartdata.
                int ival = (EndRecord - StartRecord) * 20 / 100;

                _Noofcandlesforchart = ival < 5 ? 5 : ival;

                if (StartRecord + ival < _charData.Count - 10)
                {
                    StartRecord = StartRecord + ival;
                    dataPointBuffer = _charData.GetRange(StartRecord, _charData.Count - StartRecord);
                    this.InvalidateVisual();
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.Zoom : ", ex);
            }
            return false;
        }
        /// <summary>
        /// Function is to convert month number to string
        /// </summary>
        /// <param name="nMonth"></param>
        /// <returns></returns>
        private static string GetMonthDesc(int nMonth)
        {
            try
            {
                // Months 1 to 12 map to the Constants month names, and any other value returns
                // null. String concatenation treats null as empty, so a date caption then shows
                // only the day and a dash.
                switch (nMonth)
                {
                    case 1:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_JANUARY;
                    case 6:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_JUNE;
                    case 7:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_JULY;
                    case 2:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_FEBUARY;
                    case 3:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_MARCH;
                    case 5:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_MAY;
                    case 4:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_APRIL;
                    case 8:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_AUGUST;
                    case 9:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_SEPTEMBER;
                    case 10:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_OCTOBER;
                    case 11:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_NOVEMBER;
                    case 12:
                        return Constants.PARENT_CMEVIEW_EXPIRYDATE_DECEMBER;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                LogException(null, "ChartCanvas.GetMonthDesc : ", ex);
                return null;
            }
        }
        /// <summary>
        /// Objective Function is Converting DataBuffer Index to Point
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        private double ConvertdatatoPoint(int Index)
        {
            // Index 0 sits one column in from the left. With width 5, index 0 is at X 5 and index
            // 3 at X 20. ConvertdatatoIndex is the inverse of this mapping.
            return _widthofeachData * (Index + 1);
        }
        /// <summary>
        /// Draws the price line and collects the data items that carry technical or fundamental information
        /// </summary>
        /// <param name="dc"></param>
        private void DrawPriceLine(DrawingContext dc)
        {
            Point leftptr = new Point();
            try
            {
                Point rightptr;
                List<GraphDataItem> buffer = Databuffer.ToList();
                mypen1.Freeze();
                mypen2.Freeze();

                // The marker sources are fetched fresh on each pass, and only for the current page
                // type.
                if (ParentObj.CurrentpPageViewType == enumChildPageType.SlowViewCharts)
                {
                    LstFmtalViewInfoN.Clear();
                    fundamentalViewList = StockViewCoreData.Reference.GetFundamentalViewData();
                }
                if (ParentObj.CurrentpPageViewType == enumChildPageType.TechnicalView)
                {
                    LstTechViewInfo.Clear();
                    techViewList = StockViewCoreData.Reference.GetTechnicalViewData(ParentObj.ScripCode);
                }

                // Each segment joins the previous item's point to this one. Screen Y grows
                // downward, so a larger Y on the right means the price fell, and the segment uses
                // the red pen. Rising and flat segments use the green pen.
                for (int i = 0; i < buffer.Count; i++)
                {
                    GraphDataItem dataItem = buffer[i];
                    if (i == 0)
                    {
                        // The first point only starts the line, and its X equals
                        // ConvertdatatoPoint(0).
                        leftptr = new Point(_widthofeachData, ConvertyaxisToPoint((double)dataItem.Value));
                    }
                    else
                    {
                        rightptr = new Point(ConvertdatatoPoint(i), ConvertyaxisToPoint((double)dataItem.Value));
                        if (leftptr.Y < rightptr.Y)
                        {
                            dc.DrawLine(mypen1, leftptr, rightptr);
                        }
                        else
                        {
                            dc.DrawLine(mypen2, leftptr, rightptr);
                        }
                        leftptr = rightptr;
                    }

                    // Each item is matched to its latest same-day record. Technical records must
                    // also belong to the chart's ScripCode, while fundamental records need no
                    // further check.
                    if (ParentObj.CurrentpPageViewType == enumChildPageType.TechnicalView && techViewList != null)
                    {
                        TechnicalViewGraph objTechView = techViewList.Where(t => t.InitDate.ToString(DateKeyFormat) == dataItem.Date.ToString())
                                                                     .OrderByDescending(t => t.Ticks)
                                                                     .FirstOrDefault();
                        if (objTechView != null)
                        {
                            if (ParentObj.ScripCode == objTechView.ScripCode)
                            {
                                LstTechViewInfo.Add(i, dataItem);
                            }
                        }
                    }
                    else if (ParentObj.CurrentpPageViewType == enumChildPageType.SlowViewCharts && fundamentalViewList != null)
                    {
                        FundamentalViewGraph objFunView = fundamentalViewList.Where(f => f.InitDate.ToString(DateKeyFormat) == dataItem.Date.ToString())
                                                                             .OrderByDescending(f => f.Ticks)
                                                                             .FirstOrDefault();
                        if (objFunView != null)
                        {
                            LstFmtalViewInfoN.Add(i, dataItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.DrawPriceLine : ", ex);
            }
        }
        /// <summary>
        /// Objetive Function Draw Trend line
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="points"></param>
        private void TrendlineUnboundedPoints(DrawingContext dc, List<Point> points)
        {
            DataConvertorClass.DrawTrendLines(Brushes.White, dc, points);
        }
        /// <summary>
        /// Draws the target, entry and stop loss zones of the selected technical view
        /// </summary>
        /// <param name="dc"></param>
        internal void CrossHairLine(DrawingContext dc)
        {
            try
            {
                // TechView and CurrentIndRec are static ChartContainer state set by
                // TechNicalViewMatchwithinPoint. The zone is drawn only when the item at that
                // index has a Date equal to the view's InitDate.
                if (ChartContainer.TechView != null)
                {
                    int nCurrentProc = ChartContainer.CurrentIndRec;
                    TechnicalViewGraph techView = ChartContainer.TechView;

                    if (Databuffer[nCurrentProc].Date.ToString() == techView.InitDate.Date.ToString(DateKeyFormat))
                    {
                        // left is the column's left edge, found as its centre minus half the
                        // column width.
                        double left = _widthofeachData * (nCurrentProc + 1) - _widthofeachData / 2;
                        double top;
                        double fullRange;
                        double innerRange;
                        Point p1, p2, p3, p4, p5;
                        Brush labelBrush = new SolidColorBrush(Color.FromRgb(181, 181, 181));

                        FormattedText ftTarget;
                        FormattedText ftEntry;
                        FormattedText ftStopLoss;

                        // For types 1 and 4 the zone top is the target, or the entry when there is
                        // no target. With neither set, nothing is drawn.
                        if (techView.TechViewType == 1 || techView.TechViewType == 4)
                        {
                            if (techView.Target != 0)
                            {
                                top = ConvertyaxisToPoint(techView.Target);
                            }
                            else if (techView.Entry != 0)
                            {
                                top = ConvertyaxisToPoint(techView.Entry);
                            }
                            else
                            {
                                return;
                            }
                            // fullRange runs from target to stop loss and innerRange from target
                            // to entry. Target 110, entry 100 and stop 95 give 15 and 10, and the
                            // lower box drawn later covers entry to stop, which is 5 units.
                            fullRange = techView.Target - techView.StopLoss;
                            innerRange = techView.Target - techView.Entry;

                            // Five points outline the column from the zone top down to the current
                            // item's price. p1 and p2 are the top corners, p3 and p5 the corners
                            // at the price level, and p4 the item's own point in the middle of the
                            // bottom edge.
                            p1 = new Point(left, top);
                            p2 = new Point(left + _widthofeachData, top);
                            p4 = new Point(_widthofeachData * (nCurrentProc + 1), ConvertyaxisToPoint((double)Databuffer[nCurrentProc].Value));
                            p3 = new Point(p2.X, p4.Y);
                            p5 = new Point(p1.X, p4.Y);
                            // The outline box runs fullRange price units down from the top,
                            // converted to pixels with the grid scale.
                            dc.DrawRectangle(null, mypen4, new Rect(left, top, _widthofeachData, fullRange * _priceInterval / _areaheight1));

                            // Green shading covers the top down to the current price. The shape is
                            // then moved down so the red shading covers the current price down to
                            // the stop loss.
                            brush2.Opacity = 0.35;
                            DrawShade(dc, brush2, p1, p2, p3, p4, p5);

                            // The previous shape's bottom edge at the price level becomes the new
                            // top edge.
                            p1 = p5;
                            p2 = p4;
                            p4 = new Point(p3.X, ConvertyaxisToPoint(techView.StopLoss));
                            p5 = new Point(p1.X, p4.Y);

                            brush1.Opacity = 0.35;
                            DrawShade(dc, brush1, p1, p2, p3, p4, p5);

                            // Labels go to the right of the column when all three fit inside the
                            // price area, otherwise to its left.
                            ftTarget = CreateText("T : " + techView.Target.ToString(), labelBrush);
                            ftEntry = CreateText("E : " + techView.Entry.ToString(), labelBrush);
                            ftStopLoss = CreateText("SL : " + techView.StopLoss.ToString(), labelBrush);

                            if (left + _widthofeachData + ftEntry.Width < RecPriceArea.Width
                                && left + _widthofeachData + ftTarget.Width < RecPriceArea.Width
                                && left + _widthofeachData + ftStopLoss.Width < RecPriceArea.Width)
                            {
                                dc.DrawText(ftTarget, new Point(left + (_widthofeachData + 2), top));
                                // The entry label and the lower box start at the entry's Y. The
                                // stop loss label sits (fullRange - innerRange) price units below
                                // the entry.
                                top = ConvertyaxisToPoint(techView.Entry);
                                dc.DrawText(ftEntry, new Point(left + (_widthofeachData + 2), top));
                                dc.DrawText(ftStopLoss, new Point(left + (_widthofeachData + 2), top + (fullRange - innerRange) * _priceInterval / _areaheight1));
                            }
                            else
                            {
                                dc.DrawText(ftTarget, new Point(left - (ftTarget.Width + 2), top));
                                top = ConvertyaxisToPoint(techView.Entry);
                                dc.DrawText(ftEntry, new Point(left - (ftEntry.Width + 2), top));
                                dc.DrawText(ftStopLoss, new Point(left - (ftStopLoss.Width + 2), top + (fullRange - innerRange) * _priceInterval / _areaheight1));
                            }
                            dc.DrawRectangle(null, mypen4, new Rect(left, top, _widthofeachData, (fullRange - innerRange) * _priceInterval / _areaheight1));
                        }
                        else
                        {
                            // For the other types the stop loss is on top, near is the larger of
                            // entry and target, and far is the smaller. Stop 110, entry 100 and
                            // target 90 give near 100, far 90, fullRange 10 and innerRange 10.
                            bool entryIsNear = techView.Entry > techView.Target;
                            float nearValue = entryIsNear ? techView.Entry : techView.Target;
                            float farValue = entryIsNear ? techView.Target : techView.Entry;

                            top = ConvertyaxisToPoint(techView.StopLoss);
                            fullRange = techView.StopLoss - nearValue;
                            innerRange = nearValue - farValue;

                            p1 = new Point(left, top);
                            p2 = new Point(left + _widthofeachData, top);
                            p4 = new Point(_widthofeachData * (nCurrentProc + 1), ConvertyaxisToPoint((double)Databuffer[nCurrentProc].Value));
                            p3 = new Point(p2.X, p4.Y);
                            p5 = new Point(p1.X, p4.Y);
                            // The outer box runs from the stop loss down to the near value.
                            dc.DrawRectangle(null, mypen4, new Rect(left, top, _widthofeachData, fullRange * _priceInterval / _areaheight1));

                            brush2.Opacity = 0.35;
                            brush1.Opacity = 0.35;
                            // Red shading covers the stop loss down to the current price. Green
                            // shading then covers the current price down to the far value, or to
                            // the near value when far is zero.
                            DrawShade(dc, brush1, p1, p2, p3, p4, p5);

                            p1 = p5;
                            p2 = p4;
                            if (farValue != 0)
                            {
                                p4 = new Point(p3.X, ConvertyaxisToPoint(farValue));
                                p5 = new Point(p1.X, p4.Y);
                            }
                            else if (nearValue != 0)
                            {
                                p4 = new Point(p3.X, ConvertyaxisToPoint(nearValue));
                                p5 = new Point(p1.X, p4.Y);
                            }
                            DrawShade(dc, brush2, p1, p2, p3, p4, p5);

                            ftTarget = CreateText("T : " + techView.Target.ToString(), labelBrush);
                            ftEntry = CreateText("E : " + techView.Entry.ToString(), labelBrush);
                            ftStopLoss = CreateText("SL : " + techView.StopLoss.ToString(), labelBrush);
                            FormattedText ftNear = entryIsNear ? ftEntry : ftTarget;
                            FormattedText ftFar = entryIsNear ? ftTarget : ftEntry;

                            // Labels are drawn in the order stop loss, near, far. The inner box
                            // runs innerRange price units down from the near value.
                            if (left + _widthofeachData + ftEntry.Width < RecPriceArea.Width
                                && left + _widthofeachData + ftTarget.Width < RecPriceArea.Width
                                && left + _widthofeachData + ftStopLoss.Width < RecPriceArea.Width)
                            {
                                dc.DrawText(ftStopLoss, new Point(left + (_widthofeachData + 2), top));
                                top = ConvertyaxisToPoint(nearValue);
                                dc.DrawText(ftNear, new Point(left + (_widthofeachData + 2), top));
                                dc.DrawRectangle(null, mypen4, new Rect(left, top, _widthofeachData, innerRange * _priceInterval / _areaheight1));
                                top = ConvertyaxisToPoint(farValue);
                                dc.DrawText(ftFar, new Point(left + (_widthofeachData + 2), top));
                            }
                            else
                            {
                                dc.DrawText(ftStopLoss, new Point(left - (ftStopLoss.Width + 2), top));
                                top = ConvertyaxisToPoint(nearValue);
                                dc.DrawText(ftNear, new Point(left - (ftNear.Width + 2), top));
                                dc.DrawRectangle(null, mypen4, new Rect(left, top, _widthofeachData, innerRange * _priceInterval / _areaheight1));
                                top = ConvertyaxisToPoint(farValue);
                                dc.DrawText(ftFar, new Point(left - (ftFar.Width + 2), top));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.CrossHairLine : ", ex);
            }
        }
        /// <summary>
        /// Fills a closed figure with the given brush
        /// </summary>
        private void DrawShade(DrawingContext dc, Brush brush, params Point[] points)
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                // BeginFigure opens at the first point and PolyLineTo visits every point,
                // including the first again. The figure is closed and filled.
                ctx.BeginFigure(points[0], true, true);
                ctx.PolyLineTo(points, true, true);
            }
            // The shape is outlined with the shared 1-pixel white pen.
            dc.DrawGeometry(brush, mypen3, geometry);
        }

        private double GetHighestPrice()
        {
            // Aggregate keeps whichever item has the larger High. On an empty window it throws
            // InvalidOperationException.
            return Databuffer.Aggregate((maxItem, nextItem) => maxItem.High > nextItem.High ? maxItem : nextItem).High;
        }
        private double GetLowestPrice()
        {
            return Databuffer.Aggregate((minItem, nextItem) => minItem.Low < nextItem.Low ? minItem : nextItem).Low;
        }

        /// <summary>
        /// Function calculates width of each price
        /// </summary>
        private double PriceInterval()
        {
            try
            {
                // Divides the width by the visible count plus one, so with item i at width * (i +
                // 1) the last item stops one column short of the right edge. Width 500 with
                // StartRecord 0 and EndRecord 99 gives 5 pixels, and the last item, index 98, sits
                // at X 495.
                return RecPriceArea.Width / (EndRecord + 1 - StartRecord);
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.PriceInterval : ", ex);
            }
            return 0;
        }
        /// <summary>
        /// Function to calculate the price, Y-axis and X-axis areas
        /// </summary>
        internal void CanvasDrawing()
        {
            try
            {
                // The Y-axis strip is as wide as the formatted maximum price plus 10 pixels, which
                // is why the range from PriceDrawing is needed first.
                FormattedText ftYaxis = CreateText(_maxValue.ToString(Constants.DECIMAL_PLACES), new SolidColorBrush(Color.FromRgb(181, 181, 181)));

                // The canvas is arranged at its own size, truncated to whole pixels.
                this.Arrange(new Rect(0, 0, (int)this.ActualWidth, (int)this.ActualHeight));
                // The price area fills RecChartArea minus the Y-axis strip on the right and a
                // 30-pixel X-axis strip at the bottom. RecChartArea is set from outside this
                // class.
                RecPriceArea = new Rect(0, 0, RecChartArea.Width - (ftYaxis.Width + 10), RecChartArea.Height - 30);
                RecYaxisArea = new Rect(RecPriceArea.Width, 0, ftYaxis.Width + 10, RecChartArea.Height);
                RecXaxisArea = new Rect(0, RecPriceArea.Bottom, RecPriceArea.Width, 30);
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.CanvasDrawing : ", ex);
            }
        }
        /// <summary>
        /// Objectve: Function checks whether the point is on a fundamental marker and fills the tooltip
        /// </summary>
        /// <returns></returns>
        internal bool IsLocationwithin(Point leftUpperPoint)
        {
            Point Leftptr = new Point();
            try
            {
                List<FundamentalViewGraph> objFundmentalInfo = StockViewCoreData.Reference.GetFundamentalViewData();
                if (objFundmentalInfo != null)
                {
                    List<GraphDataItem> DataBuffer = Databuffer.ToList();

                    // The latest record overall is kept in ObjfundamentalView, and
                    // FundamontalUpdation compares against it later.
                    ObjfundamentalView = objFundmentalInfo.OrderByDescending(f => f.Ticks).FirstOrDefault();
                    if (ObjfundamentalView == null)
                    {
                        return false;
                    }

                    foreach (FundamentalViewGraph objFmenu in objFundmentalInfo)
                    {
                        // The mouse X is rounded to the nearest column index, and an index past
                        // the window ends the search. Each pass of the loop works out the same
                        // index.
                        int IndexValue = ConvertdatatoIndex(leftUpperPoint.X);
                        if (IndexValue >= DataBuffer.Count)
                            return false;

                        GraphDataItem objG = DataBuffer[IndexValue];

                        if (objG == null)
                        {
                            continue;
                        }

                        // Finds the latest record on the hovered item's date.
                        FundamentalViewGraph DailydataInfo = objFundmentalInfo.Where(f => f.InitDate.ToString(DateKeyFormat) == objG.Date.ToString())
                                                                              .OrderByDescending(f => f.Ticks)
                                                                              .FirstOrDefault();

                        if (DailydataInfo != null)
                        {
                            Leftptr = new Point(ConvertdatatoPoint(IndexValue), ConvertyaxisToPoint((double)objG.Value));

                            // if mousepoint is present withing the selected rectanlg point
                            Rect rectVal = new Rect(new Point(Leftptr.X - 5, Leftptr.Y - 5), new Size(10, 10));
                            // The hit box is a 10 by 10 pixel square centred on the marker.
                            if (rectVal.Contains(leftUpperPoint))
                            {
                                ToolTipModel.Instance.Ticks = DailydataInfo.Ticks;
                                ToolTipModel.Instance.Value = DailydataInfo.FmtalValue.ToString();
                                ToolTipModel.Instance.Time = DailydataInfo.InitDate.ToString(Constants.DATETIME_FORMAT);
                                ToolTipModel.Instance.Description = DailydataInfo.BNPData;
                                ToolTipModel.Instance.Status = DailydataInfo.StrFmtalValue;

                                // The latest record is compared with LTP, and earlier records with
                                // the item's own price. A StrFmtalValue of 105 against a price of
                                // 100 gives 5, formatted with DECIMAL_PLACES. A StrFmtalValue of
                                // "8000" shows "--" instead.
                                if (ObjfundamentalView.Ticks == DailydataInfo.Ticks)
                                {
                                    ToolTipModel.Instance.Difference = DailydataInfo.StrFmtalValue != "8000"
                                        ? ((Convert.ToSingle(DailydataInfo.StrFmtalValue) - (float)LTP) * 100f / (float)LTP).ToString(Constants.DECIMAL_PLACES)
                                        : "--";
                                }
                                else
                                {
                                    ToolTipModel.Instance.Difference = DailydataInfo.StrFmtalValue != "8000"
                                        ? ((Convert.ToSingle(DailydataInfo.StrFmtalValue) - objG.Value) * 100f / objG.Value).ToString(Constants.DECIMAL_PLACES)
                                        : "--";
                                }

                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.IsLocationwithin : ", ex);
            }
            return false;
        }
        /// <summary>
        /// Objective : Function to find the Mouse movement occur with in Technical View data
        /// </summary>
        /// <param name="leftUpperPoint"></param>
        internal void TechNicalViewMatchwithinPoint(Point leftUpperPoint)
        {
            try
            {
                List<GraphDataItem> DataBuffer = Databuffer.ToList();
                // The technical records for the chart's ScripCode are fetched on every call.
                List<TechnicalViewGraph> techViews = StockViewCoreData.Reference.GetTechnicalViewData(ParentObj.ScripCode);

                if (techViews != null)
                {
                    foreach (TechnicalViewGraph objTechnical in techViews)
                    {
                        // Each pass of the loop works out the same index from the mouse X, and an
                        // index past the window ends the search.
                        int IndexValue = ConvertdatatoIndex(leftUpperPoint.X);
                        if (IndexValue >= DataBuffer.Count)
                            return;

                        GraphDataItem objP = DataBuffer[IndexValue];
                        if (objP == null)
                            continue;

                        TechnicalViewGraph objDailyData = techViews.Where(t => t.InitDate.ToString(DateKeyFormat) == objP.Date.ToString())
                                                                   .OrderByDescending(t => t.Ticks)
                                                                   .FirstOrDefault();

                        Point Leftptr = new Point(ConvertdatatoPoint(IndexValue), ConvertyaxisToPoint((double)objP.Value));

                        // if mousepoint is present withing the selected rectanlg point
                        Rect rectVal = new Rect(new Point(Leftptr.X - 5, Leftptr.Y - 5), new Size(10, 10));
                        if (rectVal.Contains(leftUpperPoint))
                        {
                            // Over a marker, the shared cross-hair state is set and a redraw is
                            // requested so OnRender calls CrossHairLine. When the mouse moves off,
                            // the flag is cleared and the chart redrawn.
                            ChartContainer.IsCrossHair = true;
                            ChartContainer.MousePoint = leftUpperPoint;
                            ChartContainer.TechView = objDailyData;
                            ChartContainer.CurrentIndRec = IndexValue;
                            this.InvalidateVisual();
                        }
                        else if (ChartContainer.IsCrossHair)
                        {
                            ChartContainer.IsCrossHair = false;
                            this.InvalidateVisual();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.TechNicalViewMatchwithinPoint : ", ex);
            }
        }
        /// <summary>
        /// Objetive: To Convert the x position to data buffer index
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private int ConvertdatatoIndex(double val)
        {
            // Rounds to the nearest column centre, then subtracts one to undo the (Index + 1) in
            // ConvertdatatoPoint. With width 5, X 12 gives 14.5 / 5, which truncates to 2, so
            // index 1 (centre 10). X 13 gives 15.5 / 5, which truncates to 3, so index 2 (centre
            // 15). Results at or below 0 become 0.
            int id = (int)((val + (_widthofeachData / 2)) / _widthofeachData);
            id = id <= 0 ? 0 : id - 1;
            return id;
        }
        /// <summary>
        /// Objetive: Updates the difference shown in the fundamental tooltip
        /// </summary>
        internal void FundamontalUpdation()
        {
            try
            {
                // Recomputes the percentage against the current LTP while the tooltip shows the
                // latest record. ObjfundamentalView is set by IsLocationwithin. Before that call
                // it is null, the access throws and the exception is logged.
                if (ToolTipModel.Instance.Ticks == ObjfundamentalView.Ticks)
                {
                    ToolTipModel.Instance.Difference = ObjfundamentalView.StrFmtalValue != "8000"
                        ? ((Convert.ToSingle(ObjfundamentalView.StrFmtalValue) - (float)LTP) * 100f / (float)LTP).ToString(Constants.DECIMAL_PLACES)
                        : "--";
                }
            }
            catch (Exception ex)
            {
                LogException(this, "ChartCanvas.FundamontalUpdation : ", ex);
            }
        }

        #region [Helper Functions]
        private static FormattedText CreateText(string text, Brush brush)
        {
            // All chart text uses the current culture, left-to-right flow and
            // Constants.FONT_FAMILY at size 10.
            return new FormattedText(text,
                                     CultureInfo.CurrentCulture,
                                     FlowDirection.LeftToRight,
                                     new Typeface(Constants.FONT_FAMILY),
                                     10,
                                     brush);
        }

        private static void DrawIcon(DrawingContext dc, string uri, double x, double y)
        {
            // A new bitmap is loaded from the pack URI on every call. OnLoad reads the whole image
            // during EndInit, and it is drawn 15 by 15 pixels with its top-left corner at (x, y).
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(uri, UriKind.Absolute);
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();
            dc.DrawImage(bitmap, new Rect(new Point(x, y), new Size(15, 15)));
        }

        private static void LogException(object source, string method, Exception ex)
        {
            // Passes the method label, message and stack trace as one string to GeneralEvents.
            GeneralEvents.RegisterExceptionDetails(GeneralEvents.Reference, source, method + ex.Message + " : " + ex.StackTrace);
        }
        #endregion
    }
}
