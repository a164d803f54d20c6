using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Process-wide drawing-tool state: every member is static, so all charts and sub-graphs share
    /// one set of values and the last tool used overwrites them.
    /// </summary>
    public partial class ChartConstants
    {
        /// <summary>
        /// These structs are never instantiated for state; they only group static fields, so a
        /// struct copy carries none of this data.
        /// </summary>
        public struct SelectTool
        {
            public static Rectangle Bound1;

            public static Rectangle Bound2;

            public static string SubGraphName;

            public static string SelectedToolName;

            public static Point SelectedPt;

            /// <summary>
            /// Moves through NotSelected, SelectedNotReleased and SelectedButReleased as a
            /// selection is pressed and then released.
            /// </summary>
            public static eSelectToolSelection SelectToolSelection;

            public static ToolType toolType;
        }

        public struct SymbolTool
        {
            public static Point StartPoint;

            public static string StrSymbol;

            /// <summary>
            /// Created once for the process and shared by every symbol drawn; replacing it does not
            /// dispose the previous font.
            /// </summary>
            public static Font font = new Font("Calibri", 42, System.Drawing.FontStyle.Bold);

            public static Color StrColor = System.Drawing.Color.Black;
        }

        public struct LetterTool
        {
            /// <summary>
            /// Selection flags here are bytes, not bools, so any nonzero value counts as set only
            /// if callers test it that way.
            /// </summary>
            public static byte IsSelected;

            public static string SubGraphName;

            public static string StrSymbol;

            public static Font font = new Font("Calibri", 42, System.Drawing.FontStyle.Bold);

            public static Color ForeColor = System.Drawing.Color.Black;

            public static Color BackColor = System.Drawing.Color.White;
        }

        public struct SignalCaptionTool
        {
            public static byte IsSelected;

            public static string SubGraphName;

            public static Point StartPoint;

            public static Rectangle SymbolRectangle;

            public static string StrSymbol;

            public static Font font = new Font("Arial", 8, System.Drawing.FontStyle.Bold);

            public static bool ischecked;

            public static System.Drawing.Color BackColor = System.Drawing.Color.White;
        }

        public struct VerticalLineTool
        {
            public static int Verticalindex;

            public static string STGraphName;

            /// <summary>
            /// FromArgb with three arguments gives an opaque pure green, the default shared by the
            /// line, trend and retracement tools.
            /// </summary>
            public static Color VerticalLineColor = System.Drawing.Color.FromArgb(0, 255, 0);
        }

        public struct HorizontalLineTool
        {
            public static Point HorizontalindexPoint;

            public static string STGraphName;

            public static Color HorizontalLineColor = System.Drawing.Color.FromArgb(0, 255, 0);
        }

        public struct TrendLineTool
        {
            public static byte IsSelected;

            public static int Startindex;

            public static int Endindex;

            public static float StartPrice;

            public static float EndPrice;

            public static string SubGraphName;

            public static Color TrendColor = System.Drawing.Color.FromArgb(0, 255, 0);

            public static bool LeftExtension;

            public static bool RightExtension;

            public static string StartDate;

            public static string EndDate;

            public static string StartTime;

            public static string EndTime;

            /// <summary>
            /// Snap2Price starts off for the trend, buy, sell and retracement tools; each tool
            /// keeps its own flag.
            /// </summary>
            public static bool Snap2Price = false;
        }

        public struct BuyTool
        {
            public static byte IsSelected;

            public static float BuyPrice;

            public static string SubGraphName;

            public static bool Snap2Price = false;

            public static GraphKey graphKey;

            public static long date;

            public static string time;
        }

        public struct SellTool
        {
            public static byte IsSelected;

            public static float SellPrice;

            public static string SubGraphName;

            public static bool Snap2Price = false;
        }

        public struct ReTracementLineTool
        {
            public static byte IsSelected;

            public static int Startindex;

            public static int Endindex;

            public static float StartPrice;

            public static float EndPrice;

            public static string SubGraphName;

            public static Color RetracementColor = System.Drawing.Color.FromArgb(0, 255, 0);

            /// <summary>
            /// One shared list for every retracement; it starts empty, and anything added stays for
            /// all later retracements until it is cleared.
            /// </summary>
            public static List<float> RetacementFibSeries = new List<float>();

            public static bool Snap2Price = false;

            public static bool ShowPrice = true;

            public static bool ShowPercent = true;
        }

        public struct GraphTool
        {
            public static string GraphTWName;

            public static Cursor GraphCursor = Cursors.Arrow;

            public static IndicatorType indicatorType = IndicatorType.CrossHair;

            /// <summary>
            /// Sets the tool name together with cursor and mode; the two-argument overload keeps
            /// the previous GraphTWName.
            /// </summary>
            public static void ChangeAction(Cursor GraphCursor, IndicatorType indicatorType, string GraphTWName)
            {
                GraphTool.GraphTWName = GraphTWName;
                GraphTool.GraphCursor = GraphCursor;
                GraphTool.indicatorType = indicatorType;
            }

            public static void ChangeAction(Cursor GraphCursor, IndicatorType indicatorType)
            {
                GraphTool.GraphCursor = GraphCursor;
                GraphTool.indicatorType = indicatorType;
            }
        }

        /// <summary>
        /// Holds the dragged point and the fixed opposite end, by index, value, date and time,
        /// while one end of a line is being moved.
        /// </summary>
        public struct DragTool
        {
            public static Point dragToolPt;
            public static Point DragToolPtOther;
            public static int DragToolOtherIndex;

            public static float DragToolOtherPtVal;
            public static string DragToolOtherDate;
            public static string DragToolOtherTime;
        }

        /// <summary>
        /// The active chart mode; CrossHair is the startup default set in GraphTool.
        /// </summary>
        public enum IndicatorType
        {
            Tracker,

            CrossHair,

            TrendLine,

            RetracementLine,

            VerticalLine,

            HorizontalLine,

            Select,

            Drag,

            Move,

            Zoom,

            Letter,

            Symbol,

            Buy,

            Sell
        }

        public enum LineType
        {
            Line,

            OHLCBar,

            Candle,

            CandleWithTrend,

            Bar
        }

        public struct MoveTool
        {
            public static Point moveToolPt;
            public static Point PS;
            public static Point PE;
        }

        public struct SignalTool
        {
            public static byte IsSelected;

            public static string SubGraphName;
        }

        public enum ToolType
        {
            General,

            TrendLine,

            Retracement,

            Symbol,

            Letter,

            VerticalLine,

            HorizontalLine,

            Label,

            Signal,

            SignalCaption
        }

        public struct ZoomTool
        {
            public static byte IsSelected;

            public static int Startindex;

            public static int Endindex;

            public static float StartPrice;

            public static float EndPrice;

            public static string SubGraphName;
        }

        /// <summary>
        /// Selection state machine for the select tool, in the order pressed and then released.
        /// </summary>
        public enum eSelectToolSelection
        {
            NotSelected,

            SelectedNotReleased,

            SelectedButReleased
        }
    }
}
