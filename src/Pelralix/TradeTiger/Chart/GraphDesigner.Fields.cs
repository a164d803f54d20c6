/*
 * Holds the state of one chart pane: its owning container, data holder, graph type, caption,
 * screen rectangles, value range, and a large set of pens, brushes and fonts. The full constructor
 * copies its arguments into these fields. It routes the caption through GCAPTION so the caption is
 * rewritten, and it replaces several default pens, the label font and the OHLC brush.
 * getHorizonValue turns a pixel row into a chart value from topValue, bottomValue and the
 * ClientArea* properties, so those must be set for the current layout before it is called. Findgr
 * and FindHeightgr map a graph type to the pixel height of its caption band, counted in font rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Pelralix.TradeTiger.Global;
using System.Linq;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Research;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        #region members
        private Point mouseDownPoint;
        private int position;
        private int proportion;
        private int startPosition;

        /// <summary>
        /// Data holder passed to the full constructor; the parameterless constructor leaves it
        /// null.
        /// </summary>
        private GraphDataHolder graphData;
        /// <summary>
        /// Backing store for RecClientArea.
        /// </summary>
        private Rectangle recClientArea;

        /// <summary>
        /// Public field that also backs RecClientAreaLabel, so writes through either name change
        /// the same rectangle. Its Height is taken off the plotting height in the percent-scale
        /// branch of getHorizonValue.
        /// </summary>
        public Rectangle recClientAreaLabel;
        private Rectangle recCaptionCross;
        /// <summary>
        /// Public fields that back RecClientAreaUpArrow and RecClientAreaDownArrow; like
        /// recClientAreaLabel, they can be set directly or through the property.
        /// </summary>
        public Rectangle recClientAreaUpArrow;
        public Rectangle recClientAreaDownArrow;

        private GraphContainer parent;
        private string name;
        /// <summary>
        /// Untyped per-graph argument. FindHeightgr casts it to IStudy for MACD graphs, so for that
        /// type it must hold an IStudy.
        /// </summary>
        private Object param;
        /// <summary>
        /// Caption text behind GCAPTION. The full constructor first stores the raw text here, then
        /// reassigns it through the GCAPTION setter.
        /// </summary>
        private string sGCaption;
        private bool isSelfGraph;
        private bool isOwnScalling;
        private bool isVisible;
        public double changeInHeight;
        public bool isAreaAdjusted;
        public bool isBelowGr;
        public double changeInTop;
        private int totalProp;
        public float firstStrY;
        public float lastStrY;
        public string TrackerBallPoint;
        /// <summary>
        /// Backing values for YMin and YMax. They are separate from bottomValue and topValue, which
        /// are the range getHorizonValue actually reads.
        /// </summary>
        private float ymin;
        private float ymax;
        private SolidBrush CandleChartSolidBrush = new SolidBrush(Color.White);
        private SolidBrush sbDataWndBackColor = new SolidBrush(Color.White);
        private SolidBrush sbTackerBallValueColorPen = new SolidBrush(Color.Black);

        private Brush DataWndOHLCbr = new SolidBrush(ChartConstants.DataWindowTextColor);

        private SolidBrush PivotStudyBrush = new SolidBrush(Color.Black);
        private SolidBrush tempDataWndSolidBrush = new SolidBrush(Color.White);
        private SolidBrush sbPE = new SolidBrush(Color.White);
        private Pen studyPen = new Pen(Color.Black);
        private Pen tmpPen = new Pen(Color.Black);
        private Pen tmpExhaustColor = new Pen(Color.Black);
        private SolidBrush solidBrush = new SolidBrush(Color.White);
        private Pen penUp = new Pen(ChartConstants.chartGreenColor);
        private SolidBrush sbGraphBackground = new SolidBrush(ChartConstants.GraphBackColor);
        private Pen penDown = new Pen(ChartConstants.chartRedColor);
        /// <summary>
        /// Created once and never replaced in this class. FutureData hands out this same list, so
        /// callers add or remove items in place rather than swapping the list.
        /// </summary>
        private List<GraphDataItem> futureData = new List<GraphDataItem>();
        public Pen PenCaptionCross = new Pen(ChartConstants.GraphBackColor, 1.0f);
        public Brush BrCaptionCross = new SolidBrush(ChartConstants.GraphBackColor);
        private string hostGraphName = string.Empty;
        /// <summary>
        /// Line is kept only by the parameterless constructor; the full constructor always
        /// overwrites it.
        /// </summary>
        private WinFormChartConstant.GraphType graphType = WinFormChartConstant.GraphType.Line;
        [NonSerialized]
        private Pen dataWindowPen = new Pen(ChartConstants.DataWindowTextColor);
        /// <summary>
        /// Default Tahoma 10 label font, which the full constructor replaces with the
        /// ChartConstants graph-head font. Findgr measures every caption row with its Height, and
        /// FindHeightgr does so for its single-row types.
        /// </summary>
        private Font fontLabel = new Font("Tahoma", 10);
        [NonSerialized]
        private SolidBrush dataWindowBrush = new SolidBrush(ChartConstants.DataWindowTextColor);
        [NonSerialized]
        private Pen dataWindowTextPen = new Pen(ChartConstants.DataWindowTextColor);
        [NonSerialized]
        private Pen greenPen = new Pen(ChartConstants.chartGreenColor);
        [NonSerialized]
        private Pen volPen = new Pen(ChartConstants.UpcloseLineColor);
        [NonSerialized]
        private Pen redPen = new Pen(ChartConstants.chartRedColor);
        /// <summary>
        /// Starts black; the full constructor recolours this same pen object to the data-window
        /// text colour.
        /// </summary>
        private Pen whitePen = new Pen(Color.Black);
        /// <summary>
        /// The full constructor overwrites this with its optional AdxColor argument, which defaults
        /// to null. After that constructor the pen is null unless a pen was passed.
        /// </summary>
        [NonSerialized]
        private Pen adxPen = new Pen(Color.Black);
        // Under their obfuscated names: the Y-axis text brush (made before each use) and the axis tick pen (nothing assigns it).
        private SolidBrush aay;
        private Pen aaz;
        [NonSerialized]
        private Pen lightGreenPen = new Pen((Color.PaleGreen));
        private Pen lightRedPen = new Pen((Color.Salmon));
        [NonSerialized]
        private Pen oe4Pen = new Pen(Color.DarkGoldenrod);
        private SolidBrush sbMousePointer = new SolidBrush(ChartConstants.MousepointerColor);
        private SolidBrush sbtrackerBall = new SolidBrush(ChartConstants.GraphBackColor);
        private SolidBrush sbBackGround = new SolidBrush(ChartConstants.GraphBackColor);
        private SolidBrush sbTrackerBallPen0 = new SolidBrush(Color.White);
        private SolidBrush sbTrackerBallPen1 = new SolidBrush(Color.White);
        private SolidBrush sbTrackerBallPen2 = new SolidBrush(Color.White);
        private Pen trackerBallColor = new Pen(Color.White);
        private Pen legRallyStrongPen = new Pen((Color.PaleGreen));
        private Pen legDropStrongPen = new Pen((Color.Red));

        private Pen legDropSluggishPen = new Pen((Color.LightCoral));
        private Pen legRallySluggishPen = new Pen((Color.Khaki));

        private Pen basePen = new Pen((Color.GreenYellow));
        private Pen strongDZColor = new Pen((Color.DarkRed));
        private Pen strongSZColor = new Pen((Color.White));
        private Pen testingDZColor = new Pen((Color.Maroon));
        private Pen testingSZColor = new Pen((Color.DarkGreen));
        public Note noteObj = new Note();
        public NewsSymbol newsObj = new NewsSymbol();
        public List<ChartNewsAndEvents> LstAllNews = new List<ChartNewsAndEvents>();

        public string YaxisLabel = string.Empty;
        private Pen upTrendColor = new Pen(Color.Green);
        private Pen overBoughtUpTrendColor = new Pen(Color.DarkRed);
        private Pen downTrendColor = new Pen(Color.White);
        private Pen overSoldDownTrendColor = new Pen(Color.DarkGreen);
        private Pen sideWayTrendColor = new Pen(Color.Maroon);
        private Pen upCCColor = new Pen(Color.Green);
        private Pen downCCColor = new Pen(Color.Green);

        private Pen call3Color = new Pen(Color.PaleGreen);
        private Pen call2Color = new Pen(Color.Green);
        private Pen call1Color = new Pen(Color.Maroon);

        private Pen put3Color = new Pen(Color.PaleGreen);
        private Pen put2Color = new Pen(Color.Green);
        private Pen put1Color = new Pen(Color.Maroon);

        private Pen totalCallOIColor = new Pen(Color.Green);
        private Pen totalPutOIColor = new Pen(Color.DarkRed);
        private Pen diffColor = new Pen(Color.White);
        private Pen vWapColor = new Pen(Color.DarkGreen);

        List<string> lstInterval = new List<string>();

        

        private Pen DottedPen = new Pen(Color.Black);
        
        private SolidBrush IchimokuFillBrush = new SolidBrush(ChartConstants.IchimokuYellow);
        private SolidBrush RenkoSBrush = new SolidBrush(ChartConstants.IchimokuYellow);
        
        private Font drawFont = new Font("Tahoma", 10);
        private Font drawFont15 = new Font("Tahoma", 15);
        private Font drawFont20 = new Font("Tahoma", 20);
        /// <summary>
        /// Built from the same ChartConstants family, size and style that FindHeightgr uses for its
        /// temporary per-call font.
        /// </summary>
        private System.Drawing.Font Graphfont = new System.Drawing.Font(ChartConstants.GraphHeadFontFamily, ChartConstants.GraphHeadFontSize, ChartConstants.GraphHeadFontStyle);
        
        
        /// <summary>
        /// Keys are floats, so a lookup finds a list only when the key matches exactly. A level
        /// reached through different arithmetic can land on a separate entry.
        /// </summary>
        Dictionary< float, List<OISRStudyKey>> dictOISRStudyKeys = new Dictionary< float, List<OISRStudyKey> >();
        private object lockobj = new object();

        #endregion


        /// <summary>
        /// Keeps only the field initialisers: parent, graphData and param stay null and the caption
        /// is never set. FindHeightgr on a MACD designer built this way hits the null param and
        /// returns 0 through its catch.
        /// </summary>
        public GraphDesigner()
        {
        }



        /// <summary>
        /// Several assignments go through properties rather than fields: Name and Position, whose
        /// setters live elsewhere in the class, and GCAPTION, which rewrites cash captions. Pens
        /// are stored by reference, so later changes to the caller's UpColor or DownColor objects
        /// show in this graph.
        /// </summary>
        public GraphDesigner(GraphContainer parent, bool isSelfGraph, bool isOwnScalling, WinFormChartConstant.GraphType graphType, string name,GraphDataHolder graphData, int position, int proportion, string hostGraphName, string sGCaption, object param, Pen UpColor, Pen DownColor, bool isVisible, Pen AdxColor = null)
        {

            this.param = param;
            this.hostGraphName = hostGraphName;
            this.proportion = proportion;
            this.parent = parent;
            this.isSelfGraph = isSelfGraph;
            this.graphType = graphType;
            this.Name = name;
            this.sGCaption = sGCaption;
            // Reassigns through the setter so a caption containing "(Cash)" is rewritten. A null
            // sGCaption throws a NullReferenceException from Contains at this point.
            this.GCAPTION = sGCaption;
            this.graphData = graphData;
            this.Position = position;
            // The caller's pens replace the initialiser pens held in greenPen and redPen.
            this.GreenPen = UpColor;
            this.RedPen = DownColor;
            // When AdxColor is omitted, this replaces the initialiser pen with null.
            this.AdxPen = AdxColor;
            this.isOwnScalling = isOwnScalling;
            this.isVisible = isVisible;
            // Recolours the existing pen in place instead of replacing the object.
            this.whitePen.Color = ChartConstants.DataWindowTextColor;
            this.DataWndOHLCbr = new SolidBrush(ChartConstants.DataWindowTextColor);
            // This font decides the row height that Findgr returns.
            this.fontLabel = new Font( ChartConstants.GraphHeadFontFamily,ChartConstants.GraphHeadFontSize,ChartConstants.GraphHeadFontStyle);
            // Only compare charts get UpPen and DownPen; for every other type they stay null. For
            // compare charts they are the very same objects as GreenPen and RedPen.
            if (this.graphType == WinFormChartConstant.GraphType.CompareChart)
            {
                this.UpPen = UpColor;
                this.DownPen = DownColor;
            }
        }
        #region properties
        /// <summary>
        /// Chooses the percent-scale branch of getHorizonValue.
        /// </summary>
        public bool IsPercentScale { get; set; }
        public Pen UpPen { get; set; }
        public Pen DownPen { get; set; }

        public List<GraphDataItem> FutureData
        {
            get
            {
                return futureData;
            }
        }

        public float PercNoteMoveFactor { get; set; }
        public bool IsFirst { get; set; }
        public bool IsLast { get; set; }

        public string GCAPTION_W_SGRAPH { get; set; }
        
        public string GraphHead_Tracker { get; set; }

        public Image ImTracker { get; set; }

        public Object Param
        {
            get
            {
                return param;
            }
            set
            {
                param = value;
            }
        }

        public Rectangle RecClientArea
        {
            get { return recClientArea; }
            set { recClientArea = value; }
        }

        public Rectangle RecClientAreaLabel
        {
            get { return recClientAreaLabel; }
            set { recClientAreaLabel = value; }
        }

        public Rectangle RecClientAreaUpArrow
        {
            get { return recClientAreaUpArrow; }
            set { recClientAreaUpArrow = value; }
        }

        public Rectangle RecClientAreaDownArrow
        {
            get { return recClientAreaDownArrow; }
            set { recClientAreaDownArrow = value; }
        }

        public Rectangle RecCaptionCross
        {
            get { return recCaptionCross; }
            set { recCaptionCross = value; }
        }

        public bool IsSelfGraph
        {
            get { return isSelfGraph; }
            set { isSelfGraph = value; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public bool IsOwnScalling
        {
            get { return isOwnScalling; }
            set { isOwnScalling = value; }
        }

        public Font FontLabel
        {
            get { return fontLabel; }
            set { fontLabel = value; }
        }

        public Pen GreenPen
        {
            get { return this.greenPen; }
            set { this.greenPen = value; }
        }

        public Pen VolPen
        {
            get { return volPen; }
            set { volPen = value; }
        }

        public Pen RedPen
        {
            get { return redPen; }
            set { redPen = value; }
        }

        public Pen OE4Pen
        {
            get { return oe4Pen; }
            set { oe4Pen = value; }
        }

        public Pen AdxPen
        {
            get { return adxPen; }
            set { adxPen = value; }
        }

        public Pen LightGreenPen
        {
            get { return this.lightGreenPen; }
            set { this.lightGreenPen = value; }
        }

        public Pen LightRedPen
        {
            get { return this.lightRedPen; }
            set { this.lightRedPen = value; }
        }

        public Pen LegDropSluggishPen
        {
            get { return this.legDropSluggishPen; }
            set { this.legDropSluggishPen = value; }
        }
        public Pen LegRallySluggishPen
        {
            get { return this.legRallySluggishPen; }
            set { this.legRallySluggishPen = value; }
        }

        public Pen LegDropStrongPen
        {
            get { return this.legDropStrongPen; }
            set { this.legDropStrongPen = value; }
        }
        public Pen LegRallyStrongPen
        {
            get { return this.legRallyStrongPen; }
            set { this.legRallyStrongPen = value; }
        }

        public Pen BasePen
        {
            get { return this.basePen; }
            set { this.basePen= value; }
        }

        public Pen WhitePen
        {
            get { return this.whitePen; }
            set { this.whitePen = value; }
        }

        public Pen StrongDZCColor
        {
            get { return this.strongDZColor; }
            set { this.strongDZColor = value; }
        }

        public Pen StrongSZColor
        {
            get { return this.strongSZColor; }
            set { this.strongSZColor = value; }
        }

        public Pen TestingDZCColor
        {
            get { return this.testingDZColor; }
            set { this.testingDZColor = value; }
        }

        public Pen TestingSZColor
        {
            get { return this.testingSZColor; }
            set { this.testingSZColor = value; }
        }

        public Pen UpTrendColor
        {
            get { return this.upTrendColor; }
            set { this.upTrendColor = value; }
        }

        public Pen OverBoughtUpTrendColor
        {
            get { return this.overBoughtUpTrendColor; }
            set { this.overBoughtUpTrendColor = value; }
        }

        public Pen DownTrendColor
        {
            get { return this.downTrendColor; }
            set { this.downTrendColor = value; }
        }

        public Pen OverSoldDownTrendColor
        {
            get { return this.overSoldDownTrendColor; }
            set { this.overSoldDownTrendColor = value; }
        }

        public Pen SideWayTrendColor
        {
            get { return this.sideWayTrendColor; }
            set { this.sideWayTrendColor = value; }
        }

        public Pen UpCCColor
        {
            get { return this.upCCColor; }
            set { this.upCCColor = value; }
        }        

        public Pen DownCCColor
        {
            get { return this.downCCColor; }
            set { this.downCCColor = value; }
        }        

        public Pen Call3Color
        {
            get { return this.call3Color; }
            set { this.call3Color = value; }
        }

        public Pen Call2Color
        {
            get { return this.call2Color; }
            set { this.call2Color = value; }
        }

        public Pen Call1Color
        {
            get { return this.call1Color; }
            set { this.call1Color = value; }
        }

        public Pen Put3Color
        {
            get { return this.put3Color; }
            set { this.put3Color = value; }
        }

        public Pen Put2Color
        {
            get { return this.put2Color; }
            set { this.put2Color = value; }
        }

        public Pen Put1Color
        {
            get { return this.put1Color; }
            set { this.put1Color = value; }
        }

        public Pen TotalCallOIColor
        {
            get { return this.totalCallOIColor; }
            set { this.totalCallOIColor = value; }
        }        

        public Pen TotalPutOIColor
        {
            get { return this.totalPutOIColor; }
            set { this.totalPutOIColor = value; }
        }

        public Pen DiffColor
        {
            get { return this.diffColor; }
            set { this.diffColor = value; }
        }

        public Pen VWapColor
        {
            get { return this.vWapColor; }
            set { this.vWapColor = value; }
        }

        /// <summary>
        /// The setter strips every "(Cash)" marker, and only in that case replaces each
        /// "BSE_Symbol" with "BSE-StJoinSymbol"; captions without the marker are stored unchanged.
        /// For example, "BSE_Symbol(Cash)" is stored as "BSE-StJoinSymbol". A null value throws
        /// from Contains.
        /// </summary>
        public string GCAPTION
        {
            get
            {
                return this.sGCaption;
            }
            set
            {
                if (value.Contains("(Cash)"))
                {
                    value = value.Replace("(Cash)", "");
                    value = value.Replace("BSE_Symbol", "BSE-StJoinSymbol");
                }                
                this.sGCaption = value;
            }
        }

        /// <summary>
        /// Plain stored value; getHorizonValue does not read YMin or YMax.
        /// </summary>
        public float YMin
        {
            get
            {
                return this.ymin;
            }
            set
            {
                this.ymin = value;
            }
        }

        public float YMax
        {
            get
            {
                return this.ymax;
            }
            set
            {
                this.ymax = value;
            }
        }

        /// <summary>
        /// Pixel geometry of the plotting area. getHorizonValue treats ClientAreaTop +
        /// ClientAreaHeight as the pixel row where bottomValue sits.
        /// </summary>
        public float ClientAreaHeightWOLabel { get; set; }

        public float ClientAreaTopWOLabel { get; set; }

        public float ClientAreaWidth { get; set; }

        public float ClientAreaHeight { get; set; }

        public float ClientAreaLeft { get; set; }

        public float ClientAreaTop { get; set; }

        /// <summary>
        /// Value range that getHorizonValue maps onto the client area, with bottomValue at the
        /// bottom row and topValue at or near the top row.
        /// </summary>
        public Double bottomValue { get; set; }

        public Double topValue { get; set; }
        #endregion

        /// <summary>
        /// Inverts the value-to-pixel mapping. It measures how far y lies above the client area's
        /// bottom edge, divides that distance by pixels-per-unit, and adds the bottom value. Both
        /// branches are linear. The percent branch clamps the bottom to a positive number and
        /// leaves the label band out of the usable height.
        /// </summary>
        public float getHorizonValue(int y)
        {
            float scaleFactor = 0;
            float horizonValue = 0;
            if (IsPercentScale)
            {
                // Non-positive bottom values are replaced with 0.01 so that Math.Log gets a
                // positive argument.
                double tBottomValue = 0.01;

                if (bottomValue > 0)
                    tBottomValue = bottomValue;
                else
                    tBottomValue = 0.01;

                float d1, d2;

                // Exp of Log gives back its input, within float rounding, so d1 equals
                // tBottomValue and d2 equals topValue. A topValue of zero gives d2 = 0, and a
                // negative one gives NaN.
                double tmpln1 = Math.Log(tBottomValue);                
                d1= Convert.ToSingle(Math.Exp(tmpln1));

                double tmpln2 = Math.Log(topValue);
                d2 = Convert.ToSingle(Math.Exp(tmpln2));

                // The label band is removed from the height, so topValue lands
                // recClientAreaLabel.Height pixels below ClientAreaTop. Example: top 0, height
                // 300, label 20 and range 100 to 200 give 280 / 100 = 2.8 pixels per unit, so y
                // 300 maps to 100 and y 20 maps to 200.
                scaleFactor = (ClientAreaHeight - recClientAreaLabel.Height) / (d2 - d1);
                horizonValue = (ClientAreaTop + ClientAreaHeight - y) / scaleFactor + d1;
                // Again an identity for positive results. A y far enough below the area to push
                // horizonValue negative comes back as NaN, and exactly 0 comes back as 0.
                double tmpLn = Math.Log(horizonValue);
                horizonValue = Convert.ToSingle(Math.Exp(tmpLn));
                return horizonValue;
            }
            else
            {
                // Linear mapping over the full height with no label band. Example: top 0, height
                // 300 and range 100 to 200 give 3 pixels per unit, so y 150 maps to 150 and y 0
                // maps to 200. With a positive height, an equal topValue and bottomValue make
                // scaleFactor infinite, and every y then returns bottomValue.
                scaleFactor = Convert.ToSingle(ClientAreaHeight / (topValue - bottomValue));
                horizonValue = Convert.ToSingle((ClientAreaTop + ClientAreaHeight - y) / scaleFactor + bottomValue);
                return horizonValue;
            }
        }

        /// <summary>
        /// Returns the caption-band height in pixels, counted in rows of this designer's fontLabel.
        /// The first group (Volume, OBV, VWAP and others) gets one row, multi-line studies get two
        /// or three, and price chart types get four rows plus 8 pixels. ThreeLevelZZSemafor gets
        /// six rows, XLTIVAnalysis seven, and any unlisted type gets 0. Example: with a
        /// fontLabel.Height of 16, a Candle gives 16 * 4 + 8 = 72.
        /// </summary>
        public int Findgr(WinFormChartConstant.GraphType GType)
        {
            switch (GType)
            {
                case WinFormChartConstant.GraphType.Volume:
                case WinFormChartConstant.GraphType.VolumePlus:
                case WinFormChartConstant.GraphType.Average:
                case WinFormChartConstant.GraphType.MACDHistogram:
                case WinFormChartConstant.GraphType.PR:
                case WinFormChartConstant.GraphType.SuperTrend:
                case WinFormChartConstant.GraphType.IV:
                case WinFormChartConstant.GraphType.GannHilo:
                case WinFormChartConstant.GraphType.AGO:
                case WinFormChartConstant.GraphType.ADV:
                case WinFormChartConstant.GraphType.OBV:
                case WinFormChartConstant.GraphType.EOM:
                case WinFormChartConstant.GraphType.MFI:
                case WinFormChartConstant.GraphType.PVT:
                case WinFormChartConstant.GraphType.VWAP:
                case WinFormChartConstant.GraphType.VWAPTraditional:
                    return fontLabel.Height;
                case WinFormChartConstant.GraphType.Bollingar:
                case WinFormChartConstant.GraphType.CompareChart:
                case WinFormChartConstant.GraphType.ExhaustionCandle:
                case WinFormChartConstant.GraphType.DonchianChannel:
                    return fontLabel.Height * 3;

                case WinFormChartConstant.GraphType.KST:
                case WinFormChartConstant.GraphType.MACD:
                case WinFormChartConstant.GraphType.ROC:
                case WinFormChartConstant.GraphType.RSI:
                case WinFormChartConstant.GraphType.Stochastic:
                case WinFormChartConstant.GraphType.DoubleAverage:
                case WinFormChartConstant.GraphType.ParabolicSar:
                case WinFormChartConstant.GraphType.CCI:
                case WinFormChartConstant.GraphType.ATR:
                case WinFormChartConstant.GraphType.MovingAverageHighLow:
                    return fontLabel.Height * 2;

                case WinFormChartConstant.GraphType.ADX:
                case WinFormChartConstant.GraphType.KeltnerChannel:                
                case WinFormChartConstant.GraphType.BBMACD:
                case WinFormChartConstant.GraphType.CMO:
                    return fontLabel.Height * 3;
                case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
                    return fontLabel.Height * 6;
                case WinFormChartConstant.GraphType.XLTIVAnalysis:
                    return fontLabel.Height * 7;
                case WinFormChartConstant.GraphType.Line:
                case WinFormChartConstant.GraphType.Bar:
                case WinFormChartConstant.GraphType.Candle:
                case WinFormChartConstant.GraphType.CandleStick:
                case WinFormChartConstant.GraphType.HeikinAshi:
                case WinFormChartConstant.GraphType.RenkoChart:
                case WinFormChartConstant.GraphType.EnhancedCandleStick:
                    return fontLabel.Height * 4 + 8;
                case WinFormChartConstant.GraphType.Ichimoku:
                    return fontLabel.Height * 5;
                default:
                    return 0;
            }            
        }

        /// <summary>
        /// Same idea as Findgr, but for another designer's type and with a different table. Most
        /// rows use a temporary graph-head font, and several types differ. CompareChart is four
        /// rows here against three in Findgr, PR and SuperTrend are two against one, Ichimoku is
        /// four plus 8 against five, and MACD depends on its ShowHistogram setting. VWAP,
        /// VWAPTraditional, DonchianChannel and MovingAverageHighLow fall to 0 here, while
        /// Weighted, OI, Volatility and the delivery types get one row.
        /// </summary>
        public int FindHeightgr(GraphDesigner gr)
        {
            Font font = null;
            try
            {
                // Created on every call and disposed in finally, which also runs for each return
                // inside the switch.
                font = new Font(ChartConstants.GraphHeadFontFamily, ChartConstants.GraphHeadFontSize, ChartConstants.GraphHeadFontStyle);
            switch (gr.GraphType)
            {
                case WinFormChartConstant.GraphType.Volume:
                case WinFormChartConstant.GraphType.VolumePlus:
                case WinFormChartConstant.GraphType.Average:
                case WinFormChartConstant.GraphType.MACDHistogram:
                case WinFormChartConstant.GraphType.Weighted:
                case WinFormChartConstant.GraphType.OI:
                case WinFormChartConstant.GraphType.Volatility:                
                case WinFormChartConstant.GraphType.PutCallRatio:
                case WinFormChartConstant.GraphType.DeliveryPercentage:
                case WinFormChartConstant.GraphType.DeliveryQuantity:
                case WinFormChartConstant.GraphType.IV:
                case WinFormChartConstant.GraphType.GannHilo:
                case WinFormChartConstant.GraphType.AGO:
                case WinFormChartConstant.GraphType.ADV:
                case WinFormChartConstant.GraphType.OBV:
                case WinFormChartConstant.GraphType.EOM:
                case WinFormChartConstant.GraphType.MFI:
                case WinFormChartConstant.GraphType.PVT:
                    // These single-row types use the fontLabel of the designer the method is
                    // called on, not gr's font and not the temporary font. The result can
                    // therefore vary with the caller.
                    return fontLabel.Height;
                case WinFormChartConstant.GraphType.Bollingar:
                case WinFormChartConstant.GraphType.ExhaustionCandle:
                    return font.Height * 3;

                case WinFormChartConstant.GraphType.CompareChart:
                    return font.Height * 4;

                case WinFormChartConstant.GraphType.KST:                    
                case WinFormChartConstant.GraphType.ROC:
                case WinFormChartConstant.GraphType.RSI:
                case WinFormChartConstant.GraphType.Stochastic:                
                case WinFormChartConstant.GraphType.DoubleAverage:
                case WinFormChartConstant.GraphType.ParabolicSar:
                case WinFormChartConstant.GraphType.CCI:
                case WinFormChartConstant.GraphType.ATR:
                case WinFormChartConstant.GraphType.PR:
                case WinFormChartConstant.GraphType.SuperTrend:
                    return font.Height * 2;

                case WinFormChartConstant.GraphType.ADX:
                case WinFormChartConstant.GraphType.KeltnerChannel:                
                case WinFormChartConstant.GraphType.BBMACD:
                case WinFormChartConstant.GraphType.CMO:
                    return font.Height * 3;

                case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
                    return font.Height * 6;
                case WinFormChartConstant.GraphType.XLTIVAnalysis:
                    return font.Height * 7;

                case WinFormChartConstant.GraphType.Line:
                case WinFormChartConstant.GraphType.Bar:
                case WinFormChartConstant.GraphType.Candle:
                case WinFormChartConstant.GraphType.CandleStick:
                case WinFormChartConstant.GraphType.HeikinAshi:
                case WinFormChartConstant.GraphType.RenkoChart:
                case WinFormChartConstant.GraphType.Ichimoku:
                case WinFormChartConstant.GraphType.EnhancedCandleStick:
                    return font.Height * 4 + 8;

                case WinFormChartConstant.GraphType.MACD:
                    // param must be an IStudy whose Parameter holds ShowHistogram; a value of 1
                    // adds a third row for the histogram. A param of another type, or a null one,
                    // throws, and the catch turns that into 0.
                    if (Convert.ToInt32(((IStudy)gr.param).Parameter.GetValue("ShowHistogram")) == 1)
                        return font.Height * 3;
                    else
                        return font.Height * 2; 

                default:
                    return 0;
            }
            }
            catch(Exception ex)
            {
                // Any failure is logged and reported as height 0, the same value unknown types
                // get, so callers cannot tell the two cases apart.
                ErrorLogger.LogDebug(this, "Error in FindHeightgr  :" + ExceptionUtility.FormatException(ex));
                return 0;
            }
            finally
            {
                // font is still null if the Font constructor itself threw, hence the check before
                // disposing.
                if (font != null)
                {
                    font.Dispose();
                }
            }

        }



    }
}
