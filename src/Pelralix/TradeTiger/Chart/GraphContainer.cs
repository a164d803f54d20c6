/*
 * Holds the state of a Windows Forms chart control as fields. These include interaction flags,
 * hit-test rectangles, drawing-tool coordinates, price and study data lists, keyed chart buffers,
 * timers, context-menu items and private handler fields. The class declares no logic of its own,
 * so every field begins at its C# default unless it has an initializer. Reference fields such as
 * the buffers, templates, timers, pens and images are null until assigned. A few members are
 * static and so are shared by every instance, and one Win32 function is imported for loading
 * cursors from a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Indicators;
using Timer = System.Timers.Timer;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Both load flags start false, like every bool field here that has no initializer.
        /// </summary>
        private bool isGraphLoaded;
        private bool isFirstLoad;

        public bool IsFromCompareGraphToolBar;
        public List<GraphDataItem> lstDailyDataForPEBand;
        /// <summary>
        /// These gesture flags are independent fields, so nothing in their declarations stops
        /// several of them being true at the same moment.
        /// </summary>
        private bool isDrawingStarted, isDrawingCompleted, isToolMoving, isToolResizing;
        public bool isPartOfGraphicalView;
        public bool IsLoadChartContainer;
        public bool iscurrency;
        public bool isIgnite;
        public bool isRenkoIntervalChanged;
        public bool isGraphRemoved, anyAreaAdjustment;
        public bool IsStudyYMinYMaxChnaged;

        /// <summary>
        /// The buffers are keyed by string with the default comparer, which matches keys ordinally
        /// and case-sensitively, so keys must be built with identical casing. The dictionary has no
        /// initializer and is null until created.
        /// </summary>
        private Dictionary<string, ChartBuffer> chartBuffers;
        /// <summary>
        /// Public const strings are copied into every assembly that references them when that
        /// assembly is compiled, so changing either value means rebuilding those assemblies too.
        /// </summary>
        public const string NiftyKey = "NC$20000$1$D$0$0$0$0";
        public const string SensexKey = "BC$999901$1$D$0$0$0$0";
        public List<GraphDataItem> lstNiftyData;
        public List<GraphDataItem> lstSensexData;
        /// <summary>
        /// This dictionary is separate from chartBuffers, so the same key can map to different
        /// buffers in each, and clearing one leaves the other untouched.
        /// </summary>
        private Dictionary<string, ChartBuffer> compareChartBuffers;
        /// <summary>
        /// It starts at 0.0f. Float division by zero gives Infinity or NaN instead of throwing, so
        /// a non-zero value must be assigned before anything divides by it.
        /// </summary>
        private float zoomFactor;

        public bool isLoadLocal;
        private string lastScripKey = string.Empty;
        public bool isOnZoneBorder;
        /// <summary>
        /// This field and the handler fields that follow hold null until a delegate is assigned.
        /// Invoking a null delegate throws NullReferenceException, so each call site needs a null
        /// check or the ?.Invoke form.
        /// </summary>
        private OnAddToMWandSaveScripListHandler onAddToMarketWatch;

        private OnGenerateCallHandler onGenerateCall;
        private OnGenerateHLHandler onGenerateHL;
        private OnOddEnhancerCallHandler onOddEnhancerCall;

        private OnDetailOpenHandler onCallDetailOpen;

        /// <summary>
        /// Right-button state is kept in its own flag, so a left press and a right press can be
        /// tracked at the same time.
        /// </summary>
        private bool isMouseDown, isMouseMoved, isRightMouseDown, isDragging;
        public bool isClickedOnAreaBorder;
        private OnATCOrderWindowOpenHandler onATCOrderWindowOpen;
        private OnATCOrderWindowOpenHandlerNew onATCOrderWindowOpenNew;
        private OnADDCurrentTickDataHandler onADDCurrentTickData;
        /// <summary>
        /// Image holds unmanaged GDI+ resources and implements IDisposable. Whatever code loads
        /// these images owns them and should dispose them when the control goes away.
        /// </summary>
        private Image imgZoomIn, imgZoomOut, imgClose, imgSettings, imgMaximize;
        /// <summary>
        /// Rectangle is a value type, so each field is its own copy and starts as (0,0,0,0).
        /// Rectangle.Contains on a zero-width rectangle returns false, so a hit test against a
        /// rectangle that has not been set never matches.
        /// </summary>
        private Rectangle rectZoomIn, rectZoomOut, rectClose, rectSettings, rectMaximize, rectScrollLeft, rectScrollRight, rectScrollBar, rectScrollThumb, rectLegend, rectTitle, rectPriceAxis, rectTimeAxis, rectOverview, rectSelection;
        public Rectangle rcDatr;
        public string MouseDownDataTypeInterval, MouseUpDataTypeInterval;
        /// <summary>
        /// Point is a value type that defaults to (0,0), so an unset drag point cannot be told
        /// apart from a real one at the control's top-left corner.
        /// </summary>
        private Point dragStartPoint, dragEndPoint;

        public GraphDataHolder graphData = null;
        /// <summary>
        /// The kind of records the chart shows (Constants.GraphDataType.TICK for a tick chart); GraphDataHolder reads it.
        /// </summary>
        public Constants.GraphDataType GraphDataTypeMedium { get; set; }
        /// <summary>
        /// This is the per-instance template, while objGlobalGraphTemplate is a single static
        /// reference shared by every container.
        /// </summary>
        public GraphTemplate objGraphTemplate = null;

        /// <summary>
        /// Because it is static, one template reference is shared by every GraphContainer in the
        /// process. Assigning it from one chart changes what all the others see, and the object
        /// stays reachable for the life of the process.
        /// </summary>
        public static GraphTemplate objGlobalGraphTemplate = null;

        /// <summary>
        /// This static counter is shared by all instances. A plain ++ on it is not atomic, so
        /// increments from more than one thread need Interlocked.Increment.
        /// </summary>
        private static int instanceCounter;

        public int tradeStartIndex,
            tradeEndIndex;
        private string tradeSummaryText ="";
        public Color tradeColor;
        public Rectangle rectTotalTrade;
        public Rectangle rectLargestWin;
        public Rectangle rectLargestLoss;

        public ITool SelectedTool = null;

        public DataTable dtTmpTickList;
        public DataTable profitGraph;

        /// <summary>
        /// It is typed as Object, so callers must cast it to a concrete type before use. A direct
        /// cast to the wrong type throws InvalidCastException, while the as operator returns null
        /// instead.
        /// </summary>
        public Object parent;

        public CandleStick oCandleStick = null;


        private TickDetail currentTickDetail = null;

        /// <summary>
        /// This list is static and mutable, so every instance reads the same one, and an Add or
        /// Remove from any chart changes it for all of them. It starts with five values, from 60 to
        /// 300 in steps of 60.
        /// </summary>
        public static List<int> lstIntervalData = new List<int>() { 60, 120, 180, 240, 300 };

        private string selectedScripCode, selectedExchangeCode;

        private GraphDesigner graphDesigner = null;

        private int selectedAreaIndex;

        /// <summary>
        /// It starts as the text "0" instead of null, so it can be shown or parsed before any price
        /// is stored, and float.Parse on it gives 0.
        /// </summary>
        private string lastPriceText = "0";


        private long startTicks, endTicks;

        private bool isOIDataRequested;
        /// <summary>
        /// A System.Timers.Timer has AutoReset true by default, so Elapsed repeats every Interval
        /// until Stop or Dispose is called. It implements IDisposable, so it should be disposed
        /// along with the control.
        /// </summary>
        public System.Timers.Timer OIDataTimer;

        private string oiScripKey = string.Empty;

        private List<DeliveryPercentageGraphMaster> deliveryPercentageData = null;
        /// <summary>
        /// All three start at 0, so any mapping multiplied by an unset scale collapses every value
        /// to the offset.
        /// </summary>
        private float yScale, yOffset, xScale;
        private int visibleCandleCount;

        public bool IsMargin = false;

        private Point selectionStartPoint, selectionEndPoint;

        private bool isSelecting;
        private string selectedToolName;


        private GraphKey currentGraphKey;
        /// <summary>
        /// It has no initializer, and a lock statement on a null reference throws
        /// ArgumentNullException. It must therefore be assigned before any lock uses it, and every
        /// block guarding the same state must lock the same instance.
        /// </summary>
        private Object syncLock;


        /// <summary>
        /// Pen implements IDisposable and wraps a GDI+ handle, so the code that creates these pens
        /// owns them and should dispose them. Replacing a pen without disposing the old one leaves
        /// that handle to the finalizer.
        /// </summary>
        public Pen UpPR, DownPR;

        private int redrawCount = 0;
        public List<GraphDataItem> PriceRelVal;
        /// <summary>
        /// A private const, so its value is fixed when this class is compiled and cannot be changed
        /// at run time.
        /// </summary>
        private const string TickDataType = "T";

        private bool isEntryLineDragging, isExitLineDragging;
        public Rectangle rectTrigSymbol;
        /// <summary>
        /// The two mode fields start with different values. previousMode begins as None, so it
        /// holds no earlier mode until one is stored.
        /// </summary>
        private WinFormChartConstant.Mode currentMode = WinFormChartConstant.Mode.Write;

        private WinFormChartConstant.Mode previousMode = WinFormChartConstant.Mode.None;

        private int selectedToolIndex = 0;

        /// <summary>
        /// letobj of LetterNew Type.
        /// </summary>
        public LetterNew letobj = null;

        /// <summary>
        /// This is a public field rather than a property, so other code can change it without any
        /// notification or validation running.
        /// </summary>
        public bool IsPaused;

        private OnXltOptGenerateCallHandler onXltOptGenerateCall;
        private OnOpenAddScripHandler onOpenAddScrip;
        private OnSingleScripDragedHanlder onSingleScripDraged;
        private OnOpenGraphSettingsHandler onOpenGraphSettings;
        private OnRefreshGraphHandler onRefreshGraph;
        private OnInvokeMarketDepthHandler onInvokeMarketDepth;
        private OnGraphLinkPeriodChangedHandler onGraphLinkPeriodChanged;
        private OnGraphSettingsClickHandler onGraphSettingsClick;
        private OnMultiGraphToolsDrawHandler onMultiGraphToolsDraw;
        private OnBuySellHanlder onBuySell;
        private OnBuySellHanlderNew onBuySellNew;
        private OnIntervalChangeHandler onIntervalChange;
        private OnEntryLineHandler onEntryLine;
        private OnAlert2GraphReqHandler onAlert2GraphReq;
        private OnDeleteAllAlertListHandler onDeleteAllAlertList;
        private OnDeleteAlertHandler onDeleteAlert;
        private OnModifyAlertHandler onModifyAlert;
        private OnModifyAlertCompletedHandler onModifyAlertCompleted;
        private OnAddToPriceAlertHandler onAddToPriceAlert;
        private SaveAlertHandler saveAlert;
        private OnGraphLinkByScripHandler onGraphLinkByScrip;
        private OnGraphLinkByExchangeHandler onGraphLinkByExchange;
        private OnSubScriptionHandler onSubScription;
        private OnOICurrentTickHandler onOICurrentTick;
        private OnCompareChartClosedHandler onCompareChartClosed;
        private OnOISRAddedToChartHandler onOISRAddedToChart;
        private OnOISRMultiFeedToChartHandler onOISRMultiFeedToChart;

        public int RsiDivergenceStartIndex = 0;
        public int RsiDivergenceEndIndex = 0;
        public string StudyPlotPattern = String.Empty;
        public int PlotNoOfCandle = 0;
        /// <summary>
        /// It has no access modifier, so it is private, as are the other unmarked fields below.
        /// </summary>
        bool makenewcandle;

        private bool isTrendLineDrawing;
        private WinFormChartConstant.ChartType previousChartType;
        private string trendLineKey = string.Empty;

        /// <summary>
        /// Each trend line end keeps both a long time value and float screen coordinates, so the
        /// two descriptions of the same point can drift apart if only one side is updated.
        /// </summary>
        private long trendLineStartTime;
        private float trendLineStartX, trendLineStartY, trendLineEndX, trendLineEndY;

        private long retracementStartTime;
        private float retracementStartPrice;
        private long retracementEndTime;
        private float retracementEndPrice;
        private long lineTime;
        private string lineKey = string.Empty;


        private float lineStartPrice, lineEndPrice;
        private long lineEndTime;
        private string lineToolKey = string.Empty;


        /// <summary>
        /// Three coordinate pairs are stored next to a point count. Float fields start at 0, so any
        /// point not yet set sits at the origin.
        /// </summary>
        private float fibX1, fibY1, fibX2, fibY2, fibX3, fibY3;
        private int fibPointCount;

        private Rectangle fibExtensionRect;

        private Rectangle fibTimeRect, fibArcRect;

        private Rectangle fibFanRect;

        public GraphTemplate MyAnalysisGraphTemplate = null;

        private TTTrendLineNew currentTrendLine = null;

        private bool isTrendLineSelected;

        /// <summary>
        /// The start and end indexes are separate ints, and nothing here orders them, so the end
        /// index may be less than the start index.
        /// </summary>
        private int trendLineStartIndex;
        private int trendLineEndIndex;
        private bool isMovingStartPoint, isMovingEndPoint, isMovingLine, isResizingArea, isScrolling, isZooming;

        #region - Trend Line Drawing

        /// <summary>
        /// Each end of the stroke being drawn keeps its own screen position, data index and area
        /// index, so the start and end can fall in different areas.
        /// </summary>
        private float drawStartX;
        private float drawStartY;
        private float drawEndX;
        private float drawEndY;
        private int drawStartIndex;
        private int drawEndIndex;
        private int drawStartArea;
        private int drawEndArea;
        private WinFormChartConstant.GraphIntervalType drawIntervalType;

        #endregion

        /// <summary>
        /// isBufferLoaded and isBufferUpdated are separate flags, so a buffer can be marked updated
        /// whether or not it is marked loaded.
        /// </summary>
        private bool isBufferLoaded;
        private ChartBuffer currentBuffer;
        private bool isBufferUpdated;

        /// <summary>
        /// Only the Control flag is public; the Shift flag is private, so outside code can read or
        /// set the first but not the second.
        /// </summary>
        public bool iscontrolpressed;
        private bool isShiftPressed;

        public Point mouseclick;

        /// <summary>
        /// DateTime fields start at DateTime.MinValue and the index and count fields start at 0
        /// until a range is chosen.
        /// </summary>
        private DateTime rangeStartDate, rangeEndDate;
        private int rangeStartIndex;
        private int rangeEndIndex;
        private int rangeCount;

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RichTextBox richTextBox;

        private System.Windows.Forms.ToolTip toolTip;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1,
            toolStripSeparator2,
            toolStripSeparator3,
            toolStripSeparator4,
            toolStripSeparator5,
            toolStripSeparator6;

        /// <summary>
        /// Public menu fields let any holder of the control change them directly, for example by
        /// toggling Checked, Enabled or Visible.
        /// </summary>
        public ContextMenuStrip mnuPopUp;

        public ToolStripMenuItem linesToolStripMenuItem;

        public ToolStripMenuItem mnuGraph_HideUnHide;

        // The menu items, note box and pop-up that InitializeComponent (GraphContainer_Class) makes.
        public RichTextBox txtNote;
        public ToolStripMenuItem mnuGraph_Item1,
            mnuGraph_Item4,
            mnuGraph_Item5,
            mnuGraph_DepthByPrice,
            mnuGraph_SalesTrades,
            mnuGraph_SelectionTool,
            mnuDaily_Period1,
            mnuDaily_Period2,
            mnuDaily_Period3,
            mnuDaily_Period4,
            mnuDaily_Period5,
            mnuDaily_Period6,
            mnuDaily_Item7,
            mnuGraph_ChangeScrip,
            mnuGraph_Period,
            mnuGraph_Period1,
            mnuGraph_Period2,
            mnuGraph_Period3,
            mnuGraph_Period4,
            mnuGraph_Period5,
            mnuGraph_Period6,
            mnuGraph_Item2,
            mnuGraph_Item3,
            mnuGraph_SaveLoadChart,
            mnuGraph_SaveChart,
            mnuGraph_LoadChart,
            mnuGraph_SChtToJPEG,
            mnuGraph_SaveData2File,
            mnuGraph_SaveTemplate,
            mnuGraph_LoadTemplate,
            mnuGraph_SelectChartStyle,
            noneToolStripMenuItem,
            scripToolStripMenuItem,
            periodToolStripMenuItem,
            exchangeToolStripMenuItem,
            toolStripLineChart,
            mnuGraph_Tools,
            addPriceAlertToolStripMenuItem,
            toolStripInformation,
            mnuGraph_TimeTrade,
            mnuGraph_TickListing,
            mnuGraph_ScripSummary,
            toolStripDataWindow,
            toolStripPrevClose,
            toolStripPrevOpen,
            toolStripPrevHigh,
            toolStripPrevLow,
            toolStripTickAverageLine,
            bidAskPanelToolStripMenuItem,
            toolStripShowPurchaseTime,
            mnuGraph_ZoomArea,
            mnuGraph_ZoomIn,
            mnuGraph_ZoomOut,
            mnuGraph_ZoomBox,
            mnuGraph_DateRange,
            mnuGraph_ZoomReset,
            mnuGraph_ShowDepthWindow,
            mnuGraph_Item6,
            toolStripAnalytics,
            mnuAnalytics_Item1,
            mnuAnalytics_Item2,
            mnuAnalytics_Item3,
            mnuGraph_OptionStrategy,
            mnuOptionStrategy_Item1,
            mnuOptionStrategy_Item2,
            mnuOptionStrategy_Item3,
            mnuOptionStrategy_Item4,
            mnuOptionStrategy_Item5,
            mnuOptionStrategy_Item6,
            mnuOptionStrategy_Item7,
            mnuOptionStrategy_Item8,
            mnuOptionStrategy_Item9,
            mnuOptionStrategy_Item10,
            mnuOptionStrategy_Item11,
            mnuOptionStrategy_Item12,
            toolStripOptions,
            mnuOptions_Item1,
            mnuOptions_Item2,
            mnuGraph_ClearSelection,
            mnuGraph_Item7,
            mnuSettings,
            toolStripReplayChart,
            toolStripRecordHistory,
            toolStripPlayback,
            toolStripStopPlayback,
            toolStripReplayTemplate,
            mnuGraph_Item8,
            mnuGraph_RectangleBox;
        /// <summary>
        /// Each ContextMenuStrip appears only where it is assigned to a control or shown
        /// explicitly; declaring it attaches it to nothing.
        /// </summary>
        public ContextMenuStrip contextMenuStrip1;

        private ToolStripMenuItem toolStripMenuItem1,
            toolStripMenuItem2,
            toolStripMenuItem3;

        public ToolStripMenuItem mnuGraph_Study;

        private ToolStripMenuItem toolStripMenuItem4;

        public ToolStripMenuItem mnuGraph_AdvanceGraphOptions;

        public ToolStripMenuItem mnuGraph_AddStudy;
        private ToolStripMenuItem toolStripMenuItem5, toolStripMenuItem6, toolStripMenuItem7, toolStripMenuItem8, toolStripMenuItem9, toolStripMenuItem10, toolStripMenuItem11, toolStripMenuItem12, toolStripMenuItem13, toolStripMenuItem14, toolStripMenuItem15;

        public ToolStripMenuItem mnuGraph_ModifyStudy;

        public ToolStripMenuItem mnuGraph_RemoveStudy;

        private ToolStripMenuItem toolStripMenuItem16,
            toolStripMenuItem17,
            toolStripMenuItem18,
            toolStripMenuItem19;

        public ToolStripMenuItem mnuGraph_VerticalLine;

        public ToolStripMenuItem mnuGraph_HorizontalLine;

        public ToolStripMenuItem mnuGraph_TrendLine;

        public ToolStripMenuItem mnuGraph_RetracementLine;

        public ToolStripMenuItem mnuGraph_FibFan;

        public ToolStripMenuItem mnuGraph_FibArc;

        public ToolStripMenuItem mnuGraph_MeasureTool;

        public ToolStripMenuItem mnuGraph_FreeLine;

        public ToolStripMenuItem mnuGraph_RemoveLines;

        private ToolStripMenuItem toolStripMenuItem20,
            toolStripMenuItem21,
            toolStripMenuItem22,
            toolStripMenuItem23,
            toolStripMenuItem24,
            toolStripMenuItem25,
            toolStripMenuItem26;

        private ToolStripMenuItem toolStripMenuItem27,
            toolStripMenuItem28,
            toolStripMenuItem29,
            toolStripMenuItem30,
            toolStripMenuItem31,
            toolStripMenuItem32;

        private ToolStripSeparator toolStripSeparator7;


        private ToolStripMenuItem addAlertToolStripMenuItem;

        /// <summary>
        /// This public strip sits alongside mnuPopUp, so each one can be given its own set of items
        /// and shown in its own situation.
        /// </summary>
        public ContextMenuStrip mnuDailyChrtPopup;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;

        public ToolStripMenuItem fibonacciExtensionToolStripMenuItem;

        public ToolStripMenuItem mnuGraph_OI;

        public ToolStripMenuItem mnuGraph_Volatility;

        public ToolStripMenuItem mnuGraph_DeliveryPercentage;

        public ToolStripMenuItem mnuGraph_PutCallRatio;

        public ToolStripMenuItem mnuGraph_WeightedAverage;

        public ToolStripMenuItem mnuVolume,
            mnuVolumePlus;

        private ToolStripMenuItem toolStripMenuItem34,
            toolStripMenuItem35;

        private ToolStripMenuItem toolStripMenuItem36,
            toolStripMenuItem37,
            toolStripMenuItem38,
            toolStripMenuItem39;

        private ToolStripMenuItem toolStripMenuItem40,
            toolStripMenuItem41;

        public ToolStripMenuItem mnuGraph_Symbol;

        public ToolStripMenuItem mnuGraph_Text;

        private ToolStripMenuItem toolStripMenuItem42, toolStripMenuItem43, toolStripMenuItem44;

        public ToolStripMenuItem mnuGraph_AdjustCorpAction;

        private ToolStripMenuItem toolStripMenuItem45, toolStripMenuItem46, toolStripMenuItem47, toolStripMenuItem48, toolStripMenuItem49, toolStripMenuItem50, toolStripMenuItem51, toolStripMenuItem52, toolStripMenuItem53, toolStripMenuItem54, toolStripMenuItem55, toolStripMenuItem56, toolStripMenuItem57, toolStripMenuItem58, toolStripMenuItem59;

        public ToolStripMenuItem mnuGraph_DeliveryQuantity;

        /// <summary>
        /// This strip is private, unlike the other context menus, so only code inside this class
        /// can populate it or show it.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip preferencesContextMenu;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem60, toolStripMenuItem61, toolStripMenuItem62, toolStripMenuItem63, toolStripMenuItem64, toolStripMenuItem65;

        public ToolStripMenuItem trackerBallToolStripMenuItem;

        public ToolStripMenuItem crossHairToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem66, toolStripMenuItem67, toolStripMenuItem68, toolStripMenuItem69;

        public ToolStripMenuItem tsChartLinkingContextMenu;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem70, toolStripMenuItem71, toolStripMenuItem72, toolStripMenuItem73;

        public ToolStripMenuItem toolStripShowToolMenu;

        public ToolStripMenuItem hideUnhideToolsToolStripMenuItem;

        public ToolStripMenuItem noteToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem74, toolStripMenuItem75, toolStripMenuItem76;

        public ToolStripMenuItem mnuGraph_DemandZone;

        public ToolStripMenuItem mnuGraph_SupplyZone;

        public ToolStripMenuItem mnuGraph_PitchFork;

        public ToolStripMenuItem mnuGraph_EntryLine;

        public ToolStripMenuItem mnuGraph_StopLoss;

        public ToolStripMenuItem mnuGraph_TargetLine;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem77;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem78;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem79;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem80;

        public ToolStripMenuItem mnuGraph_Line;

        public ToolStripMenuItem mnuGraph_Bar;

        public ToolStripMenuItem mnuGraph_CandleStick;

        public ToolStripMenuItem mnuGraph_HeikinAshi;

        public ToolStripMenuItem mnuGraph_Renko;

        public ToolStripMenuItem freeHandToolStripMenuItem;

        public ToolStripMenuItem mnuGraph_FibTime;

        public ToolStripMenuItem mnuGraph_EnhancedCandleStick;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem89;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem81;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem82;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem83;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem84;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem85;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem86;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem87;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem88;

        #endregion

        private bool isMultiStockChanged = false;

        /// <summary>
        /// This imports the Win32 LoadCursorFromFile from user32.dll, which returns a cursor handle
        /// or IntPtr.Zero if the file cannot be loaded, and a non-zero handle can be wrapped with
        /// new Cursor(handle). With no CharSet given, the string is marshaled as ANSI and the
        /// runtime binds the ANSI export.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadCursorFromFile")]

        public static extern IntPtr LoadCursorFromFile(String filename);

        #region used for adjustment

        /// <summary>
        /// These adjustment values are public fields, so any code holding the control can read or
        /// overwrite them between calls. DiffY starts at -1 while the percentage fields start at 0.
        /// </summary>
        public float DiffY = -1;

        public double DiffYPer = 0;

        public double YChangePercInAboveGr = 0;

        public double YChangePercInBelowGr = 0;

        public bool isAreaAdjusted = false;

        public Point MouseMovePoint;

        public Point MouseUpPoint;


        public bool isActedOnATCCall;

        public Point dragFib3Pt;

        /// <summary>
        /// It is null until a pop-up is created, so any code using it must check for null first.
        /// </summary>
        public SubscriptionPopUp objSubscription = null;

        #endregion

        public int NumberOfPointsPlottedForPitchFork = 0;

        public string Rtype = null;

        public string Rinput = null;

        /// <summary>
        /// Rperiod starts at -1, which is below any non-negative period. The float values beside it
        /// start at 0.0f and the strings start as null.
        /// </summary>
        public int Rperiod = -1;

        public float RperAtr = 0.0f;

        public float RenkoSize = 0.0f;

        private IStudy selectedStudy = null;

        /// <summary>
        /// This public timer is also a System.Timers.Timer under the alias, with the same
        /// thread-pool Elapsed behavior, the same repeat-by-default behavior and the same disposal
        /// needs as OIDataTimer.
        /// </summary>
        public Timer aTimer;


        /// <summary>
        /// These three callbacks are private by default and null until assigned, so callers should
        /// invoke them with ?.Invoke. Each one takes a single string message.
        /// </summary>
        Action<string> showInformationFirst;
        Action<string> showInformationSecondary;
        Action<string> showInformationFirstError;

        public bool isTimerOn = false;

        public ToolStripMenuItem mnugraph_EntrySettings;

        /// <summary>
        /// It starts false and is a plain bool rather than volatile, so it gives no memory-ordering
        /// guarantee when it is read and written from different threads.
        /// </summary>
        bool m_isAsyncDataProcessing = false;

        /// <summary>
        /// These five border flags are independent public fields, so more than one can be true at
        /// once.
        /// </summary>
        public bool isOnTextBorder;
        public bool isOnLTxtBorder;
        public bool isOnRTxtBorder;
        public bool isOnTTxtBorder;
        public bool isOnBTxtBorder;
        private String strToolName = "";
        /// <summary>
        /// It starts at 0, and strToolName starts as a non-null string, so string methods can be
        /// called on it before any tool name is stored.
        /// </summary>
        private int toolCount;

        /// <summary>
        /// isPlotted and the two key flags have no modifier, so they are private, and they start
        /// false.
        /// </summary>
        bool isPlotted;
        bool isleftkeydown;
        bool isrightkeydown;
    }
}
