/*
 * Represents a horizontal line tool at a single price value, Val, with the same tool-interface
 * settings and alert-collection handling as the other chart tools. Three constructors cover
 * different inputs: value, graph and color only; those plus style and thickness; and the full
 * saved state with replication intervals, where any exception is reported through CriticalErrors
 * instead of propagating. Equals and GetHashCode treat two lines as the same when their values
 * match to two decimals and their tool type and drawn interval agree, so lookups can find an
 * existing line at the same level. Clone gives the copy its own lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

using System.ComponentModel;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
	public partial class HorizontalLineNew : Indicator,ITradeAlertNew, ITool, ICloneable
	{
		/// <summary>
		/// Backing field for Val; the constructors write it directly.
		/// </summary>
		private float val;
        [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }
        /// <summary>
        /// Neither of these is set by any constructor here, so both stay 0 until assigned.
        /// </summary>
        public float HighestHVal { get; set; }
        public float LowestHVal { get; set; }
        /// <summary>
        /// Excluded from serialization and left null after loading, so every member that touches it
        /// checks for null.
        /// </summary>
        [NonSerialized]
        ObservableCollectionEx<AlertList> _Alerts = new ObservableCollectionEx<AlertList>();

        /// <summary>
        /// Hidden from a PropertyGrid. It is true only if some alert has a DateTime other than "NA"
        /// and IsAlertNotified still false; a list holding only "NA" or notified alerts gives
        /// false.
        /// </summary>
        [Browsable(false)]
        public bool IsAlertSet
        {
            get
            {
                if (this._Alerts == null)
                    return false;
                if (this._Alerts.Count(a => (a.DateTime != "NA" && a.IsAlertNotified == false)) <= 0)
                    return false;
                return true;
            }

        }

        /// <summary>
        /// Recreates the collection when null, so it never returns null; the returned collection is
        /// the live one.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (this._Alerts == null)
                {
                    this._Alerts = new ObservableCollectionEx<AlertList>();
                }
                return this._Alerts;
            }
        }

        string mode;

        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public HorizontalLineNew() 
        {
        }

        /// <summary>
        /// Sets only color, value, tool type and graph name; Thickness stays 0 and Style keeps its
        /// default. A call with exactly these three arguments binds here rather than to the next
        /// constructor, because C# prefers the overload that needs no optional parameters filled
        /// in.
        /// </summary>
        public HorizontalLineNew(float val, string graphName, Color ToolColor)
        {
            this.ToolColor = ToolColor;
            this.val = val;
            this.ToolType = Constants.ToolType.HorizontalLine;
            this.GraphName = graphName;
        }
        /// <summary>
        /// With both optional arguments omitted the line is solid with thickness 1.0; this overload
        /// is reached only when at least a style is passed.
        /// </summary>
        public HorizontalLineNew(float val, string graphName,Color ToolColor,
            DashStyle horizontalLineStyle = DashStyle.Solid, float horizontalLineThickness = 1.0F)
        {
            this.ToolColor = ToolColor;
            this.Style = horizontalLineStyle;
            this.Thickness = horizontalLineThickness;
            this.val = val;
            this.ToolType = Constants.ToolType.HorizontalLine;
            this.GraphName = graphName;
        }

        /// <summary>
        /// Restores the full saved state. An exception anywhere is reported through CriticalErrors
        /// and the object keeps whatever was assigned before it. Unlike other tools, graphName may
        /// be null here because nothing calls a method on it.
        /// </summary>
        public HorizontalLineNew(string name,
            long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate,
            string TRType, List<string> lstTRIntervals, bool visibility,float val,
            string graphName
            , Color ToolColor,
            bool IsNameVisible, DashStyle horizontalLineStyle = DashStyle.Solid, float horizontalLineThickness = 1.0F)
		{
            try
            {
                this.ToolColor = ToolColor;
                this.Style = horizontalLineStyle;
                this.Thickness = horizontalLineThickness;
                this.val = val;
                this.ToolType = Constants.ToolType.HorizontalLine;
                this.GraphName = graphName;
                this.Name = name;
                this.DrawnDate = drawnDate;
                this.DrawnInterval = drawnInterval;
                this.DisplayName = DisplayName;
                this.IsToolReplicate = IsToolRplicate;
                this.Visibility = visibility;
                this.ToolReplicationType = TRType;
                this.IsToolReplicate = IsToolRplicate;
                // IntervalsReplication starts null, so a new list is made; the given intervals are
                // appended as they are, then the drawn interval is added once if absent. Example:
                // {"5m"} with drawnInterval "1h" becomes {"5m","1h"}; a null lstTRIntervals with
                // "1h" gives {"1h"}.
                if (IntervalsReplication == null)
                {
                    IntervalsReplication = new List<string>();
                }
                if (lstTRIntervals != null)
                {
                    foreach (string strInterval in lstTRIntervals)
                    {
                        IntervalsReplication.Add(strInterval);
                    }
                }
                if (!IntervalsReplication.Contains(this.DrawnInterval))
                {
                    IntervalsReplication.Add(this.DrawnInterval);
                }
                this.IsDisplayNameVisible = IsNameVisible;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CriticalErrors(this,
                    "HorizontalLineNew" + ex.ToString());
            }
        }

        /// <summary>
        /// Creates the collection if deserialization left it null; a non-null alert is added only
        /// when no held alert has the same ID.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (this._Alerts == null)
            {
                this._Alerts = new ObservableCollectionEx<AlertList>();
            }

            if (alert != null)
            {
                if (_Alerts.Where(a => a.ID == alert.ID).Count() == 0)
                    this._Alerts.Add(alert);
            }
            else
            {
                this._Alerts.Add(alert);
            }
        }



        #region IGraphTool Members

        /// <summary>
        /// Plain auto-properties for the shared tool interfaces, with no checks; the constructors
        /// fill only some of them.
        /// </summary>
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Constants.ToolType ToolType { get; set; }
        public long DrawnDate { get; set; }
        public string DrawnInterval { get; set; }
        public string GraphName { get; set; }
        public bool IsToolReplicate { get; set; }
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
        public string ToolReplicationType { get; set; }
        public bool IsTRApplyToAlreadyDrawn { get; set; }
        public List<string> SpecificIntervalsReplication { get; set; }
        public bool IsDisplayNameVisible { get; set; }
        public int RenkoStartIndex { get; set; }
        public string OriginallyDrawnGraphName { get; set; }
        public int RenkoEndIndex { get; set; }
        public Point FirstMouseDownPoint { get; set; }
        public Point SecondMouseDownPoint { get; set; }
        public Point ThirdMouseDownPoint { get; set; }
        public bool IsFirstIndexModified { get; set; }
        public bool IsSecondIndexModified { get; set; }
        public bool IsThirdIndexModified { get; set; }
        public bool IsFirstBoundModified { get; set; }
        public bool IsSecondBoundModified { get; set; }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a copy with its own interval and alert lists; the alerts in them are shared.
        /// </summary>
        public object Clone()
        {
            // Val, the extreme values and the struct-typed Color and Point members are copied by
            // MemberwiseClone; only the collections need replacing.
            HorizontalLineNew copy = (HorizontalLineNew)this.MemberwiseClone();
            if (this.IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<string>(this.SpecificIntervalsReplication);
            if (this._Alerts != null)
                copy._Alerts = new ObservableCollectionEx<AlertList>(this._Alerts);
            return copy;
        }

        #endregion

        #region ToString
        /// <summary>
        /// Shows Val unrounded, so two lines that Equals treats as the same can still print
        /// different values.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("ToolName=" + this.ToolType);
            strBuilder.Append(" ,Id=" + this.Name);
            strBuilder.Append(" ,DrawnDate=" + this.DrawnInterval);
            strBuilder.Append(" ,Name=" + this.Name);
            strBuilder.Append(" ,Val=" + this.Val);
            return strBuilder.ToString();
        }
        #endregion
        #region GetHashCode
        /// <summary>
        /// Hashes Val rounded to two decimals, as Equals compares it, so equal lines share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            // DrawnInterval is left out, so lines at the same level on different intervals share a
            // hash yet still compare unequal in Equals, which keeps hashing consistent with
            // equality.
            return Math.Round(this.Val, 2).GetHashCode() ^ (int)this.ToolType;
        }
        #endregion
        #region Equals
        /// <summary>
        /// The exact type check means an instance of a derived type never equals a
        /// HorizontalLineNew. Values are rounded to two decimals before comparing: 101.234 and
        /// 101.229 both become 101.23 and match if ToolType and DrawnInterval also agree, while
        /// 101.234 and 101.236 become 101.23 and 101.24 and do not. DrawnInterval uses string ==,
        /// which is case-sensitive and counts two nulls as equal.
        /// </summary>
        public override bool Equals(object other)
        {
            try
            {
                if (other == null || other.GetType() != typeof(HorizontalLineNew))
                {
                    return false;
                }
                HorizontalLineNew hLine = other as HorizontalLineNew;
                if (hLine != null)
                {
                    if (Math.Round(this.Val, 2) == Math.Round(hLine.Val, 2))
                    {
                        if (this.ToolType == hLine.ToolType)
                        {
                            if (this.DrawnInterval == hLine.DrawnInterval)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the lines are treated as not equal.
                GeneralEvents.Reference.CriticalErrors(this, "Equals" + ex.ToString());
                return false;
            }
        }
        #endregion
    }
}
