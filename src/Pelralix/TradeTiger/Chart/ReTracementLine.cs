/*
 * Stores the anchors and display settings of a retracement chart tool, together with its series of
 * percentage levels and any trade alerts. Callers set the start and end anchors (bar index, price,
 * point, date and time) and the display flags through plain properties, and nothing here computes
 * levels or prices. The level list is held in the public RetacementFibSeries field, and
 * AddRetracementFibSeries replaces its contents in place. Alerts are kept in a non-serialized list
 * that AddAlert or Alerts creates lazily; it is null after deserialization.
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
    public class ReTracementLine : Indicator, ITradeAlert
    {
        /// <summary>
        /// Public, and null until AddAlert or the Alerts getter creates it. Serialization does not
        /// keep it.
        /// </summary>
        [NonSerialized] public ObservableCollectionEx<AlertList> lstAlert;

        private float retracementLineThickness;
        private int startindex;
        private int endindex;
        private DashStyle retracementLineStyle;
        private Color retracementColor;
        private float endPrice;
        private string graphName;
        private Point startPoint, endPoint;
        private bool snap2Price;
        public Dictionary<float, string> hRTLinePrices;
        public bool IsNewLine;
        private string startDate, endDate, startTime, endTime;
        private bool showPrice, showPrecent, showLabel;
        /// <summary>
        /// Has no initializer, so the list must be assigned before AddRetracementFibSeries is
        /// called, or Clear throws NullReferenceException.
        /// </summary>
        public List<float> RetacementFibSeries;

        [Description("Choose Color"), Category("[Properties]")]
        public Color RetracementColor
        {
            get { return retracementColor; }
            set { retracementColor = value; }
        }
        public DashStyle RetracementLineStyle
        {
            get { return retracementLineStyle; }
            set { retracementLineStyle = value; }
        }
        public float RetracementLineThickness
        {
            get { return retracementLineThickness; }
            set { retracementLineThickness = value; }
        }
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        [Browsable(false)]
        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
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

        public bool ShowPrice
        {
            get { return showPrice; }
            set { showPrice = value; }
        }
        public bool ShowPercent
        {
            get { return showPrecent; }
            set { showPrecent = value; }
        }
        public bool ShowLabel
        {
            get { return showLabel; }
            set { showLabel = value; }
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
        public bool Snap2Price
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
        [Browsable(false)]
        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }
        [Browsable(false)]
        public Point Endpoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        /// <summary>
        /// Has a getter only and returns the same list instance as RetacementFibSeries, so a change
        /// made through either name is visible through both.
        /// </summary>
        [DisplayName("RetacementFibSeries"), Description("Enter Values in Percentage"), Category("Enter Values in Percentage")]
        public List<float> retacementFibSeries { get { return RetacementFibSeries; } }

        /// <summary>
        /// Replaces the contents in place instead of assigning a new list, so anything already
        /// holding the list reference sees the new levels. For example, current levels [23.6, 38.2]
        /// and series [50, 61.8] leave [50, 61.8]. Because the copy happens after Clear, passing
        /// RetacementFibSeries itself leaves the list empty. A null series throws
        /// ArgumentNullException after the old levels are already gone.
        /// </summary>
        public void AddRetracementFibSeries(List<float> series)
        {
            RetacementFibSeries.Clear();
            RetacementFibSeries.AddRange(series);
        }

        /// <summary>
        /// True only if some alert has a symbol that is non-empty and not the placeholder string. A
        /// null list counts as having none.
        /// </summary>
        public Boolean IsAlertSet
        {
            get
            {
                if (lstAlert != null)
                {
                    if (lstAlert.Count(x => x.Symbol != "SYMBOL_PLACEHOLDER" && !string.IsNullOrEmpty(x.Symbol)) > 0)
                        return true;
                    else
                        return false;
                }
                else return false;
            }
        }

        /// <summary>
        /// Skips an alert whose symbol is already in the list, so each non-blank symbol appears at
        /// most once. Alerts with a blank symbol are appended every time.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (lstAlert == null)
                lstAlert = new ObservableCollectionEx<AlertList>();
            if (!string.IsNullOrEmpty(alert.Symbol))
            {
                IEnumerable<AlertList> oldAlert = lstAlert.Where(x => x.Symbol == alert.Symbol);
                if (oldAlert.Count() == 0)
                    lstAlert.Add(alert);
            }
            else
                lstAlert.Add(alert);
        }

        /// <summary>
        /// Creates the list on demand, so unlike reading lstAlert directly, this never yields null.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (lstAlert == null)
                    lstAlert = new ObservableCollectionEx<AlertList>();
                return lstAlert;
            }
        }

        /// <summary>
        /// Returns the inherited toolType. This class does not assign it.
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
