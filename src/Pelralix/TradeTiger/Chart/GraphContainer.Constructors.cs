/*
 * Builds a self-painting chart control for one instrument: field initializers create the pens,
 * brushes, fonts and collections used while drawing, and either constructor fills in the graph key
 * and sets up the panes. Both constructors follow the same order: set the key, create the
 * GraphDataHolder, fix the interval, enable buffered user painting, and route ChartBuffer
 * callbacks to this control. After that they register the "PRICEBAR_1" designer, plus a "VOLUME_3"
 * pane for codes starting with "F&O_". The designers are handed graphData, so it must exist before
 * they are created. OnPaint passes rendering to DrawGraph, and the static study fields are shared
 * by every instance.
 */
namespace Pelralix.TradeTiger.Chart
{
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.XltOption;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Threading;
    using System.Windows.Forms;

    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Drawing resources follow; each instance allocates its own GDI+ pens, brushes and fonts
        /// when it is constructed.
        /// </summary>
        private string _Title = string.Empty;
        private Font CCIfont = new Font("Eras Demi ITC", 9f);
        private Pen CCIPen = new Pen(Color.Blue);
        private Pen CCILowerPen = new Pen(Color.PeachPuff);
        private Pen HouseShadePen1 = new Pen(Color.Red);
        private Pen HightHouseLinePen = new Pen(Color.Blue);
        private SolidBrush HouseShadeBrush1 = new SolidBrush(Color.Blue);
        private Pen GannYLinePen = new Pen(Color.Blue);
        private SolidBrush GannYBottomBrush = new SolidBrush(Color.Blue);
        private Pen GannYTopPen = new Pen(Color.Blue);
        private Pen GannYBotPen = new Pen(Color.LimeGreen);
        private Pen GannYCYCLEPen = new Pen(Color.Yellow, 1f);
        private Pen GannXMajor1Pen = new Pen(Color.Blue);
        private Pen GannXMinor1Pen = new Pen(Color.Red);
        private SolidBrush ValProgDWMBrush = new SolidBrush(Color.Violet);
        private Pen ValProgDWMPen = new Pen(Color.Blue);
        private Pen cmpCL2Pen = new Pen(Color.Blue);
        private SolidBrush cmpOBVBrush = new SolidBrush(Color.Blue);
        private SolidBrush cmpGAPBrush = new SolidBrush(Color.Blue);
        private SolidBrush NTBanankhatbrush = new SolidBrush(Color.Blue);
        private Pen cmpGraphPen = new Pen(Color.Black);
        private Pen cmpPLRePen = new Pen(Color.Blue);
        private SolidBrush GTBanankhatbrush = new SolidBrush(Color.Blue);
        private Pen cmpGAPPen = new Pen(Color.Red);
        private Pen cmpOBVPen = new Pen(Color.Blue);
        private Font NTGTFont = new Font("Eras Demi ITC", 8f, FontStyle.Bold);
        private SolidBrush TrendDHighBrush = new SolidBrush(Color.Blue);
        private SolidBrush TrendUHighBrush = new SolidBrush(Color.Blue);
        private Pen cmpO_CLPen = new Pen(Color.Blue);
        private Pen SPTLTQPen = new Pen(Color.Blue);
        private Pen NTTracePen = new Pen(Color.Violet);
        private Pen GTTracePen = new Pen(Color.Blue);
        private SolidBrush TrendDLowBrush = new SolidBrush(Color.Blue);
        private Pen NTGTSTracePen = new Pen(Color.Blue);
        private SolidBrush TrendULowBrush = new SolidBrush(Color.Blue);
        private Pen NTSLinePen = new Pen(Color.Blue);
        private Pen SupDemPen = new Pen(Color.Blue);
        private SolidBrush PSARBrush = new SolidBrush(Color.Blue);
        private SolidBrush HLCRUPBrushUp = new SolidBrush(Color.Blue);
        private Pen DemDemPen = new Pen(Color.Blue);
        private Pen SupSupPen = new Pen(Color.Blue);
        private Pen SPAndDELINE = new Pen(Color.Blue);
        private SolidBrush HLCRUPBrushDown = new SolidBrush(Color.Blue);
        private SolidBrush MomentumBrush = new SolidBrush(Color.Blue);
        private SolidBrush VolumeBrush = new SolidBrush(Color.Blue);
        private Pen LevelPen = new Pen(Color.Blue);
        private Pen RetrLevelPen = new Pen(Color.Red);
        private SolidBrush DifferfenceBrush = new SolidBrush(Color.Blue);
        private SolidBrush ShortBodyBrush = new SolidBrush(Color.Blue);
        private Pen ExpLevelPen = new Pen(Color.Blue);
        private SolidBrush AdvDecHLBrush = new SolidBrush(Color.Blue);
        private SolidBrush ADhlP2AbvBrush = new SolidBrush(Color.Blue);
        private Pen ExpRetrLevelPen = new Pen(Color.Orange);
        private SolidBrush ADhlP2AbvBrush1 = new SolidBrush(Color.Blue);
        private Pen RangeLine = new Pen(Color.Blue);
        private Font XLTFont = new Font("Eras Demi ITC", 9f, FontStyle.Bold);
        private Pen DayRangeLine = new Pen(Color.Blue);
        private Pen TrendDPen = new Pen(Color.Blue);
        private Pen TrendUPen = new Pen(Color.Blue);
        private SolidBrush ADhlP2AbvBrush2 = new SolidBrush(Color.Blue);
        private SolidBrush ADhlP2BlwBrush = new SolidBrush(Color.Blue);
        private SolidBrush ADTicksBrush = new SolidBrush(Color.Blue);
        private SolidBrush DashData = new SolidBrush(Color.Blue);
        private Pen PSARPen = new Pen(Color.Blue);
        private SolidBrush brushPRW = new SolidBrush(Color.Blue);
        private SolidBrush brushLNB = new SolidBrush(Color.Blue);
        private SolidBrush BrushHead = new SolidBrush(Color.Blue);
        private SolidBrush BrushBody = new SolidBrush(Color.Blue);
        private SolidBrush s1 = new SolidBrush(Color.Blue);
        private Pen MOSLinePen = new Pen(Color.Blue);
        private SolidBrush s9 = new SolidBrush(Color.Blue);
        private SolidBrush ZoneBrush1 = new SolidBrush(Color.Blue);
        private SolidBrush ZoneBrush2 = new SolidBrush(Color.Blue);
        private SolidBrush ZoneBrush3 = new SolidBrush(Color.Blue);
        private Pen HLCRUPPen = new Pen(Color.Blue);
        private Pen HLCRDPPen = new Pen(Color.Blue);
        private SolidBrush ZoneBrush4 = new SolidBrush(Color.Blue);
        private SolidBrush HighlightBrush = new SolidBrush(Color.DarkGray);
        private SolidBrush brushBlue = new SolidBrush(Color.Blue);
        /// <summary>
        /// Fixed font created per instance, independent of the configurable font applied to
        /// RangeFont in the constructors.
        /// </summary>
        private Font firstRowFont = new Font("Segoe UI", 10f);
        private string tblstudyname = string.Empty;
        /// <summary>
        /// Initial zoom state and zoom limit; these are starting values only and are read by code
        /// elsewhere in the class.
        /// </summary>
        private char cZoomType = 'N';
        private int zoomlimit = 5;
        /// <summary>
        /// Created eagerly, so every chart instance owns its own study-modification form from
        /// construction onward.
        /// </summary>
        public frmModifyStudy ofrmModifyStudy = new frmModifyStudy();
        private string sourcePath = "";
        private List<MarketWatchItem> lstFnOWatchList = new List<MarketWatchItem>();
        private List<int> lstStart = new List<int>();
        /// <summary>
        /// Public map from graph key to a list of data items; it starts empty and other code may
        /// read or fill it directly.
        /// </summary>
        public Dictionary<GraphKey, List<GraphDataItem>> DummyDataVal = new Dictionary<GraphKey, List<GraphDataItem>>();
        private bool hasFirstPriceData = true;
        /// <summary>
        /// Default range font; a constructor replaces it when Constants._FontFamily is set.
        /// </summary>
        private Font RangeFont = new Font("Microsoft Sans Serif", 8.5f);
        private Pen rightLinePen = new Pen(Color.Blue);
        public string indOHLC = "";
        public List<Tick> lstOISRTicks = new List<Tick>();
        private SolidBrush brushGreen = new SolidBrush(Color.Green);
        private bool isFirstPaint = true;
        public IgniteCall tempIgCall = new IgniteCall();
        public IgniteHitList tempIgHL = new IgniteHitList();
        public List<ChartPage> lstStockInvestorChartPage = new List<ChartPage>();
        public string LastKey = string.Empty;
        private Dictionary<string, string> dicCallData = new Dictionary<string, string>();
        private Dictionary<string, string> dicPutData = new Dictionary<string, string>();
        public XltOptCall tempXltOptCall = new XltOptCall(true);
        private Dictionary<string, Dictionary<string, string>> lstXLTData = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, List<TotalOIData>> dicNlxltOIData = new Dictionary<string, List<TotalOIData>>();
        private List<string> indiStudies = new List<string>();
        public string CCIStudyName = string.Empty;
        private string ScripNStudy = string.Empty;
        /// <summary>
        /// Starts true, so a chart that has not begun drawing counts as complete.
        /// </summary>
        private bool _IsDrawingComplete = true;
        private string _text = "";
        private string _zoomTickControl = "";
        private string _warehouse = "";
        private string _typedText = "";
        /// <summary>
        /// Starting candle width and base row and price-scale values; other members of the class
        /// read and change them.
        /// </summary>
        private int _CandleWidth = 100;
        private List<ScripData> _watchlist = new List<ScripData>();
        public bool isMouseUp = true;
        public List<GraphDataItem> RatrData = new List<GraphDataItem>();
        private SolidBrush GreenBrush = new SolidBrush(Color.Red);
        private SolidBrush RedBrush = new SolidBrush(Color.Green);
        private int _baseRow = 5;
        private int _priceScale = 2;
        private Pen BoxPen = new Pen(Color.DarkBlue);
        private Pen BandPen = new Pen(Color.DarkOrange);
        private Pen LinePenGrey = new Pen(Color.DarkBlue);
        private SolidBrush KongBanano = new SolidBrush(Color.Red);
        private Pen UpArrowPen = new Pen(Color.DarkGray);
        private Pen DownArrowPen = new Pen(Color.DarkGray);
        private Pen RedArrowPen = new Pen(Color.DarkGreen);
        private Pen GreenArrowPen = new Pen(Color.DarkGreen);
        private Pen YellowArrowPen = new Pen(Color.DarkGreen);
        internal Pen BlackArrowPen = new Pen(Color.DarkGray);
        internal Pen grayArrowPen = new Pen(Color.DarkGray);
        internal Pen limeGreenArrowPen = new Pen(Color.DarkGray);
        private Pen hhhhPen = new Pen(Color.Blue);
        private Pen llllPen = new Pen(Color.Blue);
        private Pen VJLinePen = new Pen(Color.DarkBlue);

        /// <summary>
        /// Builds the chart from loose scrip details. It writes into the existing GraphKey object
        /// field by field instead of replacing it, and it marks codes containing "F&amp;O_" as
        /// futures and options. Unlike the GraphKey constructor, it has no try/catch, so any
        /// exception reaches the caller.
        /// </summary>
        public GraphContainer(string scripCode, string scripName, string exchange, object sender)
        {
            this.InitializeComponent();
            this.currentTickDetail = new TickDetail();
            this.rcDatr = new Rectangle();
            base.Dock = DockStyle.Fill;
            this.ChartMode = WinFormChartConstant.Mode.MyAnalysis;
            this.parent = sender;
            this.BackColor = Color.Black;
            this.GraphKey.ScripCode = scripCode;
            this.GraphKey.Exchange = exchange;
            this.GraphKey.DataType = Constants.GraphDataType.Scrip;
            // Here IntervalType is copied from Interval for every code; the other constructor
            // copies it only for codes not starting with "F&O_".
            this.GraphKey.IntervalType = this.GraphKey.Interval;
            this.TabToolTip = scripName;
            IndicatorType = IndicatorType.Select;
            // Contains matches "F&O_" anywhere in the code, but the volume pane below checks
            // StartsWith. For example, "X_F&O_1" gets the FuturesAndOption type but no volume
            // pane.
            if (this.GraphKey.ScripCode.Contains("F&O_"))
            {
                this.GraphKey.DataType = Constants.GraphDataType.FuturesAndOption;
            }
            // Must come before the GraphDesigner calls below, since each designer receives
            // this.graphData.
            this.graphData = new GraphDataHolder(this);
            this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
            this.SetGraphInterval();
            // UserPaint with AllPaintingInWmPaint means all drawing happens in OnPaint without a
            // separate background erase. OptimizedDoubleBuffer draws off-screen to avoid flicker,
            // and ResizeRedraw repaints the whole control on every resize.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.oToolHolder = new LatestToolHolder();
            // Wraps this control's fill, add, update and progress methods in ChartBuffer delegate
            // types and stores them. Buffer notifications then reach ChartBuffer_OnFill, NewData,
            // UpdateData and ChartBuffer_OnProgress on this instance.
            ChartBufferOnFill = new ChartBuffer.OnDataFillHandler(this.ChartBuffer_OnFill);
            ChartBufferOnAdd = new ChartBuffer.OnDataAddHandler(this.NewData);
            ChartBufferOnUpdate = new ChartBuffer.OnDataUpdateHandler(this.UpdateData);
            ChartBufferOnProgress = new ChartBuffer.OnDataProgressHandler(this.ChartBuffer_OnProgress);
            // Registers the main price designer under "PRICEBAR_1" as a line graph, with light
            // green and dark red pens.
            this.graphInstContainer.Add("PRICEBAR_1", new GraphDesigner(this, true, true, WinFormChartConstant.GraphType.Line, "PRICEBAR_1", this.graphData, 1, 2, null, "PRICEBAR_1", null, new Pen(Color.LightGreen), new Pen(Color.DarkRed), true, null));
            // Caches the price designer so later code does not need the dictionary lookup.
            this.avh = this.graphInstContainer["PRICEBAR_1"];
            // Both buffer maps start empty; they are created after the designers, and nothing is
            // added to them during construction.
            this.mapListChartBufferContainer = new Dictionary<string, ChartBuffer>();
            this.mapListRatrChartBufferContainer = new Dictionary<string, ChartBuffer>();
            if (this.GraphKey.ScripCode.StartsWith("F&O_"))
            {
                this.graphInstContainer.Add("VOLUME_3", new GraphDesigner(this, true, true, WinFormChartConstant.GraphType.Volume, "VOLUME_3", this.graphData, 3, 1, null, "VOLUME_3", null, new Pen(Color.DarkTurquoise), new Pen(Color.DarkTurquoise), true, null));
                // The volume designer is always registered for "F&O_" codes, but it is shown only
                // when the chart is not part of a chart book.
                if (!this.IsChartBook)
                {
                    this.graphInstContainer["VOLUME_3"].ShowGraph(0);
                }
            }
            BlockStudy();
            // Writes a static value, so the most recently constructed chart sets the global
            // current interval.
            Constants.CurrentGrInterval = this.GraphKey.CurrentGrInterval;
            // Both events are application-wide, so these handlers receive unhandled exceptions
            // from any WinForms thread or WPF dispatcher code, not only this chart's. Only this
            // constructor subscribes them.
            Application.ThreadException += new ThreadExceptionEventHandler(this.ThrowUnhandledExceptionThread);
            System.Windows.Application.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.ThrowUnhandledExceptionApp);
            // A configured font family overrides the default RangeFont, using its family, size and
            // style.
            if (Constants._FontFamily != null)
            {
                this.RangeFont = new Font(Constants._FontFamily.FontFamily, (float)Constants._FontFamily.Size, Constants._FontFamily.Style);
            }
        }

        /// <summary>
        /// Builds the chart from a ready-made graph key and stores that object as GraphKey, so
        /// later writes such as DataType go to the passed-in key. Any exception is reported with
        /// the "C14.0:" tag and swallowed, which can leave the control only partly set up.
        /// </summary>
        public GraphContainer(GraphKey graphKey, object sender)
        {
            try
            {
                this.InitializeComponent();
                this.currentTickDetail = new TickDetail();
                base.Dock = DockStyle.Fill;
                this.ChartMode = WinFormChartConstant.Mode.MyAnalysis;
                IndicatorType = IndicatorType.Select;
                this.parent = sender;
                this.GraphKey = graphKey;
                this.rcDatr = new Rectangle();
                // Environment-module users and brokers get MyAnalysis mode, which is the same
                // value set a few lines above.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ENV) || UserInfo.IsUserBroker)
                {
                    this.ChartMode = WinFormChartConstant.Mode.MyAnalysis;
                }
                // Called here before graphData and the designers exist, whereas the other
                // constructor calls it after the volume pane is set up.
                BlockStudy();
                this.TabToolTip = graphKey.ScripName;
                if (this.GraphKey.ScripCode.Contains("F&O_"))
                {
                    this.GraphKey.DataType = Constants.GraphDataType.FuturesAndOption;
                }
                this.graphData = new GraphDataHolder(this);
                this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                this.SetGraphInterval();
                base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                this.oToolHolder = new LatestToolHolder();
                ChartBufferOnFill = new ChartBuffer.OnDataFillHandler(this.ChartBuffer_OnFill);
                ChartBufferOnAdd = new ChartBuffer.OnDataAddHandler(this.NewData);
                ChartBufferOnUpdate = new ChartBuffer.OnDataUpdateHandler(this.UpdateData);
                ChartBufferOnProgress = new ChartBuffer.OnDataProgressHandler(this.ChartBuffer_OnProgress);
                this.graphInstContainer.Add("PRICEBAR_1", new GraphDesigner(this, true, true, WinFormChartConstant.GraphType.Line, "PRICEBAR_1", this.graphData, 1, 2, null, "PRICEBAR_1", null, new Pen(Color.LightGreen), new Pen(Color.DarkRed), true, null));
                this.avh = this.graphInstContainer["PRICEBAR_1"];
                this.mapListChartBufferContainer = new Dictionary<string, ChartBuffer>();
                this.mapListRatrChartBufferContainer = new Dictionary<string, ChartBuffer>();
                if (this.GraphKey.ScripCode.StartsWith("F&O_"))
                {
                    this.graphInstContainer.Add("VOLUME_3", new GraphDesigner(this, true, true, WinFormChartConstant.GraphType.Volume, "VOLUME_3", this.graphData, 3, 1, null, "VOLUME_3", null, new Pen(Color.DarkTurquoise), new Pen(Color.DarkTurquoise), true, null));
                    if (!this.IsChartBook)
                    {
                        this.graphInstContainer["VOLUME_3"].ShowGraph(0);
                    }
                }
                else
                {
                    this.GraphKey.IntervalType = this.GraphKey.Interval;
                }
                Constants.CurrentGrInterval = this.GraphKey.CurrentGrInterval;
                if (Constants._FontFamily != null)
                {
                    this.RangeFont = new Font(Constants._FontFamily.FontFamily, (float)Constants._FontFamily.Size, Constants._FontFamily.Style);
                }
            }
            catch (Exception exception)
            {
                // The exception text is sent as a notification rather than rethrown, so the caller
                // always receives an instance.
                GeneralEvents.Reference.SendEventIntimationMsg(this, "C14.0: " + exception.ToString());
            }
        }

        /// <summary>
        /// Static study state is shared by all GraphContainer instances, so a change made through
        /// one chart is seen by every other chart in the process.
        /// </summary>
        private static string lastStudyKey = string.Empty;
        private static string lastStudyValue = string.Empty;
        private static Dictionary<string, bool> studyVisibility = new Dictionary<string, bool>();
        private static Dictionary<string, bool> studyLock = new Dictionary<string, bool>();
        private static List<string> loadedStudies = new List<string>();

        /// <summary>
        /// Calls the base first so Paint event subscribers run, then forces ForeColor to black on
        /// every paint before DrawGraph renders the chart onto e.Graphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.ForeColor = Color.Black;
            this.DrawGraph(e);
        }

        /// <summary>
        /// Builds an interval key fragment for a drawing tool. If DrawnInterval exactly matches a
        /// name in Constants.DailyIntervals, the result is "~" + interval + "~"; any other value
        /// gets the "WEEKLY" prefix. For example, a non-matching "X" gives "WEEKLYX~". The match is
        /// case-sensitive, and a null interval gives "WEEKLY~".
        /// </summary>
        public string GetToolDataTypeInterval(ITool tool)
        {
            string str = string.Empty;
            try
            {
                // Enum.GetNames returns the member names as strings, so only a name matches, not a
                // numeric value.
                if (!Enum.GetNames(typeof(Constants.DailyIntervals)).ToList<string>().Contains(tool.DrawnInterval))
                {
                    str = "WEEKLY" + tool.DrawnInterval + "~";
                }
                else
                {
                    str = "~" + tool.DrawnInterval + "~";
                }
                return str;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.SendEventIntimationMsg(this, "C0270: " + exception.ToString() + "~" + exception.StackTrace);
                return str;
            }
        }
    }
}
