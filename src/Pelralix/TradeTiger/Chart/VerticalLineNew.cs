using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Serializable vertical-line tool. Its position is a single chart index plus a date and time
    /// string. It has no alerts and no Equals override, so equality is by reference.
    /// </summary>
    [Serializable]
    public class VerticalLineNew : Indicator, ITool, ICloneable
    {
        public long VerticalLineDate;
        private int verticalindex;
        private string vDate;
        private string vTime;
        private int _RenkoStartIndex;

        /// <summary>
        /// Constructor used while drawing. It leaves IntervalsReplication null and Name unset.
        /// </summary>
        public VerticalLineNew(
            int Verticalindex, string graphName, System.Drawing.Color verticalLineColor, DashStyle verticalLineStyle, float verticalLineThickness, string vDate, string vTime
)
        {
            this.ToolColor = verticalLineColor;
            this.verticalindex = Verticalindex;
            this.ToolType = Constants.ToolType.VerticalLine;
            this.GraphName = graphName;
            this.Style = verticalLineStyle;
            this.Thickness = verticalLineThickness;
            this.vDate = vDate;
            this.vTime = vTime;
        }

        /// <summary>
        /// Full constructor used when a tool is rebuilt. The graph it is drawn on is always added
        /// to the replication intervals.
        /// </summary>
        public VerticalLineNew(string name, long drawnDate, string drawnInterval, string DisplayName, Boolean IsToolRplicate, string TRType,
                    List<string> lstTRIntervals, Boolean visibility, int Verticalindex, string graphName, System.Drawing.Color verticalLineColor, DashStyle verticalLineStyle, float verticalLineThickness, string vDate, string vTime, bool IsNameVisible)
        {
            this.Name = name;
            this.ToolColor = verticalLineColor;
            this.verticalindex = Verticalindex;
            this.ToolType = Constants.ToolType.VerticalLine;
            this.GraphName = graphName;
            this.Style = verticalLineStyle;
            this.Thickness = verticalLineThickness;
            this.vDate = vDate;
            this.vTime = vTime;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;
            // This check is always true in a new instance, so the list always starts empty here.
            if (this.IntervalsReplication == null)
            {
                this.IntervalsReplication = new List<string>();
            }
            // A null lstTRIntervals adds nothing. Entries are copied as given, duplicates
            // included.
            if (lstTRIntervals != null)
            {
                foreach (string interval in lstTRIntervals)
                    this.IntervalsReplication.Add(interval);
            }

            // GraphName is appended only if it is missing, so the drawing graph appears once
            // unless the caller's list already repeats it.
            if (!this.IntervalsReplication.Contains(this.GraphName))
                this.IntervalsReplication.Add(this.GraphName);

            this.Visibility = visibility;
            this.ToolReplicationType = TRType;
            this.IsDisplayNameVisible = IsNameVisible;
        }

        public VerticalLineNew()
        {
        }
        /// <summary>
        /// Minimal constructor. Style stays at its default, Thickness stays at 0, and date and time
        /// stay null unless they are set later.
        /// </summary>
        public VerticalLineNew(
           int Verticalindex, string graphName, System.Drawing.Color verticalLineColor
)
        {
            this.ToolColor = verticalLineColor;

            this.verticalindex = Verticalindex;
            this.ToolType = Constants.ToolType.VerticalLine;
            this.GraphName = graphName;
        }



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

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
        public int Verticalindex
        {
            get
            {
                return this.verticalindex;
            }
            set
            {
                this.verticalindex = value;
            }
        }

        /// <summary> Gets the exchange for the tool.</summary>
        public string Exchange { get; set; }
        /// <summary> Gets the scrip code for the tool.</summary>
        public string ScripCode { get; set; }
        /// <summary> Gets or sets the name of the tool.</summary>
        public string Name { get; set; }
        /// <summary> Gets the display name of the tool.</summary>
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
        /// <summary>Gets the type of tool replication.</summary>
        public String ToolReplicationType { get; set; }
        /// <summary>Gets the boolean value indicating whether it is first drawn i.e. tool is retained in a layout or not.</summary>
        public Boolean IsTRApplyToAlreadyDrawn { get; set; }
        /// <summary>Gets the specific intervals on which the tool is replicated.</summary>
        public List<string> SpecificIntervalsReplication { get; set; }
        /// <summary>Gets whether the tool's display name is visible or not.</summary>
        public Boolean IsDisplayNameVisible { get; set; }
        /// <summary>
        /// Unlike the trend line, no constructor here sets the Renko indexes, so they stay 0 unless
        /// assigned.
        /// </summary>
        public int RenkoStartIndex
        {
            get { return _RenkoStartIndex; }
            set { _RenkoStartIndex = value; }
        }
        public int RenkoEndIndex { get; set; }
        public string OriginallyDrawnGraphName { get; set; }
        /// <summary>Stores the first mouse down point before the tool is dragged from one location to another.</summary>
        public System.Drawing.Point FirstMouseDownPoint { get; set; }
        /// <summary>Stores the second mouse down point before the tool is dragged from one location to another.</summary> 
        public System.Drawing.Point SecondMouseDownPoint { get; set; }
        /// <summary>Stores the third mouse down point before the tool is dragged from one location to another.</summary>
        public System.Drawing.Point ThirdMouseDownPoint { get; set; }
        public Boolean IsFirstIndexModified { get; set; }
        public Boolean IsSecondIndexModified { get; set; }
        public Boolean IsThirdIndexModified { get; set; }
        /// <summary>Gets whether the tool is moved to left or right. This will be set to true when the user drags the tool to left or right.</summary>
        public Boolean IsFirstBoundModified { get; set; }
        /// <summary>Gets whether the tool is moved to left or right. This will be set to true when the user drags the tool to left or right.</summary>
        public Boolean IsSecondBoundModified { get; set; }


        /// <summary>
        /// Summary output. The date field is not included; the time is written after the label that
        /// the trend line uses for its start date.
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
                stToReturn.Append(global::A.JJG.A(52844) + this.Verticalindex);
                stToReturn.Append(global::A.JJG.A(52871) + this.vTime);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CallMessage(this, global::A.JJG.A(52998) + ex.ToString());
            }
            return stToReturn.ToString();
        }


        /// <summary>
        /// Returns a copy with its own interval lists, so changes made through the clone do not
        /// change the original.
        /// </summary>
        public object Clone()
        {
            VerticalLineNew copy = (VerticalLineNew)this.MemberwiseClone();
            if (this.IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<string>(this.SpecificIntervalsReplication);
            return copy;
        }
    }
}
