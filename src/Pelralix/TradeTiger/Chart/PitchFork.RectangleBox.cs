using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    #region RectangleBox
    /// <summary>
    /// Rectangle from a start bar and price to an end bar and price, with an optional filled
    /// background.
    /// </summary>
    [Serializable]
    public class RectangleBox : Indicator, ITool, ICloneable
    {
        public RectangleBox()
        {
        }

        private string name;
        private string displayName;        
        private float thickness;        
        private string drawnInterval = string.Empty;

        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int Startindex { get; set; }
        public int Endindex { get; set; }
        public float StartPrice { get; set; }
        public float EndPrice { get; set; }
        public int Opacity { get; set; }
        public Color BackColor { get; set; }
        public bool IsBackColor { get; set; }
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
        public string Name { get { return name; } set { name = value; } }
        public string DisplayName { get { return displayName; } set { displayName = value; } }
        public Constants.ToolType ToolType { get; set; }
        public long DrawnDate { get; set; }
        public string DrawnInterval { get { return drawnInterval; } set { drawnInterval = value; } }        
        public string GraphName { get; set; }
        public bool IsToolReplicate { get; set; }
        public List<string> IntervalsReplication { get; set; }
        public bool Visibility { get; set; }
        public Color ToolColor { get; set; }
        public string Shortcut { get; set; }
        public DashStyle Style { get; set; }
        public float Thickness { get { return thickness; } set { thickness = value; } }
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
        public Point FirstMouseDownPoint { get; set; }
        public Point SecondMouseDownPoint { get; set; }
        public Point ThirdMouseDownPoint { get; set; }
        public bool IsFirstIndexModified { get; set; }
        public bool IsSecondIndexModified { get; set; }
        public bool IsThirdIndexModified { get; set; }
        public bool IsFirstBoundModified { get; set; }
        public bool IsSecondBoundModified { get; set; }        

        /// <summary>
        /// Minimal constructor: opacity is accepted but not stored, so Opacity stays 0, and dates,
        /// times, style and thickness keep their defaults.
        /// </summary>
        public RectangleBox(int startindex, float startPrice, int endindex, float endPrice, string GraphName, Color retracementColor,Color backColor,bool isBackColor, int opacity)
        {
            this.ToolColor = retracementColor;
            this.GraphName = GraphName;
            this.Startindex = startindex;
            this.StartPrice = startPrice;
            this.Endindex = endindex;
            this.EndPrice = endPrice;
            this.ToolType = Constants.ToolType.RectangleBox;
            this.BackColor = backColor;
            this.IsBackColor = isBackColor;
            this.IsDisplayNameVisible = true;
        }

        /// <summary>
        /// IsNewLine is accepted but not stored.
        /// </summary>
        public RectangleBox(int startindex, float startPrice, int endindex, float endPrice, string GraphName, Color retracementColor, Color backColor, bool isBackColor, int opacity, bool IsNewLine, DashStyle retracementLineStyle, float retracementLineThickness, string retStartDate, string retEndDate, string retStartTime, string retEndTime)
        {
            this.ToolColor = retracementColor;
            this.GraphName = GraphName;
            this.Startindex = startindex;
            this.StartPrice = startPrice;
            this.Endindex = endindex;
            this.EndPrice = endPrice;
            this.ToolType = Constants.ToolType.RectangleBox;
            this.Style = retracementLineStyle;
            this.Thickness = retracementLineThickness;
            this.StartDate = retStartDate;
            this.StartTime = retStartTime;
            this.EndDate = retEndDate;
            this.EndTime = retEndTime;
            this.BackColor = backColor;
            this.IsBackColor = isBackColor;
            this.Opacity = opacity;
            this.IsDisplayNameVisible = true;
        }

        /// <summary>
        /// Full constructor used for saved or replicated tools. IsDisplayNameVisible is first set
        /// true, then overwritten by IsNameVisible.
        /// </summary>
        public RectangleBox(string name, long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate, string TRType, List<string> lstTRIntervals,bool visibility, int startindex, float startPrice,int endindex, float endPrice, string GraphName, Color retracementColor,Color backColor,bool isBackColor, int opactiy, DashStyle retracementLineStyle, float retracementLineThickness, string retStartDate, string retEndDate, string retStartTime, string retEndTime, bool IsNameVisible)
        {
            this.ToolColor = retracementColor;
            this.GraphName = GraphName;
            this.Startindex = startindex;
            this.StartPrice = startPrice;
            this.Endindex = endindex;
            this.EndPrice = endPrice;
            this.ToolType = Constants.ToolType.RectangleBox;
            this.Style = retracementLineStyle;
            this.Thickness = retracementLineThickness;
            this.StartDate = retStartDate;
            this.StartTime = retStartTime;
            this.EndDate = retEndDate;
            this.EndTime = retEndTime;
            this.Name = name;
            this.BackColor = backColor;
            this.IsBackColor = isBackColor;
            this.Opacity = opactiy;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsDisplayNameVisible = true;
            this.IsToolReplicate = IsToolRplicate;
            // Same replication rules as the pitchfork: the list is always created, caller
            // intervals are copied, and the drawn interval is added if absent.
            if (this.IntervalsReplication == null) { this.IntervalsReplication = new List<string>(); }
            if (lstTRIntervals != null) { foreach (string temp in lstTRIntervals) { this.IntervalsReplication.Add(temp); } }
            if (!IntervalsReplication.Contains(this.DrawnInterval)) { this.IntervalsReplication.Add(this.DrawnInterval); }
            this.Visibility = visibility;
            this.ToolReplicationType = TRType;
            this.IsDisplayNameVisible = IsNameVisible;
            // Same as the pitchfork: for graph "3-3" SpecificIntervalsReplication is the same list
            // object as IntervalsReplication, and a null GraphName throws here.
            if (GraphName.Equals("3-3"))
            {
                this.OriginallyDrawnGraphName = this.GraphName;
                this.SpecificIntervalsReplication = this.IntervalsReplication;
            }
        }

        /// <summary>
        /// Log summary of the box; prices, colours and opacity are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder();
            // Errors are logged and the partial text is returned instead of throwing.
            try
            {
                msg.Append("RectangleBox,drawnDate=" + DrawnDate)
                    .Append(",thickness=" + Thickness)
                    .Append(",drawnInterval=" + DrawnInterval)
                    .Append(",scripCode=" + ScripCode)
                    .Append(",startDate=" + StartDate)
                    .Append(",startIndex=" + Startindex)
                    .Append(",startTime=" + StartTime)
                    .Append(",endDate=" + EndDate)
                    .Append(",endIndex=" + Endindex)
                    .Append(",endTime=" + EndTime);
                    
            }
            catch (Exception ex) { GeneralEvents.Reference.Log(this, "Error in RectangleBox.ToString():" + ex.ToString()); }
            return msg.ToString();
        }
     
        #region ICloneable Members

        /// <summary>
        /// Cloning a rectangle box is not supported; any call throws NotSupportedException.
        /// </summary>
        public object Clone()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    #endregion
}
