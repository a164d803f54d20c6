/*
 * Describes a trend line drawn between two chart anchors, each given by bar index, price, date and
 * time. The line can extend past either end and has its own color, dash style and thickness. The
 * full constructor copies every anchor and style value and picks the tool type from snap2Price, so
 * that flag decides whether the line is recorded as a TrendLine or a FreeLine. Trade alerts are
 * stored in a non-serialized collection that the alert members null-check and rebuild, because
 * deserialization leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public class TTTrendLine : Indicator, ITradeAlert
    {
        /// <summary>
        /// Initialized only by normal construction. After deserialization it is null until AddAlert
        /// or Alerts recreates it.
        /// </summary>
        [NonSerialized] private ObservableCollectionEx<AlertList> _ListAlert = new ObservableCollectionEx<AlertList>();

        private DashStyle trendLineStyle;
        private float trendLineThickness = 1;
        /// <summary>
        /// Both extensions default to on and the color to pure green. These are the values the
        /// parameterless constructor leaves in place.
        /// </summary>
        private Boolean rightExtension = true;
        private Boolean leftExtension = true;
        private Color trendColor = Color.FromArgb(0, 255, 0);
        private int startindex, endindex;
        private float endPrice;
        /// <summary>
        /// Public fields behind StartDate, StartTime and EndTime. The end date has no field and
        /// lives in the EndDate auto-property.
        /// </summary>
        public string startDate, startTime, endTime;
        /// <summary>
        /// Defaults to true, but the parameterless constructor does not derive toolType from it.
        /// </summary>
        private bool snap2Price = true;
        private string graphName;

        public TTTrendLine() { }
        public TTTrendLine(int startindex, float startPrice, int endindex, float endPrice, bool snap2Price, String GraphName, Boolean rightExtension, Boolean leftExtension, Color trendColor, string startDate, string endDate, string startTime, string endTime, DashStyle trendLineStyle = DashStyle.Solid, float trendLineThickness = 1)
        {
            this.trendColor = trendColor;
            this.startindex = startindex;
            this.StartPrice = startPrice;
            this.endindex = endindex;
            this.endPrice = endPrice;
            this.snap2Price = snap2Price;
            this.GraphName = GraphName;
            this.rightExtension = rightExtension;
            this.leftExtension = leftExtension;
            // toolType is fixed here from the constructor argument: a snap2Price of true gives
            // TrendLine and false gives FreeLine. Changing Snap2Price later does not update
            // toolType.
            if (snap2Price)
                toolType = Constants.ToolType.TrendLine;
            else
                toolType = Constants.ToolType.FreeLine;

            this.startDate = startDate;
            // Assigned through the property because EndDate is an auto-property with no named
            // backing field.
            this.EndDate = endDate;
            this.startTime = startTime;
            this.endTime = endTime;
            this.trendLineStyle = trendLineStyle;
            this.trendLineThickness = trendLineThickness;
        }

        [Category("[Properties]")]
        public Boolean RightExtension
        {
            get { return rightExtension; }
            set { rightExtension = value; }
        }
        public Boolean LeftExtension
        {
            get { return leftExtension; }
            set { leftExtension = value; }
        }
        public float TrendLineThickness
        {
            get { return trendLineThickness; }
            set { trendLineThickness = value; }
        }

        public DashStyle TrendLineStyle
        {
            get { return trendLineStyle; }
            set { trendLineStyle = value; }
        }
        public Color TrendColor
        {
            get { return trendColor; }
            set { trendColor = value; }
        }
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set { startindex = value; }
        }
        [Browsable(false)]
        public int Endindex
        {
            get { return endindex; }
            set { endindex = value; }
        }
        [Browsable(false)]
        public float StartPrice { get; set; }
        [Browsable(false)]
        public float EndPrice
        {
            get { return endPrice; }
            set { endPrice = value; }
        }
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        [Browsable(false)]
        public string EndDate { get; set; }
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        [Browsable(false)]
        public string EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public Boolean Snap2Price
        {
            get { return snap2Price; }
            set { snap2Price = value; }
        }
        [Browsable(false)]
        public string GraphName
        {
            get { return graphName; }
            set { graphName = value; }
        }


        public Boolean IsAlertSet
        {
            get
            {

                // False for a null list, or for one with no alert carrying a symbol that is
                // non-empty and not the placeholder string.
                if (_ListAlert == null || _ListAlert.Count(x => x.Symbol != "SYMBOL_PLACEHOLDER" && !string.IsNullOrEmpty(x.Symbol)) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Alerts with a blank symbol are always appended, while an alert whose symbol is already
        /// present is ignored. For example, adding two alerts with the same symbol keeps only the
        /// first.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (_ListAlert == null)
                _ListAlert = new ObservableCollectionEx<AlertList>();
            if (!string.IsNullOrEmpty(alert.Symbol))
            {
                IEnumerable<AlertList> oldAlert = _ListAlert.Where(x => x.Symbol == alert.Symbol);
                if (oldAlert.Count() == 0)
                    _ListAlert.Add(alert);
            }
            else
                _ListAlert.Add(alert);
        }

        /// <summary>
        /// Rebuilds the list on demand, so it never returns null, even after deserialization.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (_ListAlert == null)
                    _ListAlert = new ObservableCollectionEx<AlertList>();
                return _ListAlert;
            }
        }

        /// <summary>
        /// Returns the inherited toolType, which only the full constructor assigns in this class.
        /// </summary>
        public Constants.ToolType ToolType
        {
            get
            {
                return toolType;
            }
        }
    }
}
