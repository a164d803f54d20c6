/*
 * Holds the state of a time-zone drawing tool: two anchors, each kept as date and time strings, a
 * price, a bar index and a pixel point, plus an integer series, display flags, replication
 * settings and identity fields. Nothing here computes or draws. The class stores values, copies
 * itself in Clone and describes itself in ToString for logging. Callers must assign FibTimeSeries
 * before calling AddTimeFibSeries, because the series starts null. The alert members only satisfy
 * the interface.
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
    /// <summary>
    /// Time-zone tool drawn from two anchors. It keeps an integer series instead of price levels.
    /// It takes no alerts: IsAlertSet is always false, AddAlert discards its input and Alerts is
    /// always null.
    /// </summary>
    [Serializable]

    public class FibonacciTime : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        #region variable
        /// <summary>
        /// The start bar index is saved with the tool, as the end index is. A file saved without it
        /// still loads, with start bar 0.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private int startindex;
        /// <summary>
        /// End bar index, set through Endindex. Nothing here checks it against the start index, so
        /// the anchors may be stored in either order.
        /// </summary>
        private int endindex;


        /// <summary>
        /// Backing field for EndPrice. StartPrice has no explicit field because it is an
        /// auto-property.
        /// </summary>
        private float endPrice;

        /// <summary>
        /// The points are structs, so the copy made by Clone holds its own values, and moving an
        /// anchor on the copy leaves the original in place.
        /// </summary>
        private System.Drawing.Point startPoint;
        private System.Drawing.Point endPoint;

        /// <summary>
        /// Public dictionary keyed by float price. It stays null until assigned, and Clone gives
        /// the copy a new dictionary with the same entries.
        /// </summary>
        public Dictionary<float, string> hRTLinePrices;
        /// <summary>
        /// Public flag with no logic in this class. MemberwiseClone copies it by value.
        /// </summary>
        public bool IsNewLine;
        #endregion

        #region Properties

        private string startDate;
        private string endDate;
        private string startTime;
        private string endTime;
        /// <summary>
        /// Backs ShowPercent. This tool has no ShowPrice setting.
        /// </summary>
        private bool showPrecent;
        private bool showLabel;
        /// <summary>
        /// Starts null. AddTimeFibSeries calls AddRange on it, so calling that first throws a
        /// NullReferenceException.
        /// </summary>
        private List<int> fibTimeSeries;

        /// <summary>
        /// Dates and times are kept as plain strings. No parsing or format check happens here.
        /// </summary>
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

        /// <summary>
        /// Bar index of the first anchor. The setter accepts any int, including negatives.
        /// </summary>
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
        /// The series holds integers, unlike the float percentage levels of the other two tools.
        /// </summary>
        [System.ComponentModel.Description("Enter Values in Percentage"), System.ComponentModel.DisplayName("Fibonacci Series"), System.ComponentModel.Category("Enter Values in Percentage")]
        public List<int> FibTimeSeries
        {
            // Returns the stored list itself, so edits made through it change this tool directly.
            get
            {
                return fibTimeSeries;
            }
            set
            {
                fibTimeSeries = value;
            }
        }

        /// <summary>
        /// Defaults to "Intrabar" until Mode is set.
        /// </summary>
        private string mode = "Intrabar";

        /// <summary>
        /// Any string is accepted. If it is set to null, nothing follows "Mode::" in ToString,
        /// because appending a null string adds nothing.
        /// </summary>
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
        /// Appends the given values through the shared helpers. The null check runs before anything
        /// is added, so the series must already exist.
        /// </summary>
        public void AddTimeFibSeries(List<int> series)
        {
            // Values are appended in the order given, and duplicates are kept. A null argument
            // makes AddRange throw ArgumentNullException.
            FibTimeSeries.AddRange(series);
        }

        #endregion

        /// <summary>
        /// The remaining settings are plain auto-properties with no logic. Clone copies value types
        /// and strings as they are and gives the copy new list instances.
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

        /// <summary>
        /// Null until assigned. Clone gives the copy its own list, so replication edits on the copy
        /// do not reach the original.
        /// </summary>
        public List<string> IntervalsReplication { get; set; }

        public bool Visibility { get; set; }

        public System.Drawing.Color ToolColor { get; set; }

        public string Shortcut { get; set; }

        public DashStyle Style { get; set; }

        public float Thickness { get; set; }

        public string Alignment { get; set; }

        public string Note { get; set; }

        public bool IsEditable { get; set; }

        /// <summary>
        /// Open, High, Low and Close are 0 until set.
        /// </summary>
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

        /// <summary>
        /// Three mouse-down points are stored, although the tool keeps only two anchors. Nothing in
        /// this class reads them.
        /// </summary>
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

        /// <summary>
        /// The modified flags start false, and no member here sets or clears them.
        /// </summary>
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

        /// <summary>
        /// Logging summary. A failure while building it is logged, and the partial text is still
        /// returned.
        /// </summary>
        public override string ToString()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {

                // Example for a new tool with nothing set: "ToolType::" followed by the default
                // ToolType, then ShowLabel::False, empty dates and times, StartPrice::0,
                // Mode::Intrabar, EndPrice::0 and an empty DrawnInterval.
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
                // The error is logged with this tool as the source. Any text appended before the
                // failure stays in the builder.
                GeneralEvents.Reference.Log(this, string.Concat(Constants.ERR_TOOLTOSTRING, ex.ToString()));
            }
            // This is reached on both paths, so the method never throws from the append chain.
            return sb.ToString();
        }

        /// <summary>
        /// Returns a copy with its own level, price and interval lists.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies value fields and shares references, so the lines below
            // replace each shared list with a new one.
            FibonacciTime copy = (FibonacciTime)MemberwiseClone();
            // Example: if the original series is [1, 2, 3] and 5 is added to the copy, the
            // original still holds three items.
            if (fibTimeSeries != null)
                copy.fibTimeSeries = new List<int>(fibTimeSeries);
            // The dictionary copy has its own entries. Keys and values are floats and strings, so
            // nothing else is shared.
            if (hRTLinePrices != null)
                copy.hRTLinePrices = new Dictionary<float, string>(hRTLinePrices);
            if (IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(IntervalsReplication);
            if (SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<string>(SpecificIntervalsReplication);
            // There is no alert list to copy, because this tool keeps none.
            return copy;
        }

        /// <summary>
        /// Always false, because this tool never stores alerts.
        /// </summary>
        public bool IsAlertSet { get { return false; } }


        /// <summary>
        /// Every alert passed in is discarded. Nothing is stored or raised.
        /// </summary>
        public void AddAlert(Pelralix.TradeTiger.Global.AlertList alert)
        {
        }


        /// <summary>
        /// Always null, so callers must check for null before using it.
        /// </summary>
        public Pelralix.TradeTiger.Global.ObservableCollectionEx<Pelralix.TradeTiger.Global.AlertList> Alerts { get { return null; } }


        #endregion
    }
}
