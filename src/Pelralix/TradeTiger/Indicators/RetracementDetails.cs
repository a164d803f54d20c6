/*
 * Holds the state of one retracement drawing on a chart: its start and end prices, screen points
 * and date/time stamps, its display toggles and styling, and the list of level values. Almost all
 * members are plain pass-through properties. Members marked Browsable(false) are hidden from a
 * property grid, while the level list is shown there under its own category. The class is
 * serializable, except for the alert collection.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    [Serializable]
    public class RetracementDetails : ITZITools
    {
        /// <summary>
        /// Excluded from serialization, so after deserialization this field is null until something
        /// assigns it again.
        /// </summary>
        [NonSerialized]
        public ObservableCollectionEx<AlertList> lstAlert;
        private float endPrice;
        private Point startPoint;
        private Point endPoint;
        public Dictionary<float, string> hRTLinePrices;
        public bool IsNewLine;
        private long startDate;
        private long endDate;
        private long startTime;
        private long endTime;
        private bool showPrice;
        private bool showPrecent;
        private bool showLabel;
        /// <summary>
        /// Never initialized in this class, so it must be assigned before AddRetracementFibSeries
        /// or the retacementFibSeries getter is used.
        /// </summary>
        public List<float> RetacementFibSeries;
        private string mode;
        /// <summary>
        /// The four date and time stamps are raw longs with no validation, and nothing here
        /// enforces that the start comes before the end.
        /// </summary>
        [Browsable(false)]
        public long StartDate
        {
            get
            {
                return this.startDate;
            }
            set
            {
                this.startDate = value;
            }
        }
        [Browsable(false)]
        public long EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
        [Browsable(false)]
        public long StartTime
        {
            get
            {
                return this.startTime;
            }
            set
            {
                this.startTime = value;
            }
        }
        [Browsable(false)]
        public long EndTime
        {
            get
            {
                return this.endTime;
            }
            set
            {
                this.endTime = value;
            }
        }
        public bool ShowPrice
        {
            get
            {
                return this.showPrice;
            }
            set
            {
                this.showPrice = value;
            }
        }
        public bool ShowPercent
        {
            get
            {
                return this.showPrecent;
            }
            set
            {
                this.showPrecent = value;
            }
        }
        public bool ShowLabel
        {
            get
            {
                return this.showLabel;
            }
            set
            {
                this.showLabel = value;
            }
        }
        /// <summary>
        /// Auto-implemented, unlike EndPrice, but it behaves the same way: both store any float
        /// without checks.
        /// </summary>
        [Browsable(false)]
        public float StartPrice { get; set; }
        [Browsable(false)]
        public float EndPrice
        {
            get
            {
                return this.endPrice;
            }
            set
            {
                this.endPrice = value;
            }
        }
        [Browsable(false)]
        public Point StartPoint
        {
            get
            {
                return this.startPoint;
            }
            set
            {
                this.startPoint = value;
            }
        }
        [Browsable(false)]
        public Point Endpoint
        {
            get
            {
                return this.endPoint;
            }
            set
            {
                this.endPoint = value;
            }
        }
        /// <summary>
        /// Getter only, so a property grid can edit the items but cannot swap the list. It returns
        /// the same list instance as the public field, so edits here show up there.
        /// </summary>
        [Category("Enter Values in Percentage")]
        [DisplayName("RetacementFibSeries")]
        [Description("Enter Values in Percentage")]
        public List<float> retacementFibSeries
        {
            get
            {
                return this.RetacementFibSeries;
            }
        }
        public string Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }
        public Color ToolColor { get; set; }
        public ToolType ToolType { get; set; }
        public DashStyle Style { get; set; }
        public float Thickness { get; set; }
        /// <summary>
        /// Replaces the contents in place, so anyone already holding the list sees the new values.
        /// For example, a list of [50] given [23.6, 61.8] ends up as [23.6, 61.8]. Passing a null
        /// series makes AddRange throw after Clear has already emptied the list.
        /// </summary>
        public void AddRetracementFibSeries(List<float> series)
        {
            this.RetacementFibSeries.Clear();
            this.RetacementFibSeries.AddRange(series);
        }
    }
}
