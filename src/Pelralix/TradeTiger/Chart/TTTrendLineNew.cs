using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Controls;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Serializable trend-line tool. Everything except the alert collection is kept with the
    /// layout. Equality depends on position, prices, graph and dates, not on identity.
    /// </summary>
    [Serializable]
    public partial class TTTrendLineNew : Indicator, ITradeAlertNew, ITool, ICloneable
    {

        /// <summary>
        /// NonSerialized leaves _alerts null after deserialization, so every member that reads it
        /// checks for null first and rebuilds it when needed.
        /// </summary>
        [NonSerialized] // don't want to populate the alerts after a layout change.
        private ObservableCollectionEx<AlertList> _alerts = new ObservableCollectionEx<AlertList>();
        private int startindex;
        private int endindex;
        private float endPrice;
        public string startDate;
        public string startTime;
        public string endTime;
        bool rightExtension = true;
        bool leftExtension = true;
        bool snap2Price = true;

        /// <summary>
        /// Short constructor used while drawing. It sets no name, replication list or Renko
        /// indexes, so IntervalsReplication stays null until something assigns it.
        /// </summary>
        public TTTrendLineNew(int startindex, float startPrice, int endindex, float endPrice, 
            bool snap2Price, string GraphName, bool rightExtension, bool leftExtension, 
            Color trendColor, string startDate, string endDate, string startTime,
            string endTime, DashStyle trendLineStyle = DashStyle.Solid, float trendLineThickness = 1.0f)
        {
            this.startindex = startindex;  // x -cordinate
            this.StartPrice = startPrice;  // y cordinate
            this.endindex = endindex;
            this.endPrice = endPrice;
            this.snap2Price = snap2Price;
            this.GraphName = GraphName;
            this.rightExtension = rightExtension;
            this.leftExtension = leftExtension;
            // The snap flag also selects the tool type: TrendLine when snapping to price,
            // TradingView7 when not. Changing Snap2Price afterwards leaves ToolType as it is.
            if (snap2Price)
                this.ToolType = Constants.ToolType.TrendLine;
            else
                this.ToolType = Constants.ToolType.TradingView7;

            this.startDate = startDate;
            this.EndDate = endDate;
            this.startTime = startTime;
            this.endTime = endTime;
            this.Style = trendLineStyle;
            this.Thickness = trendLineThickness;
            this.ToolColor = trendColor;
        }

        /// <summary>
        /// Full constructor, used when a tool is rebuilt with its replication settings. The graph
        /// it is drawn on is always added to the replication intervals.
        /// </summary>
        public TTTrendLineNew(string name, long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate, string TRType,
                    List<string> lstTRIntervals, bool visibility, int startindex, float startPrice, int endindex, float endPrice,
                    bool snap2Price, string GraphName, bool rightExtension, bool leftExtension,
                    Color trendColor, string startDate, string endDate, string startTime,
                    string endTime, DashStyle trendLineStyle, float trendLineThickness, bool IsNameVisible)
        {
            this.Name = name;
            this.startindex = startindex;  // x -cordinate
            this.StartPrice = startPrice;  // y cordinate
            this.endindex = endindex;
            this.endPrice = endPrice;
            this.snap2Price = snap2Price;
            this.GraphName = GraphName;
            this.rightExtension = rightExtension;
            this.leftExtension = leftExtension;
            if (snap2Price)
                this.ToolType = Constants.ToolType.TrendLine;
            else
                this.ToolType = Constants.ToolType.TradingView7;

            this.startDate = startDate;
            this.EndDate = endDate;
            this.startTime = startTime;
            this.endTime = endTime;
            this.Style = trendLineStyle;
            this.Thickness = trendLineThickness;
            this.ToolColor = trendColor;

            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;
            // This check is always true in a new instance, so the list always starts empty here.
            if (this.IntervalsReplication == null)
            {
                this.IntervalsReplication = new List<string>();
            }
            // A null lstTRIntervals is allowed and simply adds nothing. Duplicates in the given
            // list are copied as they are.
            if (lstTRIntervals != null)
            {
                foreach (string interval in lstTRIntervals)
                    this.IntervalsReplication.Add(interval);
            }

            // GraphName is added only when it is missing. For example, ["1 Min"] with GraphName "5
            // Min" becomes ["1 Min", "5 Min"], while ["5 Min"] stays the same.
            if (!this.IntervalsReplication.Contains(this.GraphName))
                this.IntervalsReplication.Add(this.GraphName);

            this.Visibility = visibility;
            this.ToolReplicationType = TRType;
            this.IsDisplayNameVisible = IsNameVisible;
            // For the graph named by this translated text, the starting chart indexes are also
            // stored as the Renko indexes. Other graphs leave both Renko indexes at 0.
            if (GraphName == global::A.JJG.A(33591))
            {
                this.RenkoStartIndex = this.startindex;
                this.RenkoEndIndex = this.endindex;
            }
        }
        //default contructor
        public TTTrendLineNew()
        {

        }

        #region Properties


        /// <summary>
        /// Gets or sets the right extension for the trendline.
        /// </summary>
        [Category("[Properties]")]
        public bool RightExtension
        {
            get { return this.rightExtension; }
            set { this.rightExtension = value; }
        }

        /// <summary>
        /// Gets or sets the left extension for the trendline.
        /// </summary>
        public bool LeftExtension
        {
            get { return this.leftExtension; }
            set { this.leftExtension = value; }
        }

        /// <summary>
        /// Gets the starting index of the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Startindex
        {
            get { return this.startindex; }
            set { this.startindex = value; }
        }

        /// <summary>
        /// Gets the ending index of the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Endindex
        {
            get { return this.endindex; }
            set { this.endindex = value; }
        }

        /// <summary>
        /// Gets the starting price of the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float StartPrice { get; set; }

        /// <summary>
        /// Gets the ending price of the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float EndPrice
        {
            get { return this.endPrice; }
            set { this.endPrice = value; }
        }

        /// <summary>
        /// Gets the starting date for the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; }
        }

        /// <summary>
        /// Gets the ending date for the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string EndDate { get; set; }

        /// <summary>
        /// Gets the starting time for the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string StartTime
        {
            get { return this.startTime; }
            set { this.startTime = value; }
        }

        /// <summary>
        /// Gets the ending time for the trendline.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string EndTime
        {
            get { return this.endTime; }
            set { this.endTime = value; }
        }

        /// <summary>
        /// Gets whether the trendline will snap to price or not. When snap to price is enabled, the trendline will move automatically along the price when the trendline is place at the top or bottom
        /// </summary>
        public bool Snap2Price
        {
            get
            {
                return this.snap2Price;
            }
            set
            {
                this.snap2Price = value;
            }
        }

        /// <summary>
        /// Gets whether an alert is set against this tool or not.
        /// </summary>
        public bool IsAlertSet
        {
            // An alert counts only when its ConditionIndex is non-empty and differs from the
            // translated placeholder text. A collection holding only blank or placeholder entries
            // reports false.
            get
            {
                if (_alerts == null)
                    return false;

                var count = _alerts.Count(a => a.ConditionIndex != global::A.JJG.A(5219) && !string.IsNullOrEmpty(a.ConditionIndex));

                return count > 0;
            }
        }

        /// <summary>
        /// Adds an alert against this tool.
        /// </summary>
        /// <param name="alert">The alert to add.</param>
        public void AddAlert(AlertList alert)
        {
            // The collection may be null after deserialization, so it is created here before the
            // first add.
            if (_alerts == null)
                _alerts = new ObservableCollectionEx<AlertList>();

            // Alerts with no condition index are always added, even when they repeat. Alerts with
            // a condition index are added only if no alert already holds that index; a second one
            // is silently dropped.
            if (string.IsNullOrEmpty(alert.ConditionIndex))
            {
                _alerts.Add(alert);
            }
            else
            {
                var index = _alerts.Count(a => a.ConditionIndex == alert.ConditionIndex);
                if (index == 0)
                {
                    _alerts.Add(alert);
                }
            }
        }

        /// <summary>
        /// Gets alerts for this tool.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            // Creates the collection on first access, so callers never get null. It returns the
            // live collection, not a copy.
            get { if (_alerts == null) { _alerts = new ObservableCollectionEx<AlertList>(); } return _alerts; }
        }

        #endregion


        /// <summary>Gets the exchange for the tool.</summary>
        public string Exchange { get; set; }
        /// <summary>Gets the scrip code for the tool.</summary>
        public string ScripCode { get; set; }
        /// <summary>Gets or sets the name of the tool.</summary>
        public string Name { get; set; }
        /// <summary>Gets the display name of the tool.</summary>
        public String DisplayName { get; set; }
        /// <summary>Gets or sets the tool type.</summary>
        public Constants.ToolType ToolType { get; set; }
        /// <summary>Gets or sets the tool drawn date.</summary>
        /// <summary>
        /// When the tool was made; ToString reports it beside DrawnDate.
        /// </summary>
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public long DrawnDate { get; set; }
        /// <summary>Gets the interval on which the tool is drawn.</summary>
        public string DrawnInterval { get; set; }
        /// <summary>Gets the name of the graph on which the tool is drawn.</summary>
        public string GraphName { get; set; }
        /// <summary>Gets or sets boolean value indicating whether the tool is replicated or not./</summary>
        public Boolean IsToolReplicate { get; set; }
        /// <summary>Gets list of intervals on which the tool is replicated.</summary>
        public List<string> IntervalsReplication { get; set; }
        /// <summary>Gets or sets whether the tool is visible or invisible.</summary>
        public bool Visibility { get; set; }
        /// <summary>Gets or sets the tool color.</summary>
        public System.Drawing.Color ToolColor { get; set; }
        /// <summary>Gets or sets the shortcut key for the tool.</summary>
        public string Shortcut { get; set; }
        /// <summary>Gets or sets the drawing style for the tool.</summary>
        public DashStyle Style { get; set; }
        /// <summary>Gets or sets the line thickness for the tool.</summary>
        public float Thickness { get; set; }
        /// <summary>Gets or sets the text alignment for the tool.</summary>
        public string Alignment { get; set; }
        /// <summary>Gets or sets the tool notes.</summary>
        public string Note { get; set; }
        /// <summary>Gets or sets whether the tool is editable or not.</summary>
        public bool IsEditable { get; set; }
        /// <summary>Gets the OHLC price of the tool for the bar it in which it is drawn.</summary>
        public float Open { get; set; }
        /// <summary>Gets the OHLC price of the tool for the bar it in which it is drawn.</summary>
        public float High { get; set; }
        /// <summary>Gets the OHLC price of the tool for the bar it in which it is drawn.</summary>
        public float Low { get; set; }
        /// <summary>Gets the OHLC price of the tool for the bar it in which it is drawn.</summary>
        public float Close { get; set; }
        /// <summary>Gets the boolean value indicating whether it is first drawn i.e. tool is retained in a layout or not.</summary>
        public Boolean IsTRApplyToAlreadyDrawn { get; set; }
        /// <summary>Gets the type of tool replication.</summary>
        public String ToolReplicationType { get; set; }
        /// <summary>Gets the specific intervals on which the tool is replicated.</summary>
        public List<string> SpecificIntervalsReplication { get; set; }
        /// <summary>Gets whether the tool's display name is visible or not.</summary>
        public Boolean IsDisplayNameVisible { get; set; }
        public int RenkoStartIndex { get; set; }
        public int RenkoEndIndex { get; set; }
        public string OriginallyDrawnGraphName { get; set; }
        /// <summary>Stores the first mouse down point before the tool is dragged from one location to another.</summary>
        public System.Drawing.Point FirstMouseDownPoint { get; set; }
        /// <summary>Stores the second mouse down point before the tool is dragged from one location to another.</summary> 
        public System.Drawing.Point SecondMouseDownPoint { get; set; }
        /// <summary>Stores the third mouse down point before the tool is dragged from one location to another.</summary>
        public System.Drawing.Point ThirdMouseDownPoint { get; set; }
        /// <summary>Gets whether the tool's first index is changed or not.</summary>
        public Boolean IsFirstIndexModified { get; set; }
        /// <summary>Gets whether the tool's second index is changed or not.</summary> 
        public Boolean IsSecondIndexModified { get; set; }
        /// <summary>Gets whether the tool's third index is changed or not.</summary>
        public Boolean IsThirdIndexModified { get; set; }
        /// <summary>Gets whether the tool is moved to left or right. This will be set to true when the user drags the tool to left or right.</summary>
        public Boolean IsFirstBoundModified { get; set; }
        /// <summary>Gets whether the tool is moved to left or right. This will be set to true when the user drags the tool to left or right.</summary>
        public Boolean IsSecondBoundModified { get; set; }

        /// <summary>
        /// Builds a one-line summary from translated labels and the tool's values. Any exception is
        /// reported through GeneralEvents, and the text built up to that point is still returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stToReturn = new StringBuilder();
            try
            {
                stToReturn.Append(global::A.JJG.A(52722) + this.CreatedDate);
                stToReturn.Append(global::A.JJG.A(52749) + this.DrawnDate);
                stToReturn.Append(global::A.JJG.A(52778) + this.GraphName);
                stToReturn.Append(global::A.JJG.A(52815) + this.DrawnInterval);
                stToReturn.Append(global::A.JJG.A(52844) + this.Startindex);
                stToReturn.Append(global::A.JJG.A(52871) + this.StartDate);
                stToReturn.Append(global::A.JJG.A(52898) + this.StartPrice);
                stToReturn.Append(global::A.JJG.A(52927) + this.Endindex);
                stToReturn.Append(global::A.JJG.A(52975) + this.EndDate);
                stToReturn.Append(global::A.JJG.A(52950) + this.EndPrice);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CallMessage(this, global::A.JJG.A(52998) + ex.ToString());
            }
            return stToReturn.ToString();
        }
        public string Mode { get; set; }
        /// <summary>
        /// Returns a member-wise copy of this instance, with its own copies of the interval and
        /// alert lists.
        /// </summary>
        public object Clone()
        {
            TTTrendLineNew clone = (TTTrendLineNew)this.MemberwiseClone();
            if (this.IntervalsReplication != null)
                clone.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                clone.SpecificIntervalsReplication = new List<string>(this.SpecificIntervalsReplication);
            if (this._alerts != null)
                clone._alerts = new ObservableCollectionEx<AlertList>(this._alerts);
            return clone;
        }
        /// <summary>
        /// Hashes the start and end index, which Equals compares, so equal lines share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.startindex ^ this.endindex;
        }
        /// <summary>
        /// Equal only when the exact type is TTTrendLineNew, so subclasses never match. The fields
        /// compared are: start and end index, start and end price truncated to 2 decimals, graph
        /// name, and start and end date. Times, colour, style and alerts are not compared.
        /// </summary>
        public override bool Equals(object other)
        {
            try
            {
                if (other == null || !object.ReferenceEquals(other.GetType(), typeof(TTTrendLineNew)))
                    return false;

                TTTrendLineNew toReturn = other as TTTrendLineNew;
                if (toReturn != null)
                {
                    if (this.startindex.ToString() == toReturn.startindex.ToString())
                    {
                        if (this.endindex.ToString() == toReturn.endindex.ToString())
                        {
                            // Prices are truncated, not rounded, before comparing. For example,
                            // 101.239 and 101.231 both become 101.23 and match, but 101.229 and
                            // 101.231 do not.
                            if (Helper.TruncateDecimals(this.StartPrice, 2).ToString() == Helper.TruncateDecimals(toReturn.StartPrice, 2).ToString())
                            {
                                if (Helper.TruncateDecimals(this.endPrice, 2).ToString() == Helper.TruncateDecimals(toReturn.endPrice, 2).ToString())
                                {
                                    if (this.GraphName == toReturn.GraphName)
                                    {
                                        if (this.StartDate == toReturn.StartDate)
                                        {
                                            if (this.EndDate == toReturn.EndDate)
                                            {
                                                return true;
                                            }
                                        }
                                    }

                                }
                            }

                        }

                    }

                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception during comparison is reported and treated as not equal.
                GeneralEvents.Reference.CallMessage(this, global::A.JJG.A(53917) + ex.ToString());
                return false;
            }
        }

    }
}
