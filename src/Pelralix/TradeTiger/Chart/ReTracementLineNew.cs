/*
 * Holds a retracement drawing on a chart: two anchors given as bar indexes, prices, screen points
 * and date/time strings, the list of retracement levels in percent, display switches and the tool
 * details shared with other drawn tools. Alerts live in a lazily created collection that is
 * excluded from serialization, so IsAlertSet, AddAlert and Alerts each handle it being null.
 * ToString flattens the identifying fields into key=value pairs, and Clone gives the copy its own
 * collections. Equals treats two lines as the same when their exchange, dates, interval, mode and
 * two-decimal prices match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.Text;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Marked serializable so a saved drawing keeps every field except lstAlert, which is
    /// [NonSerialized].
    /// </summary>
    [Serializable]
    public class ReTracementLineNew : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        # region Properties

        #region Price,Index and Point

        /// <summary>
        /// Bar index of the first anchor; Equals does not compare it, so lines at different indexes
        /// but with the same dates and prices still count as equal.
        /// </summary>
        private int startindex;
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set { startindex = value; }
        }

        private int endindex;
        [Browsable(false)]
        public int Endindex
        {
            get { return endindex; }
            set { endindex = value; }
        }
      
        /// <summary>
        /// ToString writes StartPrice under the key Val, not under its own name.
        /// </summary>
        [Browsable(false)]
        public float StartPrice { get; set; }

        private float endPrice;
        [Browsable(false)]
        public float EndPrice
        {
            get { return endPrice; }
            set { endPrice = value; }
        }

        /// <summary>
        /// Unlike the anchor properties it has no Browsable(false), so a property grid shows it.
        /// </summary>
        private bool snap2Price;
        public bool Snap2Price
        {
            get { return snap2Price; }
            set { snap2Price = value; }
        }

        private System.Drawing.Point startPoint;
        [Browsable(false)]
        public System.Drawing.Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        private System.Drawing.Point endPoint;
        [Browsable(false)]
        public System.Drawing.Point Endpoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        #endregion

        #region Date And Time

        /// <summary>
        /// Keyed by the float price, so two levels whose prices are exactly equal share one entry;
        /// Clone gives the copy its own dictionary.
        /// </summary>
        public Dictionary<float, string> hRTLinePrices = new Dictionary<float, string>();

        public bool IsNewLine = false;

        /// <summary>
        /// Starts null and is skipped when the object is serialized, so it can be null again after
        /// deserialization; Alerts and AddAlert create it on demand, while IsAlertSet only reads
        /// it.
        /// </summary>
        [NonSerialized]
        public ObservableCollectionEx<AlertList> lstAlert = null;

        private string startDate;
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        private string endDate;
        [Browsable(false)]
        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
        private string startTime;
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        private string endTime;
        [Browsable(false)]
        public string EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        #endregion


        #region appearence
        private bool showPrice;
        public bool ShowPrice
        {
            get { return showPrice; }
            set { showPrice = value; }
        }
        private bool showPrecent;
        public bool ShowPercent
        {
            get { return showPrecent; }
            set { showPrecent = value; }
        }
        private bool showLabel;
        public bool ShowLabel
        {
            get { return showLabel; }
            set { showLabel = value; }
        }
        #endregion

        /// <summary>
        /// Level percentages; this field and the retacementFibSeries property return the same list
        /// instance, so edits made through either are seen by both.
        /// </summary>
        public List<float> RetacementFibSeries = new List<float>();

        /// <summary>
        /// These attributes give the property grid a caption, category and help text; with no
        /// setter, callers can change the list's items but cannot swap in a different list through
        /// this property.
        /// </summary>
        [Description("Enter Values in Percentage")]
        [DisplayName("RetacementFibSeries")]
        [Category("Enter Values in Percentage")]
        public List<float> retacementFibSeries
        {
            get
            {
                return RetacementFibSeries;
            }
        }

        /// <summary>
        /// Refills the existing list rather than assigning a new one, so anyone already holding it
        /// through retacementFibSeries sees the new levels.
        /// </summary>
        public void AddRetracementFibSeries(List<float> series)
        {
            // Clear runs first, so passing RetacementFibSeries itself leaves it empty, and a null
            // series throws from AddRange after the old levels are already gone.
            RetacementFibSeries.Clear();
            RetacementFibSeries.AddRange(series);
        }

        private string mode;

        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        #endregion

        #region ITradeAlert Member

        /// <summary>
        /// True only when at least one alert has an id that is neither empty nor "L"; e.g. ids "",
        /// "L" and "A7" give a count of 1 and so true, while only "" and "L" give false. A null
        /// list returns false without creating one.
        /// </summary>
        public bool IsAlertSet
        {
            get
            {
                if (lstAlert == null)
                {
                    return false;
                }

                if (lstAlert.Count(obj => (obj.alert_id != "L" && !string.IsNullOrEmpty(obj.alert_id))) <= 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Adds an alert unless another with the same non-empty id is already present; duplicates
        /// are judged by id alone, so a second alert with that id but a different type is dropped.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (lstAlert == null)
            {
                lstAlert = new ObservableCollectionEx<AlertList>();
            }

            // Alerts without an id skip the duplicate check, so repeated id-less alerts are all
            // kept; a null alert throws when alert_id is read.
            if (!string.IsNullOrEmpty(alert.alert_id))
            {
                if (lstAlert.Where(lrule => lrule.alert_id == alert.alert_id).Count() == 0)
                {
                    lstAlert.Add(alert);
                }
            }
            else
            {
                lstAlert.Add(alert);
            }
        }

        /// <summary>
        /// Creates the list on first read, so callers can add to it straight away, including after
        /// deserialization.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (lstAlert == null)
                {
                    lstAlert = new ObservableCollectionEx<AlertList>();
                }
                return lstAlert;
            }
        }

        #endregion

        #region ITool Members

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
        /// Builds key=value pairs joined by "_^_" with no separator after the last pair; null
        /// strings add nothing after the "=", and the float prices are formatted with the current
        /// culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {

                sb.Append("CreatedToolien").Append("=").Append(this.ToolType).Append("_^_");
                sb.Append("DrawnDate").Append("=").Append(this.DrawnDate).Append("_^_");
                sb.Append("DrawnInterval").Append("=").Append(this.DrawnInterval).Append("_^_");
                sb.Append("PelralixScripCode").Append("=").Append(this.ScripCode).Append("_^_");
                sb.Append("Exchange").Append("=").Append(this.Exchange).Append("_^_");
                sb.Append("StartDate").Append("=").Append(this.StartDate).Append("_^_");
                sb.Append("Val").Append("=").Append(this.StartPrice).Append("_^_");
                sb.Append("EndDate").Append("=").Append(this.EndDate).Append("_^_");
                sb.Append("EndPrice").Append("=").Append(this.EndPrice).Append("_^_");
                sb.Append("Mode").Append("=").Append(this.Mode);
            }
            catch (Exception e)
            {
                // If any step throws, the error is logged and the text built so far is returned.
                GeneralEvents.Reference.LogError(this, e.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a new instance with the same values; the level, price, alert and interval lists
        /// are copied so changes made to the clone do not change the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, so reference fields not replaced below, such as
            // the strings, stay shared, while the Point structs are copied by value.
            var copy = (ReTracementLineNew)this.MemberwiseClone();
            copy.RetacementFibSeries = new List<float>(RetacementFibSeries);
            copy.hRTLinePrices = new Dictionary<float, string>(hRTLinePrices);
            // Lists that are null here stay null in the copy.
            if (IntervalsReplication != null) copy.IntervalsReplication = new List<string>(IntervalsReplication);
            if (SpecificIntervalsReplication != null) copy.SpecificIntervalsReplication = new List<string>(SpecificIntervalsReplication);
            if (lstAlert != null) copy.lstAlert = new ObservableCollectionEx<AlertList>(lstAlert);
            return copy;
        }

        #endregion

        #region object overriding
        /// <summary>
        /// Delegates to the base class rather than combining the fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Requires the exact runtime type, so an instance of a derived type never compares equal
        /// to this one.
        /// </summary>
        public override bool Equals(object other)
        {
            try
            {
                if (other == null || other.GetType() != typeof(ReTracementLineNew))
                {
                    return false;
                }
                // Prices are rounded to two decimals and compared as strings: 101.004 and 100.996
                // both round to 101 and match. Indexes, points, ToolType and the level list are
                // not compared.
                var co = other as ReTracementLineNew;

                // Exchanges are compared directly, so two unset exchanges match.
                if (co != null && this.Exchange == co.Exchange &&
                   this.EndDate == co.EndDate &&
                   Math.Round(Convert.ToDouble(this.StartPrice), 2).ToString() == Math.Round(Convert.ToDouble(co.StartPrice), 2).ToString() &&
                   Math.Round(Convert.ToDouble(this.EndPrice), 2).ToString() == Math.Round(Convert.ToDouble(co.EndPrice), 2).ToString() &&
                   this.DrawnInterval == co.DrawnInterval && this.StartDate == co.StartDate && this.Mode == co.Mode)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as not equal.
                GeneralEvents.Reference.LogError(this, ex.ToString());
                return false;
            }
        }
        #endregion

    }
}
