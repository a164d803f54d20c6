/*
 * FibonacciArc holds the state of one arc-drawing chart tool: its two anchors as bar indices,
 * prices, date and time strings and screen points, a list of level percentages, display flags, and
 * a list of price alerts. The alert collection is created on demand by the Alerts getter or
 * AddAlert, and IsAlertSet treats a missing collection as having no alerts. ToString writes a
 * one-line key:value summary for logging. Clone returns a memberwise copy whose level list, alert
 * collection, price dictionary and interval lists are new containers, so editing the copy's lists
 * leaves the original's untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public class FibonacciArc : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        #region Property Implementation

        /// <summary>
        /// Left out of binary serialization, so it is null after deserialization until Alerts or
        /// AddAlert recreates it empty.
        /// </summary>
        [NonSerialized]
        public ObservableCollectionEx<AlertList> lstAlert;

        private int startindex;

        private string startDate;
        private string endDate;
        private string startTime;
        private string endTime;
        private bool showPrice;
        /// <summary>
        /// Backs ShowPercent.
        /// </summary>
        private bool showPrecent;
        private bool showLabel;
        /// <summary>
        /// Stays null until assigned through ArcFibSeries; AddArcFibSeries reads it without a null
        /// check, so a list must be assigned first.
        /// </summary>
        private List<float> arcFibSeries;
        private string mode;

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

        private int endindex;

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

        private float endPrice;

        [Browsable(false)]
        public float EndPrice
        {
            get { return endPrice; }
            set { endPrice = value; }
        }

        private bool snap2Price;

        public bool Snap2Price
        {
            get { return snap2Price; }
            set { snap2Price = value; }
        }

        private Point startPoint;

        [Browsable(false)]
        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        private Point endPoint;

        [Browsable(false)]
        public Point Endpoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        /// <summary>
        /// Clone copies its entries into a new dictionary, so a copy and its original never share
        /// this instance.
        /// </summary>
        public Dictionary<float, String> hRTLinePrices;
        public bool IsNewLine;
        

        #endregion

        #region FibSeries

        /// <summary>
        /// These attributes give the level list its label, category and help text in a property
        /// grid, and tell the user to enter levels as percentages.
        /// </summary>
        [Description("Enter Values in Percentage")]
        [Category("Enter Values in Percentage")]
        [DisplayName("Fibonacci Series")]

        public List<float> ArcFibSeries
        {
            get { return arcFibSeries; }
            set { arcFibSeries = value; }
        }

        #endregion

        /// <summary>
        /// Fills the existing list in place rather than replacing it, so anyone holding the same
        /// list reference sees the new levels. If series is that same list, Clear empties it before
        /// AddRange runs, and the result is an empty list.
        /// </summary>
        public void AddArcFibSeries(List<float> series)
        {
            ArcFibSeries.Clear();
            ArcFibSeries.AddRange(series);

        }
        /// <summary>
        /// True only when at least one alert has a non-empty ToolName; a collection holding only
        /// unnamed alerts gives false.
        /// </summary>
        public bool IsAlertSet
        {
            get
            {
                if (lstAlert != null)
                {
                    if (lstAlert.Count(a => string.IsNullOrEmpty(a.ToolName) == false) > 0)
                    {
                        return true;
                    }
                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Named alerts are kept unique by ToolName: a second alert named "X" is silently dropped
        /// while the first stays. Unnamed alerts are always appended, so duplicates of those are
        /// allowed. A null alert throws when its ToolName is read.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (lstAlert == null)
            {
                lstAlert = new ObservableCollectionEx<AlertList>();
            }
            if (string.IsNullOrEmpty(alert.ToolName) == false)
            {
                if (lstAlert.Where(x => x.ToolName == alert.ToolName).Count() == 0)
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
        /// Returns the live collection, so items added through it count for IsAlertSet and for
        /// AddAlert's duplicate check.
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

        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public string Exchange { get; set; }

        public string ScripCode { get; set; }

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

        public long DrawnDate { get; set; }

        public string DrawnInterval { get; set; }

        public string GraphName { get; set; }

        public bool IsToolReplicate { get; set; }

        public List<string> IntervalsReplication { get; set; }

        public bool Visibility { get; set; }

        public Color ToolColor { get; set; }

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

        public bool IsTRApplyToAlreadyDrawn { get; set; }

        public string ToolReplicationType { get; set; }

        public List<string> SpecificIntervalsReplication { get; set; }

        public bool IsDisplayNameVisible { get; set; }

        public int RenkoStartIndex { get; set; }

        public int RenkoEndIndex { get; set; }

        public bool IsSecondIndexModified { get; set; }

        public string OriginallyDrawnGraphName { get; set; }

        public Point FirstMouseDownPoint { get; set; }

        public Point SecondMouseDownPoint { get; set; }

        public Point ThirdMouseDownPoint { get; set; }

        public bool IsThirdIndexModified { get; set; }

        public bool IsFirstIndexModified { get; set; }

        public bool IsFirstBoundModified { get; set; }

        public bool IsSecondBoundModified { get; set; }

        #region Overriden Method

        /// <summary>
        /// ToString method for Fibonacci Arc
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An exception while appending is logged and the text built so far is returned; the
            // output begins with a newline.
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("\nToolType:").Append(ToolType);
                sb.Append(",DrawnDate:").Append(DrawnDate);
                sb.Append(",DrawnInterval:").Append(DrawnInterval);
                sb.Append(",GraphName:").Append(GraphName);
                sb.Append(",StartDate:").Append(StartDate);
                sb.Append(",StartTime:").Append(StartTime);
                sb.Append(",StartPrice:").Append(StartPrice);
                sb.Append(",EndDate:").Append(EndDate);
                sb.Append(",EndPrice:").Append(EndPrice);
                sb.Append(",EndTime:").Append(EndTime);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Method:ToString(). " + ex.ToString());
            }
            return sb.ToString();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a new instance with its own copies of the level, alert and interval lists.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone shares every reference field with the original; the lines below swap
            // the mutable containers for new ones. The AlertList items themselves are not cloned
            // here, so the new collection holds the same alert objects.
            FibonacciArc copy = (FibonacciArc)MemberwiseClone();
            if (lstAlert != null)
                copy.lstAlert = new ObservableCollectionEx<AlertList>(lstAlert);
            if (arcFibSeries != null)
                copy.arcFibSeries = new List<float>(arcFibSeries);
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
