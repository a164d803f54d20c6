/*
 * Represents a drawn line study tool that also carries alerts, implementing both StudyTool
 * interfaces. Besides the ITool members it holds value, checked flag, colour, style, thickness and
 * label settings for Cam and Piv, and checked, colour, thickness and opacity settings for
 * Ichimoku. Alerts live in one collection that AddAlert fills, and IsAlertSet reports whether any
 * are present. ToolType always returns Line, and assigning it through ITool has no effect. Clone
 * makes a shallow copy.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;

    [Serializable]
    public class StudyLine : System.ICloneable, StudyTool.ITool, StudyTool.ITradeAlertNew
    {

        private Color pivBackColor;
        private string mode;
        private string name;
        private string displayName;
        private Color toolColor;
        private DashStyle style;
        private float thickness;
        /// <summary>
        /// Created with the object. AddAlert still checks it for null and recreates it, and
        /// IsAlertSet treats null as having no alerts.
        /// </summary>
        private ObservableCollectionEx<AlertList> lstAlert = new ObservableCollectionEx<AlertList>();

        public StudyLine()
        {

        }

        public float CamValue { get; set; }
        public bool IsCamChecked { get; set; }
        public Color CamBackColor { get; set; }
        public string CamStyle { get; set; }
        public decimal CamThickness { get; set; }
        public string CamLabel { get; set; }

        public float PivValue { get; set; }
        public bool IsPivChecked { get; set; }

        public Color PivBackColor
        {
            get { return pivBackColor; }
            set { pivBackColor = value; }
        }
        public string PivStyle { get; set; }
        public decimal PivThickness { get; set; }
        public string PivLabel { get; set; }

        public bool IsIchimokuChecked { get; set; }
        public Color IchimokuBackColor { get; set; }
        public decimal IchimokuThickness { get; set; }
        public int IchimokuOpacity { get; set; }

        #region Alert

        public bool IsAlertSet
        {
            get { return lstAlert != null && lstAlert.Count > 0; }
        }

        public void AddAlert(AlertList alert)
        {
            if (this.lstAlert == null)
                this.lstAlert = new ObservableCollectionEx<AlertList>();

            // An alert with a ToolID is added only when no stored alert has the same ToolID, so
            // adding ToolID "A" twice keeps one entry. An alert with a null or empty ToolID is
            // always added, even when it repeats.
            if (!string.IsNullOrEmpty(alert.ToolID))
            {
                if (this.lstAlert.Where(e => e.ToolID == alert.ToolID).Count() <= 0)
                    this.lstAlert.Add(alert);
            }
            else
            {
                this.lstAlert.Add(alert);
            }
        }

        /// <summary>
        /// Returns the live collection rather than a copy, so items added through it skip
        /// AddAlert's ToolID check.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                return lstAlert;
            }
        }

        public Constants.ToolType ToolType
        {
            get
            {
                return Constants.ToolType.Line;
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
        #endregion
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }

        /// <summary>
        /// Explicit ITool implementation: reads return Line through the public property, and writes
        /// are discarded, so the tool type cannot change.
        /// </summary>
        Constants.ToolType StudyTool.ITool.ToolType
        {
            get { return ToolType; }
            set { }
        }
        public long DrawnDate { get; set; }
        public string DrawnInterval { get; set; }
        public string GraphName { get; set; }
        public bool IsToolReplicate { get; set; }
        public List<string> IntervalsReplication { get; set; }
        public bool Visibility { get; set; }

        public Color ToolColor
        {
            get
            {
                return toolColor;
            }
            set
            {
                toolColor = value;
            }
        }

        public string Shortcut { get; set; }

        public DashStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
            }
        }

        public float Thickness
        {
            get
            {
                return thickness;
            }
            set
            {
                thickness = value;
            }
        }

        public string ToolReplicationType { get; set; }
        public string Alignment { get; set; }
        public bool IsTRApplyToAlreadyDrawn { get; set; }
        public List<string> SpecificIntervalsReplication { get; set; }
        public bool IsDisplayNameVisible { get; set; }
        public string Note { get; set; }
        public bool IsEditable { get; set; }
        public float Open { get; set; }
        public float High { get; set; }
        public float Low { get; set; }
        public float Close { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields shallowly. The clone shares lstAlert and both replication
        /// lists with this line, so an alert added to one also appears in the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
