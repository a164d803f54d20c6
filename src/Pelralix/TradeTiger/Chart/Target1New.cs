/*
 * Holds a single target drawing: a value, a start anchor given by bar index, price, date and time,
 * and whether the line extends to the right, plus the details every drawn tool carries. The long
 * constructor also fills in defaults: a replication list holding the drawn interval, the original
 * graph name for per-instrument charts, and a generated name for some target types. Alerts sit in
 * a collection excluded from serialization and are recreated on demand. Equals and GetHashCode
 * treat two targets as the same tool when tool type and two-decimal thickness match, and Equals
 * also requires the same drawn interval.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public partial class Target1New : Indicator, ITool, ICloneable
    {
        /// <summary>
        /// Leaves every field at its initializer: rightExtension true, an empty alert list, and
        /// everything else at its default.
        /// </summary>
        public Target1New()
        {

        }
        /// <summary>
        /// Sets only the anchor, value, tool type, color and line style; Name, DrawnInterval and
        /// the replication lists stay unset.
        /// </summary>
        public Target1New(float val, int startindex, float startPrice, string GraphName, string startDate, string startTime,
            bool rightExtension, Constants.ToolType toolType, System.Drawing.Color targetColor, DashStyle target1Style = DashStyle.Solid, float target1Tickness = 1)
        {
            this.startindex = startindex;
            StartPrice = startPrice;
            this.GraphName = GraphName;
            this.val = val;
            // Assigns the same tool type to both toolType and the ToolType property.
            this.toolType = ToolType = toolType;
            this.rightExtension = rightExtension;
            this.startDate = startDate;
            this.startTime = startTime;
            this.ToolColor = targetColor;
            this.Style = target1Style;
            this.Thickness = target1Tickness;
        }

        /// <summary>
        /// Does everything the shorter constructor does, then records naming, drawing and
        /// replication details.
        /// </summary>
        public Target1New(string name, long drawnDate, string drawnInterval, string DisplayName,
            bool  IsToolRplicate, bool visibility, float val, int startindex, float startPrice, string GraphName, 
            string startDate, string startTime, bool rightExtension, Constants.ToolType toolType, System.Drawing.Color targetColor,
            DashStyle target1Style , float target1Tickness = 1,string entryType = "")
        {
            this.startindex = startindex;
            StartPrice = startPrice;
            this.GraphName = GraphName;
            this.val = val;
            this.toolType = ToolType = toolType;
            this.rightExtension = rightExtension;
            this.startDate = startDate;
            this.startTime = startTime;
            this.ToolColor = targetColor;
            this.Style = target1Style;
            this.Thickness = target1Tickness;
            Name = name;
            DrawnDate = drawnDate;
            DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate; 
            this.Visibility = visibility;
            // When still null, the tool starts out replicated only to the interval it was drawn
            // on; e.g. a drawnInterval of "15" gives a one-item list holding "15".
            if (IntervalsReplication == null)
            {
                this.IntervalsReplication = new List<string>() { DrawnInterval };
            }
            this.EntryType = entryType;
            // This tests the GraphName parameter, which hides the property; since the property was
            // set from it above, both hold the same value here.
            if (GraphName == "Per Instrument")
            {
                OriginallyDrawnGraphName = this.GraphName;
            }
            // For any name other than EasyRange with a non-empty drawn interval, Target1Long,
            // Target2Long and Target1Short get a generated name; e.g. Target2Long drawn on "15"
            // becomes "Target Second Long 15". Other tool types keep the name passed in.
            if (name!="EasyRange") 
            {
                if (!string.IsNullOrEmpty(this.DrawnInterval))
                {
                    if (toolType == Constants.ToolType.Target1Long)
                    {
                        Name = "Target First Long " + this.DrawnInterval;
                    }
                    else if (toolType == Constants.ToolType.Target2Long)
                    {
                        Name = "Target Second Long " + this.DrawnInterval;
                    }
                    else if (toolType == Constants.ToolType.Target1Short)
                    {
                        Name = "Target First Short " + this.DrawnInterval;
                    } 
                }
            }

        }
        
        public string EntryType { get; set; }

        /// <summary>
        /// Defaults to true; both constructors with arguments overwrite it with their
        /// rightExtension argument.
        /// </summary>
        private bool rightExtension = true;

        public bool RightExtension
        {
            get { return rightExtension; }
            set { rightExtension = value; }
        }

        /// <summary>
        /// Target value written by ToString; Equals and GetHashCode ignore it.
        /// </summary>
        private float val;
       [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }

        private int startindex;
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set { startindex = value; }
        }

        [Browsable(false)]
        public float StartPrice { get; set; }

        /// <summary>
        /// Public field behind StartDate, so it can be set directly as well as through the
        /// property.
        /// </summary>
        public string startDate;      
        [Browsable(false)]
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        public string startTime;            
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        #region ITool Members

        public string Exchange
        {
            get;
            set;
        }

        public string ScripCode { get; set; }
        public string Name { get; set; }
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
        public DashStyle Style { get; set; }
        public float Thickness { get; set; }
        public string Alignment { get; set; }
        public string Note { get; set; }

        public bool IsEditable { get; set; }


        public float Open { get; set; }
        public float High { get; set; }
        public float Low { get; set; }
        public float Close { get; set; }

        public bool IsTRApplyToAlreadyDrawn
        {
            get;
            set;
        }

        public string ToolReplicationType
        {
            get;
            set;
        }

        public List<string> SpecificIntervalsReplication
        {
            get;
            set;
        }

        public bool IsDisplayNameVisible
        {
            get;
            set;
        }

        public int RenkoStartIndex
        {
            get;
            set;
        }

        public int RenkoEndIndex
        {
            get;
            set;
        }

        public string OriginallyDrawnGraphName
        {
            get;
            set;
        }

        public Point FirstMouseDownPoint
        {
            get;
            set;
        }

        public Point SecondMouseDownPoint
        {
            get;
            set;
        }

        public Point ThirdMouseDownPoint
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

        /// <summary>
        /// Uses the same "_^_"-joined key=value format as other tools; it writes Val and StartDate
        /// but not StartPrice, and on an exception logs it and returns the partial text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {

                sb.Append("CreatedToolien").Append("=").Append(this.ToolType).Append("_^_");
                sb.Append("DrawnDate").Append("=").Append(this.DrawnDate).Append("_^_");
                sb.Append("DrawnInterval").Append("=").Append(this.DrawnInterval).Append("_^_");
                sb.Append("PelralixScripCode").Append("=").Append(this.ScripCode).Append("_^_");
                sb.Append("Exchange").Append("=").Append(this.Exchange).Append("_^_");
                sb.Append("Val").Append("=").Append(this.Val).Append("_^_");
                sb.Append("StartDate").Append("=").Append(this.StartDate);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns a copy of this tool with its own interval and alert lists, so changes to the
        /// result do not change the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field; only the lists replaced below get new instances,
            // and any list that is null stays null.
            Target1New copy = (Target1New)this.MemberwiseClone();
            if (IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(IntervalsReplication);
            if (SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<string>(SpecificIntervalsReplication);
            if (lstAlert != null)
                copy.lstAlert = new ObservableCollectionEx<AlertList>(lstAlert);
            return copy;
        }

        #endregion

        #region ITradeAlert Member

        /// <summary>
        /// The initializer runs only when a constructor runs; a serializer that honours
        /// [NonSerialized] and bypasses constructors, as BinaryFormatter does, leaves it null,
        /// which is why each alert member below checks for null.
        /// </summary>
        [NonSerialized]
        private ObservableCollectionEx<AlertList> lstAlert = new ObservableCollectionEx<AlertList>();

        /// <summary>
        /// True only when some alert has an id other than empty or "L"; a null list gives false
        /// without creating one.
        /// </summary>
        [Browsable(false)]
        public bool IsAlertSet
        {
            get
            {
                if (this.lstAlert == null)
                {
                    return false;
                }
                else
                {
                    if (this.lstAlert.Count(obj => (obj.alert_id != "L" && !string.IsNullOrEmpty(obj.alert_id)))<= 0)
                    { return false; }
                    else
                    { return true; }
                }
            }
        }
        /// <summary>
        /// Creates the list on first read, so callers always receive a usable collection.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (this.lstAlert == null)
                {
                    this.lstAlert = new ObservableCollectionEx<AlertList>();
                }
                return this.lstAlert;
            }
        }

        /// <summary>
        /// Skips an alert only when one with the same non-empty id and the same type exists, so the
        /// same id under two types yields two entries; id-less alerts are always added.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (this.lstAlert == null)
            {
                this.lstAlert = new ObservableCollectionEx<AlertList>();
            }
            if (!string.IsNullOrEmpty(alert.alert_id))
            {
                if (this.lstAlert.Where(lrule => lrule.alert_id == alert.alert_id && lrule.alert_type == alert.alert_type).Count() == 0)
                {
                    this.lstAlert.Add(alert);
                }
            }
            else
            {
                this.lstAlert.Add(alert);
            }
        }
        # endregion

        public string Mode { get; set; }

        /// <summary>
        /// Uses the same rounded thickness and tool type that Equals compares, so equal targets
        /// hash alike; DrawnInterval is left out, which only lets more targets share a hash. E.g.
        /// thickness 1.004 rounds to 1.0, whose hash is XORed with the tool type's integer value.
        /// </summary>
        public override int GetHashCode()
        {
            double val = Math.Round(Convert.ToDouble(this.Thickness), 2);
            return val.GetHashCode() ^ (int)this.ToolType;
        }
        /// <summary>
        /// Requires the exact runtime type, then matches on thickness rounded to two decimals, tool
        /// type and drawn interval only, so two targets at different values or prices but with the
        /// same interval, type and thickness compare equal.
        /// </summary>
        public override bool Equals(object other)
        {
            try
            {
                if (other == null || other.GetType() != typeof(Target1New))
                {
                    return false;
                }
                Target1New t1 = other as Target1New;
                if (t1 != null)
                {
                    if (Math.Round(Convert.ToDouble(this.Thickness), 2) ==
                        Math.Round(Convert.ToDouble(t1.Thickness), 2) &&
                        this.ToolType == t1.ToolType && this.DrawnInterval == t1.DrawnInterval)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                // Any exception is logged and treated as not equal.
                GeneralEvents.Reference.LogError(this, e.ToString());
                return false;
            }
        }
    }
}
