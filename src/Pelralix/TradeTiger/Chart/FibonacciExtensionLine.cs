/*
 * Holds the settings and drawn state of a Fibonacci extension chart tool, along with the trade
 * alerts attached to it through the ITradeAlert members. Nearly every member is a plain get/set
 * wrapper over a private field, so the class does no chart math itself. Callers fill in the start,
 * end and retrace anchors (index, price, point, date and time) and read them back later. Alerts
 * live in lstAlert, which AddAlert creates lazily and serialization skips, so after
 * deserialization it is null until an alert is added again.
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
    public class FibonacciExtensionLine : Indicator, ITradeAlert
    {

        /// <summary>
        /// Left null by default and not restored by serialization. AddAlert creates it on first
        /// use, and IsAlertSet treats null as having no alerts.
        /// </summary>
        [NonSerialized] public ObservableCollectionEx<AlertList> lstAlert;

        private DashStyle fibLineStyle;
        private float fiblLineThickness;
        private string startDate, endDate, startTime, endTime, retDate, retTime;
        private int startindex, endindex;
        private Color retracementColor;
        private float endPrice;
        private string graphName;
        private Point startPoint, endPoint;
        private bool snap2Price;
        public Dictionary<float, string> hRTLinePrices;
        public bool IsNewLine;
        private bool showPrice, showPrecent, showLabel;
        /// <summary>
        /// Public field with no initializer, so it stays null until assigned. retacementFibSeries
        /// below is only a second accessor for this same list.
        /// </summary>
        [Browsable(false)]
        public List<float> RetacementFibSeries;

        public DashStyle FibLineStyle
        {
            get { return fibLineStyle; }
            set { fibLineStyle = value; }
        }
        public float FibLineThickness
        {
            get { return fiblLineThickness; }
            set { fiblLineThickness = value; }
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
        public string RetDate
        {
            get { return retDate; }
            set { retDate = value; }
        }
        [Browsable(false)]
        public string RetTime
        {
            get { return retTime; }
            set { retTime = value; }
        }


        [Description("Choose Color"), Category("[Properties]")]
        public Color RetracementColor
        {
            get { return retracementColor; }
            set { retracementColor = value; }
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
        [Browsable(false)]
        public float RetracePrice { get; set; }
        [Browsable(false)]
        public Point RetracePoint { get; set; }
        [Browsable(false)]
        public int RetraceIndex { get; set; }


        /// <summary>
        /// Reads and privately writes the RetacementFibSeries field. Only this class can replace
        /// the list through this property, but callers that get the list can still change its
        /// contents.
        /// </summary>
        [DisplayName("RetacementFibSeries"), Description("Enter Values in Percentage"), Category("Enter Values in Percentage")]
        public List<float> retacementFibSeries { get { return RetacementFibSeries; } private set { RetacementFibSeries = value; } }


        /// <summary>
        /// True only when at least one alert has a symbol that is not null, not empty and not the
        /// placeholder string. A null list, or a list holding only placeholder or blank-symbol
        /// alerts, gives false.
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
        /// Alerts are de-duplicated by symbol: one whose symbol is already in the list is dropped
        /// silently, while an alert with a null or empty symbol is always appended, so several
        /// blank-symbol alerts can pile up. For example, adding two alerts with the same symbol
        /// keeps only the first. A null alert throws NullReferenceException when Symbol is read.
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
        /// Returns the field as it is, so this is null when no alert has been added since
        /// construction or deserialization.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                return lstAlert;
            }
        }

        /// <summary>
        /// Exposes the toolType field inherited from Indicator. Nothing in this class assigns it.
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
