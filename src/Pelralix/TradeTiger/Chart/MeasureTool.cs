using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Chart
{
    ///<summary>Class that implements Measure tool</summary>
    ///<remarks> Most of the properties of the class are defined here</remarks>
    [Serializable]
    public partial class MeasureTool : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        #region Attributes(Scoped)

        /// <summary>
        /// Public field, not set by either constructor, so it stays 0 unless assigned elsewhere.
        /// </summary>
        public long VerticalLineDate;

        private string name;
        private string displayName;
        private float thickness;
        private string mode;

        /// <summary>
        /// Excluded from serialization, so after deserialization this field is null. Each alert
        /// member below therefore recreates it or treats null as no alerts.
        /// </summary>
        [NonSerialized]
        private ObservableCollectionEx<AlertList> _alerts = new ObservableCollectionEx<AlertList>();

        /// <summary>
        /// Starts empty rather than null, so DrawnInterval reads "" on an instance built with the
        /// first or parameterless constructor.
        /// </summary>
        private string drawnInterval = string.Empty;

        #endregion

        #region Constructor - Outer
        public MeasureTool()
        { }

        /// <summary>Constructor that initializes Measure tool properties</summary>
        /// <param name="startindex">it specifies Candle's start index at which Measure tool is to be drawn</param>
        /// <param name="endindex">it specifies Candle's end index at which Measure tool is to be drawn</param>
        /// <param name="startPrice">it specifies value of Candle at which starting point of Measure tool is located</param>
        /// <param name="endPrice">it specifies value of Candle at which ending point of Measure tool is located</param>
        /// <param name="type">it specifies type of Measure tool</param>
        /// <param name="dataType">it specifies type of values to be displayed</param>
        /// <param name="interval">it specifies interval of data</param>
        /// <param name="height">height of Measure tool</param>
        /// <param name="width">width of Measure tool</param>
        /// <param name="startTime">it specifies the start time of Measure tool</param>
        /// <param name="endTime">it specifies the end time of Measure tool</param>
        /// <param name="startDate">it specifies the start date of Measure tool</param>
        /// <param name="endDate">it specifies the end date of Measure tool</param>
        /// <param name="zoneOpacity">it specifies the opacity of Measure tool</param>
        /// <param name="ToolColor">it specifies the color to be used to draw Measure tool</param>
        /// <param name="dzDashstyle">it specifies the dash style to be used to draw Measure tool</param>
        /// <param name="dzBorderThickness">it specifies the thickness to be used to draw Measure tool</param>
        /// <param name="snap2Price">it specifies the value indicating whether Measure tool is to be fitted to Candle prices</param>
        /// <param name="dStartIndex">it specifies Candle's start index at which Drag Line of Measure tool is to be drawn</param>
        /// <param name="dEndIndex">it specifies Candle's end index at which Drag Line of Measure tool is to be drawn</param>
        /// <param name="dStartPrice">it specifies value of Candle at which starting point of Drag Line of Measure tool is located</param>
        /// <param name="dEndPrice">it specifies value of Candle at which ending point of Drag Line of Measure tool is located</param>
        /// <param name="dStartDate">it specifies the start date of Drag Line of Measure tool</param>
        /// <param name="dEndDate">it specifies the end date of Drag Line of Measure tool</param>  
        /// <param name="dStartTime">it specifies the start time of Drag Line of Measure tool</param>
        /// <param name="dEndTime">it specifies the end time of Drag Line of Measure tool</param>
        public MeasureTool(int startindex, int endindex, float startPrice, float endPrice, string type, string dataType, string interval,
            float height, float width, string startTime, string endTime, string startDate, string endDate, int zoneOpacity, bool zoneRightExtn,
            Color ToolColor, DashStyle dzDashstyle, float dzBorderThickness, Color dzBorderColor, bool withBorder, bool isDzLeftExtended,
            bool snap2Price, int dStartIndex, int dEndIndex, float dStartPrice, float dEndPrice, string dStartDate,
            string dEndDate, string dStartTime, string dEndTime, bool IsRightExtnLimitSet = false, string rightExtnLimitDate = "0", string rightExtnLimitTime = "0")
        {
            this.Startindex = startindex;
            this.Endindex = endindex;
            this.StartPrice = startPrice;
            this.EndPrice = endPrice;
            this.Type = type;
            this.Interval = interval;
            this.DataType = dataType;
            this.Height = height;
            this.Width = width;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.ToolColor = ToolColor;
            this.ZoneOpacity = zoneOpacity;
            this.Style = dzDashstyle;
            this.Thickness = dzBorderThickness;
            this.Visibility = true;
            // ToolType and the inherited toolType field are kept equal.
            this.ToolType = this.toolType = Constants.ToolType.MeasureTool;
            this.Snap2Price = snap2Price;
            this.DragLineStartIndex = dStartIndex;
            this.DragLineEndIndex = dEndIndex;
            this.DragLineStartPrice = dStartPrice;
            this.DragLineEndPrice = dEndPrice;
            this.DragLineStartDate = dStartDate;
            this.DragLineEndDate = dEndDate;
            this.DragLineStartTime = dStartTime;
            this.DragLineEndTime = dEndTime;
        }

        #endregion

        #region Constructor - Inner

        /// <summary>Constructor that initializes Measure tool Property Window</summary>
        /// <param name="startindex">it specifies Candle's start index at which Measure tool is to be drawn</param>
        /// <param name="endindex">it specifies Candle's end index at which Measure tool is to be drawn</param>
        /// <param name="height">height of Measure tool</param>
        /// <param name="width">width of Measure tool</param>
        /// <param name="startDate">it specifies the start date of Measure tool</param>
        /// <param name="endDate">it specifies the end date of Measure tool</param>
        /// <param name="startTime">it specifies the start time of Measure tool</param>
        /// <param name="endTime">it specifies the end time of Measure tool</param>
        /// <param name="zoneOpacity">it specifies the opacity of Measure tool</param>
        /// <param name="ToolColor">it specifies the color to be used to draw Measure tool</param>
        /// <param name="dzDashstyle">it specifies the dash style to be used to draw Measure tool</param>
        /// <param name="dzBorderThickness">it specifies the thickness to be used to draw Measure tool</param>
        /// <param name="snap2Price">it specifies the value indicating whether Measure tool is to be fitted to Candle prices</param>
        /// <param name="dStartIndex">it specifies Candle's start index at which Drag Line of Measure tool is to be drawn</param>
        /// <param name="dEndIndex">it specifies Candle's end index at which Drag Line of Measure tool is to be drawn</param>
        /// <param name="dStartPrice">it specifies value of Candle at which starting point of Drag Line of Measure tool is located</param>
        /// <param name="dEndPrice">it specifies value of Candle at which ending point of Drag Line of Measure tool is located</param>
        /// <param name="dStartDate">it specifies the start date of Drag Line of Measure tool</param>
        /// <param name="dEndDate">it specifies the end date of Drag Line of Measure tool</param>  
        /// <param name="dStartTime">it specifies the start time of Drag Line of Measure tool</param>
        /// <param name="dEndTime">it specifies the end time of Drag Line of Measure tool</param>
        public MeasureTool(string name,
            long drawnDate, string drawnInterval,
            string DisplayName, bool IsToolRplicate, string TRType, List<string> lstTRIntervals,
            bool visibility, int startindex, int endindex, float startPrice, float endPrice,
            float height, float width, string startTime, string endTime, string startDate, string endDate,
            int zoneOpacity, Color ToolColor, DashStyle dzDashstyle, float dzBorderThickness,
            bool snap2Price, int dStartIndex, int dEndIndex, float dStartPrice, float dEndPrice, string dStartDate,
            string dEndDate, string dStartTime, string dEndTime)
        {
            this.Startindex = startindex;
            this.Endindex = endindex;
            this.StartPrice = startPrice;
            this.EndPrice = endPrice;
            this.Interval = drawnInterval;
            this.Height = height;
            this.Width = width;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.ToolColor = ToolColor;
            this.ZoneOpacity = zoneOpacity;
            this.Style = dzDashstyle;
            this.Thickness = dzBorderThickness;
            // Overwritten by the visibility argument further down, so the argument decides the
            // final value.
            this.Visibility = true;
            this.ToolType = this.toolType = Constants.ToolType.MeasureTool;
            this.Snap2Price = snap2Price;
            this.DragLineStartIndex = dStartIndex;
            this.DragLineEndIndex = dEndIndex;
            this.DragLineStartPrice = dStartPrice;
            this.DragLineEndPrice = dEndPrice;
            this.DragLineStartDate = dStartDate;
            this.DragLineEndDate = dEndDate;
            this.DragLineStartTime = dStartTime;
            this.DragLineEndTime = dEndTime;

            this.Name = name;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;

            // Always true in a constructor, because IntervalsReplication has no initializer.
            if (this.IntervalsReplication == null)
            {
                this.IntervalsReplication = new List<string>();
            }

            // Unlike LetterNew, the drawn interval is added before the caller's intervals. It
            // therefore comes first, unless the argument already contains it.
            if (lstTRIntervals == null || !ChartUtils.ToolIntervalsContainsCurrentInterval(lstTRIntervals, this.DrawnInterval))
            {
                this.IntervalsReplication.Add(this.DrawnInterval);
            }

            // Entries are copied, so the caller's list is not shared with the tool.
            if (lstTRIntervals != null)
            {
                foreach (var interval in lstTRIntervals)
                {
                    this.IntervalsReplication.Add(interval);
                }
            }
            else
            {
                lstTRIntervals = new List<string>();

                foreach (var interval in this.IntervalsReplication)
                {
                    lstTRIntervals.Add(interval);
                }
            }

            this.Visibility = visibility;
            this.ToolReplicationType = TRType;

            this.ToolReplicationType = this.ToolReplicationType;

            // The static string.Equals accepts a null GraphName without throwing. This constructor
            // never assigns GraphName, so the comparison uses whatever value the property already
            // holds.
            if (string.Equals(this.GraphName, Constants.COLUMN1))
            {
                this.OriginallyDrawnGraphName = this.GraphName;
            }
        }

        #endregion

        #region Properties - Public

        public float Height { get; set; }


        public float Width { get; set; }

        public float DragLineEndPrice { get; set; }

        public float DragLineStartPrice { get; set; }

        public string DragLineEndTime { get; set; }

        public string DragLineStartTime { get; set; }

        public string DragLineEndDate { get; set; }

        public string DragLineStartDate { get; set; }

        public int DragLineStartIndex { get; set; }

        public int DragLineEndIndex { get; set; }

        public bool Snap2Price { get; set; }

        public int ZoneOpacity { get; set; }

        public string DataType { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public int Startindex { get; set; }

        public int Endindex { get; set; }

        public float StartPrice { get; set; }

        public float EndPrice { get; set; }

        public string Type { get; set; }

        public string Interval { get; set; }

        public bool IsTRApplyToAlreadyDrawn { get; set; }

        public string Exchange { get; set; }

        public string ScripCode { get; set; }


        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }


        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }


        public Constants.ToolType ToolType { get; set; }


        public long DrawnDate { get; set; }

        public string DrawnInterval
        {
            get
            {
                return this.drawnInterval;
            }
            set
            {
                this.drawnInterval = value;
            }
        }


        public string GraphName { get; set; }



        public bool IsToolReplicate { get; set; }


        public List<string> IntervalsReplication { get; set; }


        public bool Visibility { get; set; }



        public Color ToolColor { get; set; }


        public string Shortcut { get; set; }


        public DashStyle Style { get; set; }


        public float Thickness
        {
            get
            {
                return this.thickness;
            }
            set
            {
                this.thickness = value;
            }
        }


        public string Alignment { get; set; }


        public string Note { get; set; }


        public bool IsEditable { get; set; }


        public float Open { get; set; }


        public float High { get; set; }


        public float Low { get; set; }


        public float Close { get; set; }


        public string ToolReplicationType { get; set; }


        public List<string> SpecificIntervalsReplication { get; set; }


        public bool IsDisplayNameVisible { get; set; }



        public int RenkoStartIndex { get; set; }


        public int RenkoEndIndex { get; set; }


        public string OriginallyDrawnGraphName { get; set; }


        public Point FirstMouseDownPoint { get; set; }

        public Point SecondMouseDownPoint { get; set; }

        public Point ThirdMouseDownPoint { get; set; }

        public bool IsFirstIndexModified { get; set; }

        public bool IsSecondIndexModified { get; set; }


        public bool IsThirdIndexModified { get; set; }


        public bool IsFirstBoundModified { get; set; }


        public bool IsSecondBoundModified { get; set; }


        public object Clone()
        {
            var clone = (MeasureTool)this.MemberwiseClone();
            if (this.IntervalsReplication != null)
                clone.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                clone.SpecificIntervalsReplication = new List<string>(this.SpecificIntervalsReplication);
            if (this._alerts != null)
                clone._alerts = new ObservableCollectionEx<AlertList>(this._alerts);
            return clone;
        }

        #endregion

        #region ITradeAlert

        /// <summary>
        /// indicates whether tradeAlert is set for Tool
        /// </summary>
        [Browsable(false)]
        public bool IsAlertSet
        {
            // A null list, which can occur after deserialization, means no alert is set.
            get
            {
                if (this._alerts == null)
                    return false;

                // Only alerts with a non-empty AppName other than "Deleted" count. A list holding
                // only deleted or unnamed alerts reports false.
                if (this._alerts.Count(a => a.AppName != "Deleted" && !string.IsNullOrEmpty(a.AppName)) > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// list of multiple alerts set for the tool
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            // Creates an empty list on first access when none exists, so callers never receive
            // null.
            get
            {
                if (this._alerts == null)
                    this._alerts = new ObservableCollectionEx<AlertList>();
                return this._alerts;
            }
        }

        /// <summary>
        /// Adds new alert to the tool
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            // Recreated here so that adding works after deserialization.
            if (this._alerts == null)
                this._alerts = new ObservableCollectionEx<AlertList>();
            // An alert with a non-empty AppName is skipped when another alert with the same
            // AppName and JurneyId is already present. Alerts with a null or empty AppName are
            // always added, even when repeated. A null alert throws when AppName is read.
            if (!string.IsNullOrEmpty(alert.AppName))
            {
                var existingAlert = this._alerts.Where(a => a.AppName == alert.AppName &&
                    a.JurneyId == alert.JurneyId);

                if (existingAlert.Count() == 0)
                {
                    this._alerts.Add(alert);
                }
            }
            else
                this._alerts.Add(alert);
        }
        #endregion

        #region Methods - Public

        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>Converts MeasureTool object to string</summary>
        /// <returns>String representation of MeasureTool object</returns>
        public override string ToString()
        {
            var strBuilder = new StringBuilder();
            // If building the text fails, the error is logged and whatever pairs were appended so
            // far are returned, so the result can be partial.
            try
            {
                // Same "~Key=Value" format as LetterNew, with start and end date, price and time.
                // The drag-line values are not included.
                strBuilder.Append("~ToolType=" + this.ToolType);
                strBuilder.Append("~Startindex=" + this.Startindex);
                strBuilder.Append("~Interval=" + this.DrawnInterval);
                strBuilder.Append("~GraphName=" + this.GraphName);
                strBuilder.Append("~StartDate=" + this.StartDate);
                strBuilder.Append("~StartPrice=" + this.StartPrice);
                strBuilder.Append("~StartTime=" + this.StartTime);
                strBuilder.Append("~EndDate=" + this.EndDate);
                strBuilder.Append("~EndPrice=" + this.EndPrice);
                strBuilder.Append("~EndTime=" + this.EndTime);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrMsg(this, " MeasureTool.ToString()-ERROR: " + ex.ToString());
            }
            return strBuilder.ToString();
        }

        #endregion
    }



}
