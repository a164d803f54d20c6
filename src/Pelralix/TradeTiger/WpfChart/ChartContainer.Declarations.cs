#region NameSpaces

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using WForms = System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Shapes;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Factory = Pelralix.TradeTiger.WpfChart.Factory;
using System.Collections.ObjectModel;


#endregion

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer
    {
        #region Member Variables

        /// <summary>
        /// What happened to a study's pane, for ResetGridPosition and SaveOpenWindow.
        /// </summary>
        public enum StudyAction { Added, Removed, Arranged }

        public WPFChartConstants.ToolTypes CurrentToolType;
        public bool isVolumePlus = false;
        public int StudyPosition = 0;

        //Pattern Finder
        private List<string> lstCommonPatternList;


        private cStudyInfo objStudyInfo;
        private CustomInterval customInterval;

        //Pattern Finder
        private List<MenuItem> lstCondlestickPattern;

        /// <summary>
        /// Stays null until it is assigned. Any code that indexes it must check for null first.
        /// </summary>
        public bool[] CandlePatterns = null;

        public ToolsCollection objToolsCollection;
        public SymbolCollection objSymbolCollection;
        public WpfXYChartDataInfo ChartDataInfo;
        /// <summary>
        /// Starts true, so the first tick is treated as current until something clears the flag.
        /// </summary>
        public bool CurrentTickFlag = true;
        /// <summary>
        /// Null until the first tick is stored.
        /// </summary>
        private Tick lastTick;

        public Point MouseDownPoint;
        public Point ZoomMouseDownPoint;

        public Brush ChartBackground;

        //Cross hair Variable

        private Brush _blurFocusStroke;
        private Brush _bgfocusedhairs;

        //Indicator

        private Canvas cnvsIndicator;
        private Canvas cnvsIndicatorUpper;
        /// <summary>
        /// Defaults to 0 until an interval is recorded.
        /// </summary>
        public int PreviousGraphKeyInterval = 0;

        private Dictionary<string, CrossHairData> dicCrossHairData;
        private Dictionary<string, CrossHairData> dicCrossHairDataUpper;

        private List<Line> lstCrossHairLines;
        public List<string> lstCandleStickPattern = new List<string>();
        public Dictionary<string, IPattern> DicPatternList =
            new Dictionary<string, IPattern>();

        public Dictionary<int, StackPanel> DicCaptionStackPanel =
            new Dictionary<int, StackPanel>();

        public Dictionary<int, Canvas> DicUpperMostCanvas =
            new Dictionary<int, Canvas>();

        public Dictionary<string, IStudy> DicStudies =
            new Dictionary<string, IStudy>();

        public Dictionary<string, Factory.ICharts> DicICharts =
            new Dictionary<string, Factory.ICharts>();

        public Dictionary<string, cStudyInfo> DicModStudyInfoCollection =
            new Dictionary<string, cStudyInfo>();

        public Dictionary<string, CrossHairData> dicDataWindow =
            new Dictionary<string, CrossHairData>();

        public Dictionary<string, Dictionary<string, string>> dicAdvOptions =
            new Dictionary<string, Dictionary<string, string>>();

        //Indicator Modified.
        public ObservableCollection<IndicatorModificationData> lstIndicatorModData =
            new ObservableCollection<IndicatorModificationData>();

        public List<Symbols> lstSymbols = new List<Symbols>();
        public List<TextBlocks> lstTexts = new List<TextBlocks>();

        public List<DeliveryPercentageGraphMaster> lstdpGraphMaster =
            new List<DeliveryPercentageGraphMaster>();

        private List<TextBlock> lstToolTips;
        private Cursor myCursor;
        private Rectangle rectBack;
        private String myScripName = "";

        //DataWindow
        public TextBlock txtBDate;

        public TextBlock txtBOpen;
        public TextBlock txtBHigh;
        public TextBlock txtBLow;
        public TextBlock txtBClose;
        public TextBlock txtBQty;
        public TextBlock txtBTime;

        private StackPanel spFundamental;

        //CrossHairWindow
        public TextBlock txtBDayHigh;

        public TextBlock txtBDayLow;
        public TextBlock txtBPerChange;
        public TextBlock txtBPerChangeValue;
        public Canvas cnvsPercent;

        private StackPanel spMovingAverage;
        private StackPanel spIndicatorUpper;
        private Line horizontalLine;
        private Line horizontalLineLower;

        public Polyline upTriangle;
        public Polyline downTriangle;
        public TextBox txtInsertText;


        public WPFChartConstants.ChartTypes oChartType;

        public WPFChartConstants.ChartTypes oChartTypePrev;
        public MyConstant.GraphIntervalType oIntervalType;

        public WPFChartConstants.CursorTypes oCursorType;

        public PolyLine.cPolyLine oCAreaChart;
        public line.cLine oCLineChart;
        public CandleStick.cCandleStick oCCandleChart;
        public StockBar.cStockBar oCStockBarChart;
        public Bar.cBar oCBarChart;


        DataWindow dataWindowFloating;

        AddSymbol AddSymWnd;



        #region Member variables

        //Common graphical view
        public bool isPartOfGraphicalView = false;

        //Common Graphical View
        public bool isCustomDaysChart;
        public bool isFiveDaysChart;
        /// <summary>
        /// Holds a placeholder text until a caller sets it.
        /// </summary>
        public string basicChartFunction = "SampleName";
        #endregion

        #region member variables for KeyBoard

        private bool mnuEqual;
        private bool mnuIncrement;
        private bool mnuDecrement;
        private bool mnuIndicator;
        private bool mnuCHSwitch;
        private bool mnuKeyVolume;
        private bool mnuDrawing;
        private bool mnuCrsrTimeDate;
        private bool mnuKeyNumber;
        private bool mnuQuantityTime;
        private bool mnuLineType;
        //DataWindow
        private bool mnuSltAll;
        public bool isTextBlockFocused;
        //Rubber band
        private bool mnuRBand;
        private bool mnuFitFill;
        private bool mnuDataType;

        private bool mnuSimulation;

        #endregion

        #region Member Variables for Updation

        public int trackerBallIndex;

        #region Member varaibles for not updation

        /// <summary>
        /// Starts at 0 because it has no initializer.
        /// </summary>
        public int IndicatorCounter;
        private string str;

        #endregion

        #endregion

        public double TickSpace;

        #endregion

        #region events

        /// <summary>
        /// These handler fields are private and are not declared as events, so outside code cannot
        /// subscribe with +=; they are only set from inside this class. Each one stays null until
        /// it is assigned, so every call through it needs a null check first.
        /// </summary>
        private OnScripDragedHanlder OnScripDragedEvent;
        private OnWPFChartMouseUpHandler OnWPFChartMouseUpEvent;
        private OnVolumeClosedHandler OnVolumeClosedEvent;
        // Backing fields of ChartContainer's OnAdvanceGraphOptionAdded/Closed and OnRefreshGraph events (the
        // events hold the readable names, so the fields keep the names their readers use).
        private OnAdvanceGraphOptionAddedHandler ej;
        private OnAdvanceGraphOptionClosedHandler ek;
        private OnRefreshGraphHandler el;
        private OnInvokeMarketDepthHandler OnInvokeMarketDepth;
        private OnChangeScripHandler OnCahangeScrip;

        // Backing field of ChartContainer's OnShortCutPressed event.
        private OnShortCutPressedHandler eo;
        private OnShortCutKeyPressHandler OnShortCutKeyPressEvent;
        private OnResetCorpActionHandler OnResetCorpActionClickEvent;
        /// <summary>
        /// Unlike the private handler fields above, these three are public events, so the host
        /// window subscribes to them directly. Raising one with no subscribers means invoking a
        /// null delegate, so check it before raising.
        /// </summary>
        public event OnChartDrawCompletedHandler OnChartDrawCompletedEvent;
        public event SendCurrentTickRequestHandler SendCurrentTickRequestEvent;
        // Backing field of ChartContainer's OnDataTypeChanged event.
        private OnDataTypeChangedHandler et;

        private OnLogScaleHandler OnLogScaleEvent;

        #endregion

        #region Chart state

        private DependencyObject hitTestElement;
        private bool isDragStarted;
        private TickListing tickListing;
        private bool isTickListingShown;

        private bool isResizing;
        private Point resizeStartPoint;
        private Size resizeStartSize;
        private ContextMenu chartContextMenu;
        private cCanvasInfo currentCanvasInfo;
        private ChartBuffer chartBuffer;
        private WPFGeneralChartSettings generalChartSettings;
        private ToolWindow parentToolWindow;
        private GraphKey graphKey;
        private string strGraphKey;
        private Canvas selectedCanvas;
        private string selectedCanvasKey;
        private Dictionary<string, cCanvasInfo> dicCanvasInfo;
        private Dictionary<string, SerializedCanvasInfo> dicSerializedCanvasInfo;
        // Backing field of ChartContainer's lstTools property (the property holds the readable name).
        private List<ITools> gz;
        private string strFormatKey;
        private string strFormatValue;
        private string strFormatType;
        private WPFChartConstants.lineStyle horizontalGridStyle;
        private WPFChartConstants.lineStyle verticalGridStyle;
        private Visibility gridVisibility;
        /// <summary>
        /// This is a System.Drawing (GDI+) font in a WPF control. It is IDisposable, so whoever
        /// replaces it owns releasing the old one.
        /// </summary>
        private System.Drawing.Font chartFont;
        private Brush fontBrush;
        private Canvas activeCanvas;
        private long startTicks;
        private long endTicks;
        /// <summary>
        /// These scaling values are float, not double, so arithmetic that mixes them with WPF
        /// double coordinates converts between the two types.
        /// </summary>
        private float minValue;
        private float maxValue;
        private float valueRange;
        private float scaleFactor;
        private float pixelHeight;
        private string strLastDate;
        private string strLastTime;
        private string strLastPrice;
        private MenuItem selectedMenuItem;

        #endregion

        #region public Events and Methods

        /// <summary>
        /// The type name is spelled this way, and the field above refers to it by that name, so a
        /// rename has to change both.
        /// </summary>
        public delegate void OnScripDragedHanlder(Symbols sym);

        public delegate void OnWPFChartMouseUpHandler(Symbols sym);

        public delegate void OnVolumeClosedHandler(string strPivotKey);

        public delegate void OnAdvanceGraphOptionAddedHandler(string replyMessage, string dicReportIndicatorModValue, string Type);

        public delegate void OnAdvanceGraphOptionClosedHandler(string replyMessage, string dicReportIndicatorModValue, string Type, string strGraphkeyClosed);

        public delegate void OnRefreshGraphHandler(List<cStudyInfo>objcStudyInfo, string Type, GraphKey Key, bool IsCommonGraph,
            string strGraphkeyClosed);

        public delegate void OnInvokeMarketDepthHandler(string symbol);

        public delegate void OnChangeScripHandler(string strGraphKey);

        public delegate void OnShortCutPressedHandler(List<string> Action, string strAction);

        public delegate void OnShortCutKeyPressHandler(List<string> Action, string strAction);

        public delegate void OnResetCorpActionHandler(GraphKey oKey);
       
        /// <summary>
        /// Carries the scrip code, format, indicator name and chart time that a handler needs to
        /// request the current tick.
        /// </summary>
        public delegate void SendCurrentTickRequestHandler(string scripCode, string format, string indicatorName, DateTime graphDateTime);

        /// <summary>
        /// Reports one integer to the handler when a chart draw completes.
        /// </summary>
        public delegate void OnChartDrawCompletedHandler(int extractedAt);

        public delegate void OnDataTypeChangedHandler(string scripName);

        /// <summary>
        /// Passes the scrip name together with the new log-scale state, so one handler can serve
        /// several charts.
        /// </summary>
        public delegate void OnLogScaleHandler(string scripName, bool isLogScale);

        #endregion
    }
}
