/*
 * Serializable chart objects that derive from Indicator: a demand or supply zone rectangle, a text
 * symbol, a letter marker, a vertical line and a target line. They hold data only. Each
 * parameterized constructor copies its arguments into fields and sets the inherited toolType, and
 * properties read and write those same fields. ZoneRectangle is the only one with logic: it picks
 * its tool type and its snap flag from its type string, and its DataType setter rewrites some
 * interval strings. Public fields and their matching properties share storage, so a write through
 * either name is seen by both.
 */
#region Namespaces
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using static Pelralix.TradeTiger.Global.Constants;
using System.ComponentModel.Design.Serialization;
using DevExpress.Xpf.Core;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Point2 = System.Windows.Point;
using System.Windows;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.OrderServices;
#endregion

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Zone rectangle drawn between two bar indexes and two prices. It also carries border styling,
    /// extension flags, an optional right-extension limit, and a separate set of drag-line
    /// coordinates that the constructor takes as its own arguments.
    /// </summary>
    [Serializable]
    public class ZoneRectangle : Indicator
    {
        #region Private Member Variables
        /// <summary>
        /// The only constructor always overwrites this initial value and the initial withBorder
        /// value with its arguments.
        /// </summary>
        private float zoneBorderThickness = 1;
        private bool withBorder = true;

        #endregion Private Member Variables

        #region Public Member Variables
        /// <summary>
        /// Start and end bar indexes. Nothing here orders them, so endindex may be less than
        /// startindex; the Startindex and Endindex properties wrap these same fields.
        /// </summary>
        public int startindex;
        public int endindex;
        /// <summary>
        /// Prices of the two horizontal edges. They are stored exactly as given, with no check that
        /// startPrice is above or below endPrice.
        /// </summary>
        public float startPrice;
        public float endPrice;
        /// <summary>
        /// Zone kind. The constructor compares it with "DemandZone" exactly and case-sensitively,
        /// and any other value, null included, is treated as a supply zone.
        /// </summary>
        public string type;
        public string interval;
        public float height;
        public float width;
        public string startDate;
        public string endDate;
        public string startTime;
        public string endTime;
        /// <summary>
        /// Set directly by the constructor, so the suffix rewrite in the DataType setter does not
        /// run on the value passed at construction.
        /// </summary>
        public string dataType;

        /// <summary>
        /// Opacity is stored as given; no range is enforced here.
        /// </summary>
        private float _zoneOpacity;
        private bool _zoneRightExtn;
        private Color _zoneColor;
        private Color _dzBorderColor;
        private DashStyle zoneBorderStyle = DashStyle.Solid;
        private bool _zoneLeftExtn = false;
        /// <summary>
        /// Caption bounds. They start as an empty Rectangle at the origin, and nothing in this
        /// class assigns them.
        /// </summary>
        public Rectangle recZoneCaption = new Rectangle();
        /// <summary>
        /// Backing fields for ZSnap2Price and SZSnap2Price. The constructor sets only the flag that
        /// matches the zone type, so the other one stays false.
        /// </summary>
        public bool snap2Price = false;
        public bool Szsnap2Price = false;
        
        
        //for Draging the Line
        private int dragLineStartIndex;
        private int dragLineEndIndex;
        private string dragLineStartDate;
        private string dragLineEndDate;
        private string dragLineStartTime;
        private string dragLineEndTime;
        private float dragLineStartPrice;
        private float dragLineEndPrice;
        /// <summary>
        /// Right-extension limit. The date and time are kept as strings and default to "0" when the
        /// caller omits them; IsRightExtnLimitSet is only a stored flag and is not checked against
        /// these strings here.
        /// </summary>
        private string _RightExtnLimitDate;
        private string _RightExtnLimitTime;
        private bool _IsRightExtnLimitSet;

        #endregion Public Member Variables



        #region Constructor
        /// <summary>
        /// Copies every argument into its field; no argument is validated or normalized. The last
        /// three parameters are optional, so a call that leaves them out gets a zone with no
        /// right-extension limit and "0" for both limit strings.
        /// </summary>
        public ZoneRectangle(
            int startindex, int endindex, float startPrice, float endPrice, string type,
            string dataType, string interval, float height, float width,
            string startTime, string endTime, string startDate, string endDate,
            float zoneOpacity, bool zoneRightExtn, Color zoneColor, System.Drawing.Drawing2D.DashStyle dzDashstyle,
            float dzBorderThickness, Color dzBorderColor, bool withBorder,
            bool IsDzLeftExtended, bool snap2Price,int dStartIndex, int dEndIndex, float dStartPrice, float dEndPrice, string dStartDate,
            string dEndDate, string dStartTime, string dEndTime,  bool IsRightExtnLimitSet = false, string RightExtnLimitDate="0", string RightExtnLimitTime="0")
        {
            this.startindex = startindex;
            this.endindex = endindex;
            this.startPrice = startPrice;
            this.endPrice = endPrice;
            this.type = type;
            this.interval = interval;
            this.dataType = dataType;
            this.height = height;
            this.width = width;
            this.startDate = startDate;
            this.endDate = endDate;
            this.startTime = startTime;
            this.endTime = endTime;
            // Goes through the ZoneColor property, which simply stores the value, so the result is
            // the same as assigning _zoneColor.
            this.ZoneColor = zoneColor;
            this._zoneOpacity = zoneOpacity;
            this._zoneRightExtn = zoneRightExtn;
            this.zoneBorderStyle = dzDashstyle;
            this.zoneBorderThickness = dzBorderThickness;
            this._dzBorderColor = dzBorderColor;
            this.withBorder = withBorder;
            this._zoneLeftExtn = IsDzLeftExtended;
            this._zoneRightExtn = zoneRightExtn;
            this._RightExtnLimitDate= RightExtnLimitDate;
            this._RightExtnLimitTime = RightExtnLimitTime;
            this._IsRightExtnLimitSet = IsRightExtnLimitSet;
          

            // Example: type "DemandZone" gives Dz_Latest_Rectangle and stores the snap argument in
            // snap2Price. Any other string, such as "SupplyZone", gives Sz_Latest_Rectangle and
            // stores it in Szsnap2Price.
            if (this.type=="DemandZone")
            {
                this.toolType = Constants.ToolType.Dz_Latest_Rectangle;
                this.snap2Price = snap2Price;
                this.ZSnap2Price = snap2Price;
            }
            else
            {
                // Writes Szsnap2Price through the SZSnap2Price property and then directly; both
                // writes reach the same field.
                this.toolType = Constants.ToolType.Sz_Latest_Rectangle;
                this.SZSnap2Price = snap2Price;
                this.Szsnap2Price = snap2Price;
            }
           

            // Drag-line coordinates come from their own d* arguments and are not derived from the
            // zone's start and end values. Callers must supply them consistently themselves.
            dragLineStartIndex = dStartIndex;
            dragLineEndIndex = dEndIndex;
            dragLineStartPrice = dStartPrice;
            dragLineEndPrice = dEndPrice;
            dragLineStartDate = dStartDate;
            dragLineEndDate = dEndDate;
            dragLineStartTime = dStartTime;
            dragLineEndTime = dEndTime;

        }
        #endregion Constructor

        #region Public Member Functions



        /// <summary>
        /// Stored as text with no parsing or format check.
        /// </summary>
        public string RightExtnLimitDate
        {
            get { return _RightExtnLimitDate; }
            set { _RightExtnLimitDate = value; }
        }

        public string RightExtnLimitTime
        {
            get { return _RightExtnLimitTime; }
            set { _RightExtnLimitTime = value; }
        }

        /// <summary>
        /// Setting this flag does not change the limit date or time strings; they keep whatever
        /// they held before.
        /// </summary>
        public bool IsRightExtnLimitSet
        {
            get { return _IsRightExtnLimitSet; }
            set { _IsRightExtnLimitSet = value; }
        }

        public float DragLineEndPrice
        {
            get
            {
                return dragLineEndPrice;
            }
            set
            {
                dragLineEndPrice = value;
            }
        }

        public float DragLineStartPrice
        {
            get
            {
                return dragLineStartPrice;
            }
            set
            {
                dragLineStartPrice = value;
            }
        }
        public string DragLineEndTime
        {
            get
            {
                return dragLineEndTime;
            }
            set
            {
                dragLineEndTime = value;
            }
        }
        public string DragLineStartTime
        {
            get
            {
                return dragLineStartTime;
            }
            set
            {
                dragLineStartTime = value;
            }
        }
        

        /// <summary>
        /// drag line end date
        /// </summary>
        public string DragLineEndDate
        {
            get
            {
                return dragLineEndDate;
            }
            set
            {
                dragLineEndDate = value;
            }
        }
        /// <summary>
        /// drag line start date
        /// </summary>
        public string DragLineStartDate
        {
            get
            {
                return dragLineStartDate;
            }
            set
            {
                dragLineStartDate = value;
            }
        }
        /// <summary>
        /// drag line start index
        /// </summary>
        public int DragLineStartIndex
        {
            get
            {
                return dragLineStartIndex;
            }
            set
            {
                dragLineStartIndex = value;
            }
        }
        /// <summary>
        /// drag line end index
        /// </summary>
        public int DragLineEndIndex
        {
            get
            {
                return dragLineEndIndex;
            }
            set
            {
                dragLineEndIndex = value;
            }
        }

        /// <summary>
        /// Stored flag only; no code in this class reads it or swaps any index.
        /// </summary>
        private bool isIndexSwaped;
        /// <summary>
        /// set true when indexes are swaped that is first time set the indexes
        /// </summary>
        public bool IsIndexSwaped
        {
            get
            {
                return isIndexSwaped;
            }
            set
            {
                isIndexSwaped = value;
            }
        }

        /// <summary>
        /// Public value that is neither set nor read in this class, so it stays 0 unless outside
        /// code assigns it.
        /// </summary>
        public long VerticalLineDate = 0;

       
        /// <summary>
        /// Reads and writes the public Szsnap2Price field, so this property and that field always
        /// hold the same value.
        /// </summary>
        public bool SZSnap2Price
        {
            get
            {
                return Szsnap2Price;
            }
            set
            {
                Szsnap2Price = value;
            }
        }

        /// <summary>
        /// Reads and writes the public snap2Price field. Despite the different spelling, it is the
        /// same storage as that field.
        /// </summary>
        public bool ZSnap2Price
        {
            get
            {
                return snap2Price;
            }
            set
            {
                snap2Price = value;
            }
        }

        /// <summary>
        /// Holds a System.Drawing DashStyle; the constructor's dzDashstyle argument lands here.
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle ZBorderStyle
        {
            get
            {
                return zoneBorderStyle;
            }
            set
            {
                zoneBorderStyle = value;
            }
        }

        public float ZBorderThickness
        {
            get
            {
                return zoneBorderThickness;
            }
            set
            {
                zoneBorderThickness = value;
            }
        }

        /// <summary>
        /// Shares the type field with the Type property. Changing the zone type after construction
        /// does not recompute toolType, which the constructor chose from the original value.
        /// </summary>
        public string ZoneType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Systerm.Drawing.Color of Border
        /// </summary>
        public Color ZBorderColor
        {
            get
            {
                return _dzBorderColor;
            }
            set
            {
                _dzBorderColor = value;
            }
        }

        /// <summary>
        /// With Border Flag
        /// </summary>
        public bool WithBorder
        {
            get
            {
                return withBorder;
            }
            set
            {
                withBorder = value;
            }
        }

        /// <summary>
        /// Systerm.Drawing.Color of the Zone (caption body color)
        /// </summary>
        public Color ZoneColor
        {
            get
            {
                return _zoneColor;
            }
            set
            {
                _zoneColor = value;
            }
        }

        /// <summary>
        /// Zone Opacity
        /// </summary>
        public float ZoneOpacity
        {
            get
            {
                return _zoneOpacity;
            }
            set
            {
                _zoneOpacity = value;
            }
        }
        /// <summary>
        /// Flag to Know whter right extension is Ture or false
        /// </summary>
        public bool ZoneRightExtn
        {
            get
            {
                return _zoneRightExtn;
            }
            set
            {
                _zoneRightExtn = value;
            }
        }
        /// <summary>
        /// Flag to Know whter left extension is Ture or false
        /// </summary>
        public bool ZoneLeftExtn
        {
            get
            {
                return _zoneLeftExtn;
            }
            set
            {
                _zoneLeftExtn = value;
            }
        }

        /// <summary>
        /// The getter returns the stored string; only the setter normalizes.
        /// </summary>
        public string DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                // A null assignment is ignored, so the previous value is kept instead of being
                // cleared.
                if (value != null)
                {
                    this.dataType = value;
                    // Case-sensitive check. When the string is longer than five characters and
                    // contains "MIN", its last three characters are replaced with "IN". For
                    // example, "120MIN" (length 6) becomes "120" + "IN" = "120IN", while "15MIN"
                    // (length 5) is left unchanged.
                    if (dataType.Length > 5 && (this.dataType.Contains("MIN")))
                        dataType = dataType.Substring(0, dataType.Length - 3) + "IN";
                }
            }
        }

        public string StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }
        }
        public string EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }
        }
        public string StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }
        public string EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
            }
        }
        /// <summary>
        /// Wraps the public startindex field, so both names read and write the same value.
        /// </summary>
        public int Startindex
        {
            get
            {
                return startindex;
            }
            set
            {
                startindex = value;
            }
        }

        public int Endindex
        {
            get
            {
                return endindex;
            }
            set
            {
                endindex = value;
            }
        }

        /// <summary>
        /// Wraps startPrice; no rounding or snapping is applied here, whatever the snap flags hold.
        /// </summary>
        public float StartPrice
        {
            get
            {
                return startPrice;
            }
            set
            {
                startPrice = value;
            }
        }

        public float EndPrice
        {
            get
            {
                return endPrice;
            }
            set
            {
                endPrice = value;
            }
        }

        /// <summary>
        /// Second accessor for the type field, identical to ZoneType.
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Interval text is stored unchanged, unlike DataType, which has a suffix rewrite.
        /// </summary>
        public string Interval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
            }
        }

        #endregion Public Member Functions
    }


    #region Symbol  /// symbol will be used for depiciting entry and exit points visually on the chart
    /// <summary>
    /// Text marker placed at one bar index and value, drawn with a caller-chosen font, string and
    /// color.
    /// </summary>
    [Serializable]
    public class Symbol : Indicator
    {
        /// <summary>
        /// IndianRed applies only to the parameterless constructor; the other constructor replaces
        /// it.
        /// </summary>
        private Color symbolColor = Color.IndianRed;
        private string graphName;
        private int startindex;
        private float val;
        private string startDate;
        private string startTime;

        /// <summary>
        /// Sets no tool type and leaves the font and string null, so the caller has to fill them in
        /// through the properties.
        /// </summary>
        public Symbol()
        {

        }

        /// <summary>
        /// used to construct  "B" 
        /// </summary>
        /// <param name="symbolFont"></param>
        /// <param name="strSymbol"></param>
        /// <param name="startindex"></param>
        /// <param name="val"></param>
        public Symbol(Font symbolFont, string strSymbol, int startindex, float val, string GraphName, Color symbolColor, string sDate, string sTime)
        {
            // Stores the arguments as given and tags the object as TiggerSymbol.
            this.symbolColor = symbolColor;
            this.GraphName = GraphName;
            this.SymbolFont = symbolFont;
            this.StrSymbol = strSymbol;
            this.startindex = startindex;
            this.StartDate = sDate;
            this.StartTime = sTime;
            this.val = val;
            this.toolType = Constants.ToolType.TiggerSymbol;
        }

        /// <summary>
        /// Shown in a PropertyGrid under "[Properties]"; the members marked Browsable(false) are
        /// hidden there.
        /// </summary>
        [Description("Choose Color"), Category("[Properties]")]
        public Color SymbolColor
        {
            get
            {
                return symbolColor;
            }
            set
            {
                symbolColor = value;
            }
        }
        [Browsable(false)]
        public string GraphName
        {
            get
            {
                return graphName;
            }
            set
            {
                graphName = value;
            }
        }
        [Browsable(false)]
        public int Startindex
        {
            get
            {
                return startindex;
            }
            set
            {
                startindex = value;
            }
        }

        /// <summary>
        /// Auto-property with no default, so it is null until set.
        /// </summary>
        [Browsable(false)]
        public Font SymbolFont { get; set; }

        [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        [Browsable(false)]
        public string StrSymbol { get; set; }
    }
    #endregion

    #region Letter  /// Letter will be used for depiciting entry and exit points visually on the chart
    /// <summary>
    /// Letter marker such as "B" or "S" with separate foreground and background colors, placed at
    /// one bar index and value.
    /// </summary>
    [Serializable]
    public class Letter : Indicator
    {
        private Color backColor = Color.Transparent;
        private Color foreColor = Color.IndianRed;
        private string graphName;
        private float val;
        /// <summary>
        /// Default Tahoma 42 bold, used only by the parameterless constructor; the other
        /// constructor replaces it with its symbolFont argument.
        /// </summary>
        private Font symbolFont = new Font("Tahoma", 42, System.Drawing.FontStyle.Bold);
        private int startindex;
        private string startDate;
        private string startTime;


        /// <summary>
        /// Keeps the field defaults: transparent background, IndianRed text and the Tahoma font. It
        /// sets no tool type.
        /// </summary>
        public Letter() { }

        /// <summary>
        /// used to construct  "B" and  "S"
        /// </summary>
        /// <param name="symbolFont"></param>
        /// <param name="strSymbol"></param>
        /// <param name="startindex"></param>
        /// <param name="val"></param>
        public Letter(Font symbolFont, string strSymbol, int startindex, float val, string GraphName, Color foreColor, Color backColor, string sDate, string sTime)
        {
            // Copies the arguments and tags the object as TiggerLetter.
            this.backColor = backColor;
            this.foreColor = foreColor;
            this.GraphName = GraphName;
            this.symbolFont = symbolFont;
            this.StrSymbol = strSymbol;
            this.startindex = startindex;
            this.val = val;
            this.StartDate = sDate;
            this.StartTime = sTime;
            this.toolType = Constants.ToolType.TiggerLetter;
        }

        [Description("Choose Color"), Category("[Properties]")]
        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }
        /// <summary>
        /// Has no Browsable(false), so, like SymbolFont, it stays visible in a property grid.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                foreColor = value;
            }
        }
        [Browsable(false)]
        public string GraphName
        {
            get
            {
                return graphName;
            }
            set
            {
                graphName = value;
            }
        }
        [Browsable(false)]
        public float Val
        {
            get
            { return val; }
            set
            { val = value; }
        }
        public Font SymbolFont
        {
            get
            {
                return symbolFont;
            }
            set
            {
                symbolFont = value;
            }
        }
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set
            {
                startindex = value;
            }
        }
        [Browsable(false)]
        public string StrSymbol { get; set; }
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
    }
    #endregion


    #region VerticalLine

    /// <summary>
    /// [Serilizable] Used for storing information for Vertical Line
    /// </summary>
    [Serializable]
    public class VerticalLine : Indicator
    {
        /// <summary>
        /// Full constructor that takes line style, thickness, date and time in addition to index,
        /// graph name and color.
        /// </summary>
        public VerticalLine(int Verticalindex, string GraphName, Color verticalLineColor, DashStyle verticalLineStyle, float verticalLineThickness, string vDate, string vTime)
        {
            this.verticalLineColor = verticalLineColor;
            this.verticalindex = Verticalindex;
            this.toolType = Constants.ToolType.TiggerVerticalLine;
            this.GraphName = GraphName;
            this.VerticalLineStyle = verticalLineStyle;
            this.verticalLineThickness = verticalLineThickness;
            this.VDate = vDate;
            this.VTime = vTime;
         
        }
        /// <summary>
        /// Leaves every field at its default, including the green color, and sets no tool type.
        /// </summary>
        public VerticalLine() { }
       
  
        /// <summary>
        /// Short form: style stays Solid, thickness stays 1, and VDate and VTime stay null.
        /// </summary>
        public VerticalLine(int Verticalindex, string GraphName, Color verticalLineColor)
        {
            this.verticalLineColor = verticalLineColor;
            this.verticalindex = Verticalindex;
            this.toolType = Constants.ToolType.TiggerVerticalLine;
            this.GraphName = GraphName;
           
        }
        /// <summary>
        /// Vertical Line style
        /// </summary>
        public DashStyle VerticalLineStyle
        {
            get
            {
                return verticalLineStyle;
            }
            set
            {
                verticalLineStyle = value;
            }
        }
        /// <summary>
        /// Vertical Line Thickness
        /// </summary>
        public float VerticalLineThickness
        {
            get
            {
                return verticalLineThickness;
            }
            set
            {
                verticalLineThickness = value;
            }
        }
        /// <summary>
        /// Vertical Line Date
        /// </summary>
        public string VDate
        {
            get
            {
                return vDate;
            }
            set
            {
                vDate = value;
            }
        }
         

        /// <summary>
        /// Hidden from the property grid, whereas VDate has no Browsable attribute and is shown.
        /// </summary>
        [Browsable(false)]
        public string VTime
        {
            get
            {
                return vTime;
            }
            set
            {
                vTime = value;
            }
        }

        [Description("Choose Color"), Category("[Properties]")]
        public Color VerticalLineColor
        {
            get
            {
                return verticalLineColor;
            }
            set
            {
                verticalLineColor = value;
            }
        }
        /// <summary>
        /// Denotes the Index in which the graph has been dragged to
        /// </summary>
        [Browsable(false)]
        public int Verticalindex
        {
            get
            {
                return verticalindex;
            }
            set
            {
                verticalindex = value;
            }
        }
        [Browsable(false)]
        public string GraphName
        {
            get
            {
                return graphName;
            }
            set
            {
                graphName = value;
            }
        }



        /// <summary>
        /// These defaults apply whenever a constructor does not assign the field.
        /// </summary>
        private DashStyle verticalLineStyle = DashStyle.Solid;
        private float verticalLineThickness = 1;
        /// <summary>
        /// Public field that is not set by either constructor here, so it stays 0 unless outside
        /// code assigns it.
        /// </summary>
        public long VerticalLineDate = 0;
        private string vDate;
        private string vTime;
        private int verticalindex = 0;
        /// <summary>
        /// Color.FromArgb with three arguments gives full alpha, so the default is opaque pure
        /// green.
        /// </summary>
        private Color verticalLineColor = Color.FromArgb(0, 255, 0);
        private string graphName;
        
    }

    #endregion


    #region Target1
    /// <summary>
    /// [Serializable] Used for storing information for igniteView
    /// </summary>    
    [Serializable]
    public class Target1 : Indicator
    {
        /// <summary>
        /// Leaves the tool type unset and rightExtension true, with no color assigned.
        /// </summary>
        public Target1() { }
        /// <summary>
        /// Unlike the other classes here, the tool type comes from the caller, so one class serves
        /// several target-style tools. Style and thickness default to Solid and 1 when left out.
        /// </summary>
        public Target1(float val,int startindex, float startPrice, string GraphName, string startDate, string startTime, bool rightExtension, ToolType toolType, Color targetColor, DashStyle target1Style = DashStyle.Solid, float target1Tickness = 1)
        {
            this.startindex = startindex;
            // Stored in the StartPrice auto-property rather than in a named field.
            this.StartPrice = startPrice;
            this.GraphName = GraphName;
            this.val = val;
            this.toolType = toolType;
            this.rightExtension = rightExtension;
            this.startDate = startDate;
            this.startTime = startTime;
            this.igniteLineColor = targetColor;
            this.igniteLineStyle = target1Style;
            this.igniteLineThickness = target1Tickness;
        }

        private int startindex;
        /// <summary>
        /// Public fields that are also exposed through StartDate and StartTime, so both paths share
        /// storage.
        /// </summary>
        public string startDate, startTime;
        private string graphName;
        private float val;
        
        private DashStyle igniteLineStyle = DashStyle.Solid;
        private float igniteLineThickness = 1;
        private Color igniteLineColor;
        /// <summary>
        /// The only constructor that sets values overwrites this initial value; true remains only
        /// after the parameterless constructor.
        /// </summary>
        private bool rightExtension = true;

  
        /// <summary>
        /// The igniteLine fields hold the target line's style, thickness and color, which the
        /// constructor fills from its target* arguments.
        /// </summary>
        public DashStyle IgniteLineStyle
        {
            get { return igniteLineStyle; }
            set { igniteLineStyle = value; }
        }
        public float IgniteLineThickness
        {
            get { return igniteLineThickness; }
            set { igniteLineThickness = value; }
        }

        public Color IgniteLineColor
        {
            get { return igniteLineColor; }
            set { igniteLineColor = value; }
        }

        public bool RightExtension
        {
            get { return rightExtension; }
            set { rightExtension = value; }
        }
      
        /// <summary>
        /// Exposes the inherited toolType for both reading and writing, so the tool type can be
        /// changed after construction.
        /// </summary>
        public ToolType ToolType
        {
            get { return toolType; }
            set { toolType = value; }
        }
        [Browsable(false)]
        public float Val
        {
            get
            { return val; }
            set
            { val = value; }
        }
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set
            {
                startindex = value;
            }
        }
        /// <summary>
        /// Hidden from the property grid; it defaults to 0 after the parameterless constructor.
        /// </summary>
        [Browsable(false)]
        public float StartPrice { get; set; }
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        [Browsable(false)]
        public string GraphName
        {
            get
            {
                return graphName;
            }
            set
            {
                graphName = value;
            }
        }
    }
    #endregion
}
