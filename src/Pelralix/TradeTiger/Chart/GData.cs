/*
 * Holds the data and settings a chart window is built from, plus a few Win32 drawing imports.
 * GDataChrtFormat is an untyped ArrayList that also carries the instrument's code, name, exchange,
 * interval and previous-session values as strings, and XYChartDataInfo gives the data's start and
 * end as longs. GraphTemplate keeps a chart's display options and, when built through its full
 * constructor, copies the shared tool-menu list from CompSettings.CompMenuInfo into its own
 * collection. Win32 exposes GetWindowDC, ReleaseDC and BitBlt, with the raster-operation codes
 * BitBlt takes, for copying pixels between device contexts. The data and template classes are
 * marked Serializable, so all their fields, public collections included, go into a serialized
 * snapshot.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Pelralix.TradeTiger.Global.Constants;
using System.Runtime.InteropServices;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Date range of a chart's data. Both bounds are plain longs, and nothing checks that StartDate
    /// is not after EndDate; after the empty constructor both are 0.
    /// </summary>
    [Serializable]
    public class XYChartDataInfo
    {
        public XYChartDataInfo()
        {
        }
        public long EndDate { get; set; }
        public long StartDate { get; set; }

    }

    /// <summary>
    /// Series container whose items are added through the inherited ArrayList methods, so they come
    /// back as object and callers must cast them. GRAPHChartData_TYPE and ChartDataInfo keep their
    /// defaults, with ChartDataInfo null, until a caller assigns them.
    /// </summary>
    [Serializable]
    public class GDataChrtFormat : ArrayList
    {
        public GraphDataType GRAPHChartData_TYPE;
        public XYChartDataInfo ChartDataInfo;
        public GDataChrtFormat()
        {        }
        public string Interval { get; set; }
        public string SCRIPCODE { get; set; }
        public string SCRIPNAME { get; set; }
        public string EXCHANGE { get; set; }
        public string TICKAVG { get; set; }
        /// <summary>
        /// The four previous-session values start as empty strings, so reading one before it is
        /// assigned gives an empty string rather than null. SCRIPCODE, TICKAVG and the other auto
        /// properties start as null.
        /// </summary>
        private string pclose = string.Empty;
        public string PREVCLOSE
        {
            get
            {
                return pclose;
            }
            set
            {
                pclose = value;
            }
        }
        private string pOpen = string.Empty;
        public string PREVOpen
        {
            get
            {
                return pOpen;
            }
            set
            {
                pOpen = value;
            }
        }
        private string pHigh = string.Empty;
        public string PREVHigh
        {
            get
            {
                return pHigh;
            }
            set
            {
                pHigh = value;
            }
        }
        private string pLow = string.Empty;
        public string PREVLow
        {
            get
            {
                return pLow;
            }
            set
            {
                pLow = value;
            }
        }
        public string LblPerChange { get; set; }
        public string LblOffer { get; set; }
        public string LblBid { get; set; }
    }

    /// <summary>
    /// P/Invoke declarations for copying window pixels. A DC from GetWindowDC covers the whole
    /// window, frame included, and must be handed back with ReleaseDC for the same window handle
    /// once the copy is done.
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// Codes for the ulRop argument of BitBlt. The enum is int while BitBlt takes UInt32, so
        /// callers cast a value when passing it.
        /// </summary>
        public enum TernaryRasterOperations :
        int
        {
            SRCCOPY = 0x00CC0020,
            SRCPAINT = 0x00EE0086 ,    /* dest = source OR dest   */
            SRCAND = 0x008800C6,    /* dest = source AND dest  */
            SRCINVERT = 0x00660046,    /* dest = source XOR dest  */
            SRCERASE = 0x00440328,    /* dest = source AND (NOT dest )   */
            NOTSRCCOPY = 0x00330008,    /* dest = (NOT source) */
            NOTSRCERASE = 0x001100A6,    /* dest = (NOT src) AND (NOT dest) */
            MERGECOPY = 0x00C000CA,    /* dest = (source AND pattern) */
            MERGEPAINT = 0x00BB0226,    /* dest = (NOT source) OR dest */
            PATCOPY = 0x00F00021,    /* dest = pattern  */
            PATPAINT = 0x00FB0A09,    /* dest = DPSnoo */
            PATINVERT = 0x005A0049,    /* dest = pattern XOR dest */
            DSTINVERT = 0x00550009,    /* dest = (NOT dest)   */
            BLACKNESS = 0x00000042,    /* dest = BLACK    */
            WHITENESS = 0x00FF0062,    /* dest = WHITE    */
        };
        /// <summary>
        /// Win32 path-length limit in characters, with the terminating null counted.
        /// </summary>
        public  const UInt32 MAX_PATH = 260;

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern Int32 ReleaseDC(IntPtr hwnd, IntPtr hdc);

        /// <summary>
        /// Copies a cx by cy block from hdcSrc at (xSrc, ySrc) to hdcDst at (xDst, yDst), combining
        /// source and destination pixels as ulRop says, and returns false if the copy fails.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern Boolean BitBlt(IntPtr hdcDst,
        Int32 xDst,
        Int32 yDst,
        Int32 cx,
        Int32 cy,
        IntPtr hdcSrc,
        Int32 xSrc,
        Int32 ySrc,
        UInt32 ulRop);
    }

    /// <summary>
    /// Display settings for one chart, covering data type, interval, crosshair lines, data window,
    /// previous-session and tick-average lines, tool-menu and bid/ask panel visibility, and the
    /// lists of tool menus, GraphObject and PriceRelativeObject items. The parameterless
    /// constructor leaves every bool flag false, the nullable flags null, ChartType at its enum
    /// default and the lists empty. Only the full constructor fills ocToolMenus.
    /// </summary>
    [Serializable]
    public class GraphTemplate
    {
        public GraphDataType GRAPHData_TYPE;
        public WinFormChartConstant.GraphIntervalType GRAPHInterval_TYPE;
        /// <summary>
        /// Maps each Pattern to its chosen color. Adding a Pattern that is already a key through
        /// Add throws, while assigning through the indexer replaces the color.
        /// </summary>
        public Dictionary<Pattern, System.Drawing.Color> dicSelectedPatternTemp = new Dictionary<Pattern, System.Drawing.Color>();
        private bool isCorpActRequired;
        private string graphInterval;
        private bool isHorzontalLineEnabled;
        private bool isVerticalLineEnabled;
        private int noofDaysinXYRange;
        private bool isDataWindowVisible;
        private bool isPrevCloseLineVisible;
        private bool isPrevOpenLineVisible;
        private bool isPrevHighLineVisible;
        private bool isPrevLowLineVisible;
        /// <summary>
        /// Nullable flags. The full constructor stores whatever it is given, null included, but the
        /// property setters below turn null into false.
        /// </summary>
        private bool? isToolMenuVisible;
        private bool? isBidAskPanelVisible;
        private bool isTickAvgLineVisible;

        private bool isChartLoaded;
        public ObservableCollection<ToolMenus> ocToolMenus = new ObservableCollection<ToolMenus>();
        public List<GraphObject> arr_New = new List<GraphObject>();
        public List<PriceRelativeObject> arr_NewPR = new List<PriceRelativeObject>();
        public WinFormChartConstant.ChartType ChartType { get; set; }

        /// <summary>
        /// Stored as given, with no range check, so zero or negative day counts pass through.
        /// </summary>
        public int NOofDaysinXYRange
        {
            get { return noofDaysinXYRange; }
            set { noofDaysinXYRange = value; }
        }
        public bool IsChartLoaded
        {
            get { return isChartLoaded; }
            set { isChartLoaded = value; }
        }
        public string oisrExchange { get; set; }
        public string oisrScripCode { get; set; }
        public string ToolMenudirection { get; set; }

        public GraphTemplate() { }

        /// <summary>
        /// Copies every argument into its field, then rebuilds ocToolMenus from the shared menu
        /// list. Because the settings are assigned first, they are kept even when the shared list
        /// is missing or the copy throws. When it throws, the dialog shows the message and stack
        /// trace, and ocToolMenus keeps any entries added before the failure. The optional flags
        /// default to true and ToolMenudirection to "Top", so a caller passing only the ten
        /// required arguments gets every extra line and panel shown. ChartType is not set here.
        /// </summary>
        public GraphTemplate(GraphDataType GRAPHChartData_TYPE, WinFormChartConstant.GraphIntervalType GRAPHInterval_TYPE, string graphInterval, bool isCorpActRequired, bool isDataWindowVisible, bool isHorzontalLineEnabled, bool isVerticalLineEnabled, int NOofDaysinXYRange, bool isChartLoaded, ObservableCollection<ToolMenus> ocToolMenu, bool IsPrevCloseLineVisible = true, bool IsTickAvgLineVisible = true, bool? isToolMenuVisible = true, bool? isBidAskPanelVisible = true, string ToolMenudirection = "Top", bool IsPrevOpenLineVisible = true, bool IsPrevHighLineVisible = true, bool IsPrevLowLineVisible = true)
        {
            try
            {
                this.NOofDaysinXYRange = NOofDaysinXYRange;
                this.GRAPHData_TYPE = GRAPHChartData_TYPE;
                this.GRAPHInterval_TYPE = GRAPHInterval_TYPE;
                this.isCorpActRequired = isCorpActRequired;
                this.graphInterval = graphInterval;
                this.isHorzontalLineEnabled = isHorzontalLineEnabled;
                this.isVerticalLineEnabled = isVerticalLineEnabled;
                this.isDataWindowVisible = isDataWindowVisible;
                this.isPrevCloseLineVisible = IsPrevCloseLineVisible;
                this.isTickAvgLineVisible = IsTickAvgLineVisible;
                this.isToolMenuVisible = isToolMenuVisible;
                this.isBidAskPanelVisible = isBidAskPanelVisible;
                this.ToolMenudirection = ToolMenudirection;
                this.isChartLoaded = isChartLoaded;
                isPrevOpenLineVisible = IsPrevOpenLineVisible;
                isPrevHighLineVisible = IsPrevHighLineVisible;
                isPrevLowLineVisible = IsPrevLowLineVisible;
                ocToolMenus.Clear();
                // When the shared menu info is null, the dialog is shown and the tool menus are
                // left empty.
                if (CompSettings.CompMenuInfo == null)
                {
                    GlobalUI.ShowErrorDialog(GeneralEvents.Reference, null, "Reference");
                    return;
                }
                // Each shared entry is copied into a new ToolMenus carrying only Group, Tool,
                // ToolID and ToolImageURL. The template's entries are therefore separate objects
                // from those in CompSettings.CompMenuInfo, and any other ToolMenus members keep
                // their defaults in the copy.
                foreach (ToolMenus tm in CompSettings.CompMenuInfo)
                {
                    ocToolMenus.Add(new ToolMenus()
                    {
                        Group = tm.Group,
                        Tool = tm.Tool,
                        ToolID = tm.ToolID,
                        ToolImageURL = tm.ToolImageURL
                    });
                }
            }
            catch (Exception ex)
            {
                GlobalUI.ShowErrorDialog(GeneralEvents.Reference, null, "fn:" + "Graphtemplate" + " Msg: " + ex.Message + "stacktree: " + ex.StackTrace);
            }
        }

        public bool IsCorpActRequired
        {
            get
            {
                return this.isCorpActRequired;
            }
            set
            {
                this.isCorpActRequired = value;
            }
        }

        public string GraphInterval
        {
            get
            {
                return this.graphInterval;
            }
            set
            {
                this.graphInterval = value;
            }
        }

        public bool IsHorzontalLineEnabled
        {
            get
            {
                return this.isHorzontalLineEnabled;
            }
            set
            {
                this.isHorzontalLineEnabled = value;
            }
        }

        public bool IsVerticalLineEnabled
        {
            get
            {
                return this.isVerticalLineEnabled;
            }
            set
            {
                this.isVerticalLineEnabled = value;
            }
        }

        public bool IsDataWindowVisible
        {
            get
            {
                return this.isDataWindowVisible;
            }
            set
            {
                this.isDataWindowVisible = value;
            }
        }

        public bool IsPrevCloseLineVisible
        {
            get
            {
                return this.isPrevCloseLineVisible;
            }
            set
            {
                this.isPrevCloseLineVisible = value;
            }
        }
        public bool IsPrevOpenLineVisible
        {
            get
            {
                return this.isPrevOpenLineVisible;
            }
            set
            {
                this.isPrevOpenLineVisible = value;
            }
        }
        public bool IsPrevHighLineVisible
        {
            get
            {
                return this.isPrevHighLineVisible;
            }
            set
            {
                this.isPrevHighLineVisible = value;
            }
        }
        public bool IsPrevLowLineVisible
        {
            get
            {
                return this.isPrevLowLineVisible;
            }
            set
            {
                this.isPrevLowLineVisible = value;
            }
        }
        /// <summary>
        /// Returns null only when the constructor stored null. The setter's GetValueOrDefault turns
        /// null into false, so after any assignment through this property the value is true or
        /// false.
        /// </summary>
        public bool? IsToolMenuVisible
        {
            get
            {
                return this.isToolMenuVisible;
            }
            set
            {
                this.isToolMenuVisible = value.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Same null-to-false rule as IsToolMenuVisible.
        /// </summary>
        public bool? IsBidAskPanelVisible
        {
            get
            {
                return this.isBidAskPanelVisible;
            }
            set
            {
                this.isBidAskPanelVisible = value.GetValueOrDefault();
            }
        }
        public bool IsTickAvgLineVisible
        {
            get
            {
                return this.isTickAvgLineVisible;
            }
            set
            {
                this.isTickAvgLineVisible = value;
            }
        }
    }

}
