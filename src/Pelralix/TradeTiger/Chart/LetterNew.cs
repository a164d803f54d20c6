/*
 * Describes a symbol annotation placed on a chart: a text string drawn in a font and color at a
 * candle index and price, with date and time strings and the bookkeeping members of ITool. The
 * short constructor fills only the drawing data. The two long ones also set name, drawn date and
 * interval, replication settings and visibility, and the longest adds border color and size. In
 * both long constructors the replication list is built by copying the caller's intervals and then
 * appending the drawn interval when ChartUtils finds it missing. Clone copies those lists, and
 * ToString writes a tilde-separated key=value summary.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Pelralix.TradeTiger.Chart
{
    ///<summary>Class that implements Annotation tool</summary>
    ///<remarks> Most of the properties of the class are defined here</remarks>
    [Serializable]
    public class LetterNew : Indicator, ITool, ICloneable
    {
        #region Attributes(Scoped)

        private float val;        
        private int startindex;        
        /// <summary>
        /// Default font kept by the parameterless constructor; every other constructor overwrites
        /// it with its argument, even when that argument is null.
        /// </summary>
        private Font symbolFont = new Font("Webdings", 42, FontStyle.Bold);
        private string startDate; 
        private string startTime;

        #endregion

        /// <summary>
        /// Leaves every member at its default: no symbol, null strings, a null IntervalsReplication
        /// and ToolType at the enum's default value, so callers must set properties afterwards.
        /// </summary>
        public LetterNew()
        { }

        #region Constructor - Inner

        /// <summary>
        /// Chains to the parameterless constructor and sets only the drawing data; name, interval
        /// and replication members stay unset, so IntervalsReplication remains null.
        /// </summary>
        public LetterNew(Font symbolFont, string strSymbol, int startindex, float val, string GraphName, Color foreColor, string sDate, string sTime) : this()
        {
            this.ToolColor = foreColor;
            this.GraphName = GraphName;
            this.SymbolFont = symbolFont;
            this.StrSymbol = strSymbol;
            this.Startindex = startindex;
            this.Val = val;
            this.StartDate = sDate;
            this.StartTime = sTime;
            // Sets both this class's ToolType property and the toolType field inherited from
            // Indicator; they are separate storage, and a later write to one does not update the
            // other.
            this.ToolType = this.toolType = Constants.ToolType.Letter;
        }

        #endregion

        #region Constructor - Outer

        /// <summary>Constructor that initializes Annotation tool properties</summary>
        /// <param name="symbolFont">it specifies font to be used to draw Annotation tool</param>
        /// <param name="strSymbol">it specifies text to be displayed as Annotation tool</param>
        /// <param name="startindex">it specifies Candle's start index at which Annotation tool is to be drawn</param>
        /// <param name="val">it specifies value of Candle at which Annotation tool is to be drawn</param>
        /// <param name="GraphName">it specifies the name of Graph on which Annotation tool has been drawn/placed</param>
        /// <param name="foreColor">it specifies the color to be used to draw Annotation tool</param>
        /// <param name="sDate">it specifies start date of Annotation tool</param>
        /// <param name="sTime">it specifies start time of Annotation tool</param>

        public LetterNew(string name, long drawnDate, string drawnInterval, string DisplayName,
            bool IsToolRplicate, string TRType, List<string> lstTRIntervals, bool visibility,
            Font symbolFont, string strSymbol, int startindex, float val, string GraphName, Color foreColor, string sDate, string sTime)
        {
            this.ToolColor = foreColor;
            this.GraphName = GraphName;
            this.SymbolFont = symbolFont;
            this.StrSymbol = strSymbol;
            this.Startindex = startindex;
            this.Val = val;
            this.StartDate = sDate;
            this.StartTime = sTime;
            this.ToolType = this.toolType = Constants.ToolType.Letter;
            this.Name = name;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;

            // On a newly constructed instance the list is null here, so each instance gets its own
            // fresh list.
            if (this.IntervalsReplication == null)
            {
                this.IntervalsReplication = new List<string>();
            }

            // The caller's intervals are copied one by one instead of keeping the caller's list,
            // so later changes to either list do not affect the other; duplicates in the argument
            // are kept.
            if (lstTRIntervals != null)
            {
                foreach (var interval in lstTRIntervals)
                {
                    this.IntervalsReplication.Add(interval);
                }
            }

            // Appends the drawn interval after the caller's intervals only when ChartUtils reports
            // it absent. Example: a 5 and a 15 minute entry with a 1 minute drawn interval ends as
            // those two followed by the 1 minute entry; a null argument leaves a list holding only
            // the drawn interval.
            if (!ChartUtils.ToolIntervalsContainsCurrentInterval(this.IntervalsReplication, this.DrawnInterval))
            {
                this.IntervalsReplication.Add(this.DrawnInterval);
            }

            this.Visibility = visibility;
            this.ToolReplicationType = TRType;

            // The GraphName argument must not be null, because Equals is called on it.
            // OriginallyDrawnGraphName is recorded only for the Constants.COLUMN1 graph and
            // otherwise stays null.
            if (GraphName.Equals(Constants.COLUMN1))
            {
                this.OriginallyDrawnGraphName = this.GraphName;
            }
        }

        /// <summary>
        /// Runs the same steps as the constructor above, then also stores the border flag, border
        /// color, width and height; DrawBorder is false when the caller omits it.
        /// </summary>
        public LetterNew(string name, long drawnDate, string drawnInterval, string DisplayName,
            bool IsToolRplicate, string TRType, List<string> lstTRIntervals, bool visibility,
            Font symbolFont, string strSymbol, int startindex, float val, string GraphName, Color foreColor,
            string sDate, string sTime, int width, int height, System.Drawing.Color BorderForegroundBrush,
            bool DrawBorder = false)
        {
            this.ToolColor = foreColor;
            this.GraphName = GraphName;
            this.SymbolFont = symbolFont;
            this.StrSymbol = strSymbol;
            this.Startindex = startindex;
            this.Val = val;
            this.StartDate = sDate;
            this.StartTime = sTime;
            this.ToolType = this.toolType = Constants.ToolType.Letter;
            this.Name = name;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;
            this.DrawBorder = DrawBorder;

            if (this.IntervalsReplication == null)
            {
                this.IntervalsReplication = new List<string>();
            }

            if (lstTRIntervals != null)
            {
                foreach (var interval in lstTRIntervals)
                {
                    this.IntervalsReplication.Add(interval);
                }
            }

            if (!ChartUtils.ToolIntervalsContainsCurrentInterval(this.IntervalsReplication, this.DrawnInterval))
            {
                this.IntervalsReplication.Add(this.DrawnInterval);
            }

            this.Visibility = visibility;
            this.ToolReplicationType = TRType;

            if (GraphName.Equals(Constants.COLUMN1))
            {
                this.OriginallyDrawnGraphName = this.GraphName;
            }

            // Border color, width and height are set only by this constructor; the others leave
            // them as an empty Color and zero.
            this.BorderForegroundBrush = BorderForegroundBrush;
            this.width = width;
            this.height = height;
        }



        #endregion

        #region Properties - Public

        /// <summary>
        /// Val is the price at which the symbol sits; ToString reports it under the StartPrice key.
        /// </summary>
        [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }

        public Font SymbolFont
        {
            get { return symbolFont; }
            set { symbolFont = value; }
        }

        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set { startindex = value; }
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



        public string Exchange { get; set; }

        public string ScripCode { get; set; }


        public string Name { get; set; }


        public string DisplayName { get; set; }


        /// <summary>
        /// The constructors other than the parameterless one set this to Constants.ToolType.Letter;
        /// after the parameterless constructor it holds the enum's default until assigned.
        /// </summary>
        public Constants.ToolType ToolType { get; set; }


        public long DrawnDate { get; set; }

        public string DrawnInterval { get; set; }



        public string GraphName { get; set; }



        public bool IsToolReplicate { get; set; }


        /// <summary>
        /// Filled only by the two long constructors; the parameterless and short constructors leave
        /// it null, and Clone keeps that null.
        /// </summary>
        public List<string> IntervalsReplication { get; set; }


        public bool Visibility { get; set; }


        public Color ToolColor { get; set; }


        public string Shortcut { get; set; }


        public DashStyle Style { get; set; }


        public float Thickness { get; set; }


        public string Alignment { get; set; }


        public string Note { get; set; }


        public bool IsEditable { get; set; }


        public float Open { get; set; }


        public float High { get; set; }


        public float Low { get; set; }


        public float Close { get; set; }


        public bool IsTRApplyToAlreadyDrawn { get; set; }


        public string ToolReplicationType { get; set; }


        /// <summary>
        /// No constructor in this class sets this list, so it is null unless assigned from outside.
        /// </summary>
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

        public bool DrawBorder { get; set; }
        public Color BorderForegroundBrush { get; set; }
        public int width { get; set; }
        public int height { get; set; }


        #endregion

        #region Methods - Public

        /// <summary>
        /// Returns a copy of this instance. The interval lists are copied; other references are shared.
        /// </summary>
        public object Clone()
        {
            var clone = (LetterNew)this.MemberwiseClone();
            // A null list stays null in the copy, because MemberwiseClone has already copied the
            // null reference.
            if (this.IntervalsReplication != null)
                clone.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                clone.SpecificIntervalsReplication = new List<string>(this.SpecificIntervalsReplication);
            return clone;
        }

        /// <summary>Converts LetterNew object to string</summary>
        /// <returns>String representation of LetterNew object</returns>
        public override string ToString()
        {
            // Each pair is written as a tilde followed by key=value, with nothing after the last
            // pair, and a null string appends nothing after its equals sign. Example: a Letter at
            // candle index 12 begins with ~ToolType=Letter~Startindex=12. Numbers use the current
            // culture's formatting because they are joined with the + operator.
            var strBuilder = new StringBuilder();
            strBuilder.Append("~ToolType=" + this.ToolType);
            strBuilder.Append("~Startindex=" + this.Startindex);
            strBuilder.Append("~Interval=" + this.DrawnInterval);
            strBuilder.Append("~GraphName=" + this.GraphName);
            strBuilder.Append("~NewLetter=" + this.StrSymbol);
            strBuilder.Append("~Name=" + this.Name);
            strBuilder.Append("~StartPrice=" + this.val);
            return strBuilder.ToString();
        }

        #endregion
    }
}
