/*
 * Holds the position and look of one drawn chart line. Its position is a start and end candle
 * index, a price, and date and time strings; its look is dash style, color, thickness and opacity,
 * plus a percentage and a median flag. The full constructor copies each argument into storage. The
 * parameterless one leaves a green line of thickness 1 with everything else at default values.
 * Properties pass straight through to their fields, and Browsable(false) keeps the coordinate and
 * state members out of a property grid.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public class ChartLine : Indicator
    {
        #region Attributes(Scoped)

        private int lineNumber;
        private DashStyle lineStyle;
        private Color lineColor = Color.FromArgb(0, 255, 0);
        /// <summary>
        /// NonSerialized leaves the thickness out of serialization, so a deserialized instance does
        /// not carry the value that was set.
        /// </summary>
        [NonSerialized]
        private float _thickness = 1.0F;
        private float _lopacity;
        private int startindex;
        private int endindex;
        private float endPrice;
        /// <summary>
        /// No constructor sets mode; it stays null until assigned through the Mode property.
        /// </summary>
        private string mode;
        /// <summary>
        /// These public fields are also the storage behind StartDate and StartTime, so writing
        /// either the field or the property changes the same value.
        /// </summary>
        public string startDate; public string startTime;
        public string endTime;
        private float percentage;
        private bool isVisible;
        private bool isMedian;

        #endregion

        #region Constructor

        public ChartLine(bool visibility, int startindex, float startPrice, int endindex, float endPrice, string startDate, string endDate, string startTime, string endTime, Color trendColor, DashStyle LineStyle, float LineThickness, Constants.ToolType toolType, float Percentage, bool IsMedian, int lineNumber = 0)
        {
            this.IsVisible = visibility;
            this.startindex = startindex;
            this.StartPrice = startPrice;
            this.endindex = endindex;
            this.endPrice = endPrice;
            // Assigned to the toolType field inherited from Indicator; ChartLine declares no
            // ToolType property of its own.
            this.toolType = toolType;
            this.startDate = startDate;
            // EndDate and StartPrice are auto-properties, so unlike the other coordinates they
            // have no named field in this class.
            this.EndDate = endDate;
            this.startTime = startTime;
            this.endTime = endTime;
            this.LineStyle = LineStyle;
            this.LineThickness = LineThickness;
            this.LineColor = trendColor;
            this.LineStyle = LineStyle;
            this.LineThickness = LineThickness;
            this.Percentage = Percentage;
            this.IsMedian = IsMedian;
            this.LineNumber = lineNumber;

        }
        public ChartLine()
        { }
        #endregion

        #region Properties

        /// <summary>
        /// LineNumber, LineStyle, LineColor, LineThickness, LineOpacity and Mode carry no
        /// Browsable(false), so these are the members a property grid shows.
        /// </summary>
        public int LineNumber
        {
            get { return lineNumber; }
            set { lineNumber = value; }
        }
        public DashStyle LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        public float LineThickness
        {
            get { return _thickness; }
            set { _thickness = value; }
        }
        public float LineOpacity
        {
            get { return _lopacity; }
            set { _lopacity = value; }
        }

        [Browsable(false)]
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        [Browsable(false)]
        public bool IsMedian
        {
            get { return isMedian; }
            set { isMedian = value; }
        }

        [Browsable(false)]
        public float Percentage
        {
            get { return percentage; }
            set { percentage = value; }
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
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        #endregion

        #region Methods -Public
        /// <summary>
        /// Returns a shallow copy of this instance.
        /// </summary>
        public object Clone()
        {
            // The fields declared here are value types, strings or Color, so reassigning them on
            // the copy leaves the original's fields unchanged; fields inherited from Indicator are
            // copied the same member-by-member way.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
