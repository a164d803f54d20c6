/*
 * Stores the state of a Fibonacci extension chart tool: start, end and retrace anchors as date and
 * time strings, bar indices, prices and screen points, plus percentage levels, display flags,
 * styling and replication settings. The members here only store, copy and report this state;
 * nothing in the class computes levels or draws. Alerts enter through AddAlert into lstAlert and
 * are read back by IsAlertSet and Alerts. The alert list is left out of serialization, so a
 * deserialized instance reports no alerts until AddAlert creates a fresh collection. Clone and
 * ToString give an independent copy and log text of the same state.
 */
using System;
using System.Windows;
using Pelralix.TradeTiger.Global;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Collections.Generic;
using Pelralix.TradeTiger.Data;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public class FibonacciExtensionLineNew : Pelralix.TradeTiger.Chart.Indicator, ITradeAlertNew, ITool, ICloneable
    {
        #region Variable
        /// <summary>
        /// Anchor timestamps are kept exactly as set; nothing here parses or validates them, so any
        /// format rules belong to whoever assigns them.
        /// </summary>
        private string startDate;
        private string endDate;
        private string startTime;
        private string endTime;
        private string retDate;
        private string retTime;
        /// <summary>
        /// A new instance starts in "Intrabar"; the Mode setter accepts any string with no check.
        /// </summary>
        private string mode = "Intrabar";

        /// <summary>
        /// Bar indices are stored unchecked, with no bounds test and no ordering rule, so the start
        /// index may lie after the end index.
        /// </summary>
        private int startindex;
        private int endindex;

        private float endPrice;

        private System.Drawing.Point startPoint;
        private System.Drawing.Point endPoint;

        private bool snap2Price;
        
        /// <summary>
        /// Public map from a float price key to a string. Clone builds a new dictionary from it so
        /// the copy's entries change independently. Lookups need an exactly equal float, so a price
        /// reached by a different calculation can miss its entry.
        /// </summary>
        public Dictionary<float, string> hRTLinePrices;
        public bool IsNewLine;

        /// <summary>
        /// Skipped by serialization, so it is null after a round trip: IsAlertSet then returns
        /// false, Alerts returns null, and the first AddAlert creates a new collection.
        /// </summary>
        [NonSerialized]
        public ObservableCollectionEx<AlertList> lstAlert;
        #endregion Variables

        #region Properties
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

        public string RetDate
        {
            get
            {
                return retDate;
            }
            set
            {
                retDate = value;
            }
        }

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
        [System.ComponentModel.Browsable(false)]
        public string RetTime
        {
            get
            {
                return retTime;
            }
            set
            {
                retTime = value;
            }
        }

        private bool showPrice;
        private bool showPrecent;
        private bool showLabel;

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
        /// Unlike EndPrice, StartPrice has no named backing field, so code in this class must go
        /// through the property.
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
        /// Point is a struct, so the getter returns a copy; setting X on that copy leaves the
        /// stored point unchanged, and a whole new Point must be assigned instead.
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
        /// The retrace anchor is spread over these three auto-properties and the RetDate and
        /// RetTime strings; nothing keeps the five in step.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float RetracePrice { get; set; }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Point RetracePoint { get; set; }

        [System.ComponentModel.Browsable(false)]
        public int RetraceIndex { get; set; }

        /// <summary>
        /// Holds the percentage levels and starts null. The property below exposes this same list
        /// to designers under the attribute labels, but its setter is private, so outside code
        /// replaces the list only through this field.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<float> RetacementFibSeries;

        [System.ComponentModel.Description("Enter Values in Percentage"), System.ComponentModel.DisplayName("RetacementFibSeries"), System.ComponentModel.Category("Enter Values in Percentage")]
        public List<float> retacementFibSeries
        {
            get { return RetacementFibSeries; }
            private set { RetacementFibSeries = value; }
        }
        #endregion

        #region ITradeAlert



        /// <summary>
        /// True only when the list exists and holds at least one alert whose DataField is
        /// GeneralEvents.LTP and whose IsHit is false. For example, one LTP alert already hit plus
        /// one unhit alert on another field gives false.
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

            // Creating the list here also covers instances that came back from deserialization
            // with it null.
            if (lstAlert == null)
            {
                lstAlert = new ObservableCollectionEx<AlertList>();
            }
            if (!alert.IsTwiceAlert)
            {
                // Only DataField is compared, so a non-twice alert is also dropped when the only
                // alert on that field is a twice alert; the drop is silent.
                if (lstAlert.Where(a => a.DataField == alert.DataField).Count() == 0)
                {
                    lstAlert.Add(alert);
                }
            }
            else
            {
                // There is no duplicate check on this path, so passing the same twice alert object
                // again appends it again.
                lstAlert.Add(alert);
            }

        }

        /// <summary>
        /// Returns the live collection, or null if no alert has been added since construction or
        /// deserialization, so callers must check for null before iterating.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get { return lstAlert; }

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

        public System.Drawing.Drawing2D.DashStyle Style { get; set; }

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

        public int RenkoMidIndex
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
        /// <summary>
        /// Returns a separate copy with its own lists. The alert entries inside the alert list are
        /// the same objects as in the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies the points, prices, indices and flags by value and shares
            // every reference. The lines below replace only the collections that exist, and a null
            // collection stays null on the copy.
            FibonacciExtensionLineNew copy = (FibonacciExtensionLineNew)MemberwiseClone();
            if (hRTLinePrices != null) copy.hRTLinePrices = new Dictionary<float, string>(hRTLinePrices);
            if (RetacementFibSeries != null) copy.RetacementFibSeries = new List<float>(RetacementFibSeries);
            if (IntervalsReplication != null) copy.IntervalsReplication = new List<string>(IntervalsReplication);
            if (SpecificIntervalsReplication != null) copy.SpecificIntervalsReplication = new List<string>(SpecificIntervalsReplication);
            if (lstAlert != null) copy.lstAlert = new ObservableCollectionEx<AlertList>(lstAlert);
            return copy;
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                // Fields are written as Name::value pairs in a fixed order. A null string appends
                // nothing, so an unset StartDate appears as "StartDate::" followed directly by ",
                // StartTime::".
                sb
                .Append("ToolType::").Append((ToolType))
                .Append(", ShowLabel::").Append(ShowLabel)
                .Append(", StartDate::").Append(StartDate)
                .Append(", StartTime::").Append(StartTime)
                .Append(", EndDate::").Append(EndDate)
                .Append(", StartPrice::").Append(StartPrice)
                .Append(", EndTime::").Append(EndTime)
                .Append(", RetDate::").Append(RetDate)
                .Append(", EndPrice::").Append(EndPrice)
                .Append(", RetTime::").Append(RetTime)
                .Append(", Mode::").Append(Mode)
                .Append(", RetracePrice::").Append(RetracePrice)
                .Append(", DrawnInterval::").Append(DrawnInterval);

            }
            catch (Exception ex)
            {
                // If any append throws, the error is logged and the text built up to that point is
                // returned, so the caller never sees the exception.
                GeneralEvents.Reference.Log(this, string.Concat(Constants.ERR_TOOLTOSTRING, ex.ToString()));
            }

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// This nested type shares its name with the base class. The base list names the outer type
        /// by its full namespace, while a bare Indicator inside this class body resolves to this
        /// nested type, which holds only a toolType field.
        /// </summary>
        [Serializable]
        public class Indicator
        {
            public Constants.ToolType toolType;

            public Indicator()
            {
            }
        }

        /// <summary>
        /// Declares the alert members and ToolType that the class also exposes. The enclosing class
        /// does not list this interface among its bases, so its instances do not convert to it.
        /// </summary>
        public interface ITradeAlert
        {
            bool IsAlertSet { get; }

            void AddAlert(AlertList alert);

            ObservableCollectionEx<AlertList> Alerts { get; }

            Constants.ToolType ToolType { get; }
        }
    }
}
