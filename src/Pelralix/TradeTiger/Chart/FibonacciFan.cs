/*
 * Stores the state of a Fibonacci fan chart tool: start and end anchors as date and time strings,
 * bar indices, prices and screen points, the percentage levels, display flags, and styling and
 * replication settings. Alerts are added through AddAlert into lstAlert, which serialization
 * skips. Both AddAlert and the Alerts getter recreate the list on demand, so readers of Alerts
 * never get null. IsAlertSet reports whether any unhit LTP alert remains. Clone yields a copy with
 * its own level, price-map and interval lists, and ToString gives a one-line summary for the log.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]

    public class FibonacciFan : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        #region variable
        /// <summary>
        /// Null after deserialization. Here the Alerts getter creates it on read, so even a plain
        /// read of Alerts allocates an empty collection.
        /// </summary>
        [NonSerialized]
        public ObservableCollectionEx<AlertList> lstAlert;

        private int startindex;
        private int endindex;
        private float endPrice;

        private System.Drawing.Point startPoint;
        private System.Drawing.Point endPoint;

        private bool snap2Price;

        /// <summary>
        /// Keys must equal a stored float exactly to be found. Clone gives the copy its own
        /// dictionary.
        /// </summary>
        public Dictionary<float, string> hRTLinePrices;
        public bool IsNewLine;
        #endregion

        #region Properties

        /// <summary>
        /// Kept as set, with no parsing or format check anywhere in this class.
        /// </summary>
        private string startDate;
        private string endDate;
        private string startTime;
        private string endTime;

        private bool showPrice;
        private bool showPrecent;
        private bool showLabel;

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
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
        [System.ComponentModel.Browsable(false)]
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

        public bool ShowPrice
        {
            get
            {
                return showPrice;
            }
            set
            {
                showPrice = value;
            }
        }

        public bool ShowPercent
        {
            get
            {
                return showPrecent;
            }
            set
            {
                showPrecent = value;
            }
        }

        public bool ShowLabel
        {
            get
            {
                return showLabel;
            }
            set
            {
                showLabel = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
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
        /// No named backing field, unlike EndPrice, so code in the class must go through the
        /// property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float StartPrice { get; set; }

        [System.ComponentModel.Browsable(false)]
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

        public bool Snap2Price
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
        /// Point is a struct, so changing X on the returned value leaves the stored point
        /// unchanged; assign a whole new Point instead.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Point StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                startPoint = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Point Endpoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                endPoint = value;
            }
        }

        /// <summary>
        /// Starts null until assigned. The property below reads and writes this same list and has a
        /// public setter, so either member can replace it.
        /// </summary>
        public List<float> RetacementFibSeries;

        [System.ComponentModel.Description("Enter Values in Percentage"), System.ComponentModel.DisplayName("Fibonacci Series"), System.ComponentModel.Category("Enter Values in Percentage")]
        public List<float> retacementFibSeries
        {
            get
            {
                return RetacementFibSeries;
            }
            set
            {
                RetacementFibSeries = value;
            }
        }

        /// <summary>
        /// A new instance starts in "Intrabar"; Mode accepts any string unchecked.
        /// </summary>
        private string mode = "Intrabar";

        public string Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }

        /// <summary>
        /// Appends after the existing levels without sorting or removing duplicates: adding [61.8,
        /// 100] to [38.2, 61.8] gives [38.2, 61.8, 61.8, 100]. RetacementFibSeries must already be
        /// assigned and series must not be null, or the call throws.
        /// </summary>
        public void AddRetracementFibSeries(List<float> series)
        {
            RetacementFibSeries.AddRange(series);
        }

        /// <summary>
        /// True only when the list exists and has at least one alert on GeneralEvents.LTP with
        /// IsHit false. Hit alerts and alerts on other fields do not count.
        /// </summary>
        public bool IsAlertSet
        {

            get
            {
                if (lstAlert != null)
                {
                    if (lstAlert.Count(a => a.DataField == GeneralEvents.LTP && (a.IsHit == false)) > 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;

            }
        }

        // Adding alert for empty lstAlert
        // Adding alert if there is no alert for same type present 
        // Adding the alert if it has twice  as its lstAlert contain one item of same type
        public void AddAlert(AlertList alert)
        {
            // Lazy creation also covers an instance returned from deserialization with the list
            // null.
            if (lstAlert == null)
            {
                lstAlert = new ObservableCollectionEx<AlertList>();
            }
            if (!alert.IsTwiceAlert)
            {
                // The match is on DataField alone, so an existing twice alert on that field also
                // blocks a later non-twice one, and the drop is silent.
                if (lstAlert.Where(a => a.DataField == alert.DataField).Count() == 0)
                {
                    lstAlert.Add(alert);
                }
            }
            else
            {
                // No duplicate check here, so the same twice alert object can be appended
                // repeatedly.
                lstAlert.Add(alert);
            }
        }

        public ObservableCollectionEx<AlertList> Alerts
        {
            // Creating the list on read means callers can iterate or add without a null check.
            get { if (lstAlert == null) lstAlert = new ObservableCollectionEx<AlertList>(); return lstAlert; }


        }

        #endregion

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

        public System.Drawing.Color ToolColor { get; set; }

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

        public List<string> SpecificIntervalsReplication { get; set; }

        public bool IsDisplayNameVisible { get; set; }

        public int RenkoStartIndex { get; set; }

        public int RenkoEndIndex { get; set; }


        public string OriginallyDrawnGraphName { get; set; }

        public System.Drawing.Point FirstMouseDownPoint
        {
            get;
            set;
        }

        public System.Drawing.Point SecondMouseDownPoint
        {
            get;
            set;
        }
        public System.Drawing.Point ThirdMouseDownPoint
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

        #region overloaded method

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                // Name::value pairs are appended in a fixed order. A null string adds nothing
                // after its label, for example "EndDate::, EndTime::" when both are unset.
                sb
                .Append("ToolType::").Append((ToolType))
                .Append(", ShowLabel::").Append(ShowLabel)
                .Append(", StartDate::").Append(StartDate)
                .Append(", StartTime::").Append(StartTime)
                .Append(", EndDate::").Append(EndDate)
                .Append(", EndTime::").Append(EndTime)
                .Append(", StartPrice::").Append(StartPrice)
                .Append(", Mode::").Append(Mode)
                .Append(", EndPrice::").Append(EndPrice)
                .Append(", DrawnInterval::").Append(DrawnInterval);
            }
            catch (Exception ex)
            {
                // The exception is logged rather than rethrown, and the partial text built so far
                // is still returned.
                GeneralEvents.Reference.Log(this, string.Concat(Constants.ERR_TOOLTOSTRING, ex.ToString()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a new instance with its own copies of the level, alert and interval lists.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies value members such as points, prices and flags, and shares
            // references. The statements below replace each collection that exists; a null one
            // stays null.
            FibonacciFan copy = (FibonacciFan)MemberwiseClone();
            // The copy's list is built from the current entries. If the original has none, the
            // copy keeps null and its Alerts getter creates one later.
            if (lstAlert != null)
                copy.lstAlert = new ObservableCollectionEx<AlertList>(lstAlert);
            if (RetacementFibSeries != null)
                copy.RetacementFibSeries = new List<float>(RetacementFibSeries);
            if (hRTLinePrices != null)
                copy.hRTLinePrices = new Dictionary<float, string>(hRTLinePrices);
            if (IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(IntervalsReplication);
            if (SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<string>(SpecificIntervalsReplication);
            return copy;
        }

        #endregion
    }
}
