/*
 * Places a text symbol, drawn with a given font and color, at one bar index and price value on a
 * named graph. Both parameterized constructors fill the anchor fields (index, value, date, time)
 * and the tool type. The longer constructor also sets naming, visibility and replication data, and
 * builds the list of replication intervals. The rest of the class holds the tool properties that
 * other chart code reads and writes, plus a text summary and a copy method that gives the copy its
 * own interval lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// A serializable price-symbol tool that draws a text symbol with a font at one bar index and
    /// price value.
    /// </summary>
    [Serializable]
    public class SymbolNew : Indicator, ITool, ICloneable
    {
        /// <summary>
        /// Leaves every member at its default, so IntervalsReplication stays null and ToolType
        /// holds the enum's default value until a caller sets them.
        /// </summary>
        public SymbolNew()
        {

        }
        /// <summary>
        /// Sets ToolType to PriceSymbols and also copies it into the inherited toolType field, so
        /// both keep the same value.
        /// </summary>
        public SymbolNew(Font symbolFont, string strSymbol, int startindex, float val, string GraphName, Color symbolColor, string sDate, string sTime)
        {
            ToolColor = symbolColor;
            // The parameter GraphName hides the property of the same name, so the property has to
            // be reached through this.
            this.GraphName = GraphName;
            SymbolFont = symbolFont;
            StrSymbol = strSymbol;
            // Writes the backing field directly because the parameter startindex hides it; the
            // same holds for val a few lines below.
            this.startindex = startindex;
            StartDate = sDate;
            StartTime = sTime;
            this.val = val;
            // The chained assignment sets the ToolType property first and then copies that same
            // value into the inherited toolType field.
            toolType = ToolType = Constants.ToolType.Symbol;
        }

        /// <summary>
        /// A full constructor for a replicated tool. IntervalsReplication is always null here, so
        /// it is created, filled from lstTRIntervals if given, and then gets the drawn interval,
        /// which is added only when not already present. For example, intervals {"5"} drawn on "15"
        /// give {"5","15"}.
        /// </summary>
        public SymbolNew(string name, long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate,
            string TRType, List<string> lstTRIntervals, bool visibility, Font symbolFont, string strSymbol, int startindex,
            float val, string GraphName, Color symbolColor, string sDate, string sTime)
        {
            ToolColor = symbolColor;
            // This runs before the check for "Per Instrument" at the end, which reads the property
            // set here.
            this.GraphName = GraphName;
            SymbolFont = symbolFont;
            StrSymbol = strSymbol;
            this.startindex = startindex;
            StartDate = sDate;
            StartTime = sTime;
            this.val = val;
            toolType = ToolType = Constants.ToolType.Symbol;
            Name = name;
            DrawnDate = drawnDate;
            DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;
            if (IntervalsReplication == null)
            {
                IntervalsReplication = new List<string>();
            }
            if (lstTRIntervals != null)
            {
                // Entries are copied as given, so duplicates inside lstTRIntervals stay
                // duplicated; only the drawn interval is checked against the list.
                foreach (var obj in lstTRIntervals)
                {
                    IntervalsReplication.Add(obj);
                }
            }
            // If drawnInterval is null, Contains finds no null entry and a null is added to the
            // list.
            if (!IntervalsReplication.Contains(DrawnInterval))
            {
                IntervalsReplication.Add(DrawnInterval);
            }
            ToolReplicationType = TRType;
            Visibility = visibility;
            // Only for the "Per Instrument" graph is the originating graph name stored; for other
            // graphs it stays null.
            if (GraphName == "Per Instrument")
            {
                // this.GraphName was just set from the same parameter, so the stored name is
                // always "Per Instrument" here.
                OriginallyDrawnGraphName = this.GraphName;
            }
        }

        #region Properties


        private int startindex;
        /// <summary>
        /// Browsable(false) hides the property from a PropertyGrid, but code can still read and
        /// write it.
        /// </summary>
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set { startindex = value; }
        }

        /// <summary>
        /// Clone copies this reference, so the original and its copy share one Font instance.
        /// </summary>
        [Browsable(false)]
        public Font SymbolFont { get; set; }

        private float val;
        [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }

        private string startDate;
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        private string startTime;
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        [Browsable(false)]
        public string StrSymbol { get; set; }

        #endregion

        # region ITool Members

        /// <summary>
        /// No constructor sets Exchange or ScripCode, so they stay null until set, and ToString
        /// then writes nothing after their "=".
        /// </summary>
        public string Exchange
        {
            get;
            set;
        }

        public string ScripCode
        {
            get;
            set;
        }


        public string Name
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// This auto-property and the inherited toolType field are separate storage; setting this
        /// property later does not update the field.
        /// </summary>
        public Constants.ToolType ToolType
        {
            get;
            set;
        }

        public long DrawnDate
        {
            get;
            set;
        }

        public string DrawnInterval
        {
            get;
            set;
        }

        public string GraphName
        {
            get;
            set;
        }

        public bool IsToolReplicate
        {
            get;
            set;
        }

        /// <summary>
        /// May be null after the parameterless constructor; Clone checks for null before copying
        /// it.
        /// </summary>
        public List<string> IntervalsReplication
        {
            get;
            set;
        }

        public bool Visibility
        {
            get;
            set;
        }

        public Color ToolColor
        {
            get;
            set;
        }

        public string Shortcut
        {
            get;
            set;
        }

        public DashStyle Style
        {
            get;
            set;
        }

        public float Thickness
        {
            get;
            set;
        }

        public string Alignment
        {
            get;
            set;
        }

        public string Note
        {
            get;
            set;
        }

        public bool IsEditable
        {
            get;
            set;
        }


        public float Open
        {
            get;
            set;
        }

        public float High
        {
            get;
            set;
        }

        public float Low
        {
            get;
            set;
        }

        public float Close
        {
            get;
            set;
        }

        public bool IsTRApplyToAlreadyDrawn
        {
            get;
            set;
        }

        public string ToolReplicationType
        {
            get;
            set;
        }

        public List<string> SpecificIntervalsReplication
        {
            get;
            set;
        }

        public bool IsDisplayNameVisible
        {
            get;
            set;
        }

        public int RenkoStartIndex
        {
            get;
            set;
        }

        public int RenkoEndIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Only the long constructor sets this, and only for the "Per Instrument" graph; otherwise
        /// it stays null.
        /// </summary>
        public string OriginallyDrawnGraphName
        {
            get;
            set;
        }

        public Point FirstMouseDownPoint
        {
            get;
            set;
        }

        public Point SecondMouseDownPoint
        {
            get;
            set;
        }

        public Point ThirdMouseDownPoint
        {
            get;
            set;
        }

        public bool IsFirstIndexModified
        {
            get;
            set;
        }

        public bool IsSecondIndexModified
        {
            get;
            set;
        }

        public bool IsThirdIndexModified
        {
            get;
            set;
        }

        public bool IsFirstBoundModified
        {
            get;
            set;
        }

        public bool IsSecondBoundModified
        {
            get;
            set;
        }

        /// <summary>
        /// Summary in the same "key=value" and "_^_" format as the other tools, ending with the
        /// color. On an exception, the partial text is returned after logging.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The key texts must stay exactly as written, including "CreatedToolien", because
                // the order and names form the summary format.
                sb.Append("CreatedToolien").Append("=").Append(this.ToolType).Append("_^_");
                sb.Append("DrawnDate").Append("=").Append(this.DrawnDate).Append("_^_");
                sb.Append("DrawnInterval").Append("=").Append(this.DrawnInterval).Append("_^_");
                sb.Append("PelralixScripCode").Append("=").Append(this.ScripCode).Append("_^_");
                sb.Append("Exchange").Append("=").Append(this.Exchange).Append("_^_");
                sb.Append("StartDate").Append("=").Append(this.StartDate).Append("_^_");
                // The val field is written under the key "Val". StrSymbol, StartTime and the font
                // do not appear in the summary.
                sb.Append("Val").Append("=").Append(this.val).Append("_^_");
                // Color formats through its own ToString, for example "Color [Red]" for a named
                // color. No "_^_" follows this last field.
                sb.Append("ToolColor").Append("=").Append(this.ToolColor);
            }
            catch (Exception e)
            {
                // Whatever fields were appended before the exception stay in the builder and are
                // returned below.
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns a copy of this tool with its own interval lists, so changes to the result do
        /// not change the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies value fields and reference fields as they are, so the strings
            // and the font are shared with the original.
            SymbolNew copy = (SymbolNew)this.MemberwiseClone();
            if (IntervalsReplication != null)
            {
                // The copy gets a new list with the same entries, so adding or removing intervals
                // on either object leaves the other unchanged.
                copy.IntervalsReplication = new List<string>(IntervalsReplication);
            }
            if (SpecificIntervalsReplication != null)
            {
                copy.SpecificIntervalsReplication = new List<string>(SpecificIntervalsReplication);
            }
            return copy;
        }

        # endregion


    }
}
