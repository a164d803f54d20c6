/*
 * PitchFork holds a chart drawing tool fixed by three anchors, each with a bar index, price, date
 * and time. It also holds level data, a float series, line segments, replication intervals and
 * alerts. The constructor copies most caller lists into the tool's own lists, takes colour, dash
 * style and thickness from the current chart settings, and makes sure the drawn interval is among
 * the replication intervals. Alerts are created on first use and filtered by symbol. Clone
 * produces a copy with separate lists, and ToString gives a comma-separated key=value text for
 * logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    #region PitchFork
    [Serializable]
    public class PitchFork : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        private bool isPFLevelBackgroundVisible;
        private float pfLevelOpacity;
        /// <summary>
        /// Because this field is not serialized, it is null after deserialization; AddAlert and the
        /// Alerts getter recreate it before use, while IsAlertSet only checks for null.
        /// </summary>
        [NonSerialized]
        private ObservableCollectionEx<AlertList> alerts = new ObservableCollectionEx<AlertList>();
        private bool snap2Price;
        private int firstindex;
        private int secondindex;
        private int thirdindex;
        private float firstprice;
        private float secondprice;
        private float thirdprice;
        private string firstDate;
        private string secondDate;
        private string thirdDate;
        private string firstTime;
        private string secondTime;
        private string thirdTime;
        private string mode;
        private List<PFLevelData> lstPFLevels = new List<PFLevelData>();

        /// <summary>
        /// Defaults to true and is read and written through PFExtension; the constructor always
        /// overwrites it with its Extension argument.
        /// </summary>
        [Category("[Properties]")]
        private bool Extension = true;

        /// <summary>
        /// The constructor keeps the caller's list object here when one is given, so this field may
        /// be shared with the caller; the line segments below are always copied.
        /// </summary>
        public List<float> PitchForkSeries = new List<float>();
        public List<ChartLine> PitchForkLineSeries = new List<ChartLine>();

        private string graphName = string.Empty;

        public PitchFork(int firstIndex, float firstPrice, int secondIndex, float secondPrice, int thirdIndex, float thirdPrice, string firstDate, string secondDate, string thirdDate, string firstTime, string secondTime, string thirdTime, string name, long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate, string TRType, List<string> lstTRIntervals,bool visibility, List<float> PitchForkSeries,List<ChartLine> PitchForkLineSeries,bool snap2Price, string GraphName, bool Extension, bool IsNameVisible, List<PFLevelData> lstPFLevelData, bool IsPFLevelBackgroundVisible, float PfLevelOpacity)
        {
            this.Name = name;
            this.Snap2Price = snap2Price;
            this.GraphName = GraphName;
            this.Extension = Extension;
            this.Firstindex = firstIndex;
            this.Secondindex = secondIndex;
            this.Thirdindex = thirdIndex;
            this.FirstPrice = firstPrice;
            this.SecondPrice = secondPrice;
            this.ThirdPrice = thirdPrice;
            this.FirstDate = firstDate;
            this.SecondDate = secondDate;
            this.ThirdDate = thirdDate;
            this.FirstTime = firstTime;
            this.SecondTime = secondTime;
            this.ThirdTime = thirdTime;
            // The tool gets its own list holding the caller's level items; lstPFLevelData must not
            // be null, since foreach over null throws.
            this.LstPFLevels.Clear();
            foreach (PFLevelData item in lstPFLevelData)
                this.LstPFLevels.Add(item);
            this.ToolType = Constants.ToolType.PitchFork;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;
            
            // The list is created only when still null. The given intervals are appended without
            // removing duplicates, and DrawnInterval is then added if absent. For example, a tool
            // drawn on "5" with intervals {"1"} ends with {"1", "5"}.
            if (this.IntervalsReplication == null) { this.IntervalsReplication = new List<string>(); }
            if (lstTRIntervals != null) { foreach (string temp in lstTRIntervals) { this.IntervalsReplication.Add(temp); } }
            if (!IntervalsReplication.Contains(this.DrawnInterval)) { this.IntervalsReplication.Add(this.DrawnInterval); }
            this.Visibility = visibility;
            this.ToolReplicationType = TRType;
            this.IsDisplayNameVisible = IsNameVisible;
            // Colour, style and thickness always come from the pitchfork's chart settings here;
            // the constructor takes no per-tool values for them.
            this.ToolColor = ChartSettings.Current.fibPitchforkColorStyle;
            this.Style = ChartSettings.Current.fibPitchforkDashStyle;
            this.Thickness = ChartSettings.Current.fibPitchforkThickness;
            // Inside the constructor the parameter names hide the public fields, so this copies
            // the argument into a fresh list; a null argument here throws, unlike PitchForkSeries
            // below.
            this.PitchForkLineSeries = new List<ChartLine>();
            foreach (ChartLine temp in PitchForkLineSeries) { this.PitchForkLineSeries.Add(temp); }            
            // The argument is stored itself, not copied, so later changes by the caller show in
            // this tool; a null argument leaves the empty list from the field initializer.
            if (PitchForkSeries != null) { this.PitchForkSeries = PitchForkSeries; }
            this.PfLevelOpacity = PfLevelOpacity;
            this.IsPFLevelBackgroundVisible = IsPFLevelBackgroundVisible;
            // The GraphName argument must not be null. Only for graph "3-3" is the drawn graph
            // recorded and SpecificIntervalsReplication set to the very same list object as
            // IntervalsReplication, so an edit to either is seen through both.
            if (GraphName.Equals("3-3"))
            {
                this.OriginallyDrawnGraphName = this.GraphName;
                this.SpecificIntervalsReplication = this.IntervalsReplication;
            }            
        }

        public List<PFLevelData> LstPFLevels { get { return lstPFLevels; } set { lstPFLevels = value; } }
        public bool PFExtension
        {
            get { return Extension; }
            set {Extension = value; }
        }
        public bool IsPFLevelBackgroundVisible
        {
            get { return isPFLevelBackgroundVisible; }
            set { isPFLevelBackgroundVisible = value; }
        }
        public float PfLevelOpacity
        {
            get { return pfLevelOpacity; }
            set { pfLevelOpacity = value; }
        }

        public bool Snap2Price
        {
            get { return snap2Price; }
            set { snap2Price = value; }
        }
        /// <summary>
        /// True only when the collection exists and contains at least one uncancelled alert whose
        /// Symbol is "LTP"; it never creates the collection.
        /// </summary>
        public bool IsAlertSet
        { 
            get 
            {
                return (alerts != null && alerts.Count(obj => obj.Symbol == "LTP" &&  !obj.IsCancelled) > 0); 
            }
        }
        /// <summary>
        /// The collection is created on demand. A cancelled alert is always appended. An
        /// uncancelled one is added only if no alert in the list has the same Symbol, whether that
        /// one is cancelled or not. Example: with a cancelled "LTP" alert stored, adding a new
        /// active "LTP" alert leaves the list unchanged.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if(alerts==null) alerts= new ObservableCollectionEx<AlertList>();
            if (!alert.IsCancelled)
            {
                if (alerts.Where(a => a.Symbol == alert.Symbol).Count() == 0)
                    alerts.Add(alert);
            }
            else
            {
                alerts.Add(alert);
            }
        }

        /// <summary>
        /// Never returns null, since the getter creates the collection when missing; callers
        /// receive the live collection, not a copy.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get 
            {
                if (alerts == null) alerts = new ObservableCollectionEx<AlertList>();
                return alerts; 
            }
        }
        /// <summary>
        /// The constructor sets all three anchors; ToString reports their indices, dates and times
        /// but not their prices.
        /// </summary>
        public int Firstindex
        {
            get { return firstindex; }
            set { firstindex = value; }
        }
        public int Secondindex
        {
            get { return secondindex; }
            set { secondindex = value; }
        }
        public int Thirdindex
        {
            get { return thirdindex; }
            set { thirdindex = value; }
        }
        public float FirstPrice
        {
            get { return firstprice; }
            set { firstprice = value; }
        }
        public float SecondPrice
        {
            get { return secondprice; }
            set { secondprice = value; }
        }
        public float ThirdPrice
        {
            get { return thirdprice; }
            set { thirdprice = value; }
        }        
        public string FirstDate
        {
            get { return firstDate; }
            set { firstDate = value; }
        }
        public string SecondDate
        {
            get { return secondDate; }
            set { secondDate = value; }
        }
        public string ThirdDate
        {
            get { return thirdDate; }
            set { thirdDate = value; }
        }
        public string FirstTime
        {
            get { return firstTime; }
            set { firstTime = value; }
        }
        public string SecondTime
        {
            get { return secondTime; }
            set { secondTime = value; }
        }
        public string ThirdTime
        {
            get { return thirdTime; }
            set { thirdTime = value; }
        }
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Constants.ToolType ToolType { get; set; }
        public long DrawnDate { get; set; }
        public string DrawnInterval { get; set; }
        public string GraphName
        {
            get
            {
                return graphName;
            }

            set
            {
                graphName = value;
            }
        }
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
        public bool IsTRApplyToAlreadyDrawn { get; set; }
        public string ToolReplicationType { get; set; }
        /// <summary>
        /// Set by the constructor only for graph "3-3", where it is the same list as
        /// IntervalsReplication; otherwise it keeps whatever value it already has.
        /// </summary>
        public List<string> SpecificIntervalsReplication { get; set; }
        public bool IsDisplayNameVisible { get; set; }
        public int RenkoStartIndex { get; set; }
        public int RenkoEndIndex { get; set; }
        public int RenkoMidIndex { get; set; }
        /// <summary>
        /// Assigned by the constructor only when the graph is "3-3".
        /// </summary>
        public string OriginallyDrawnGraphName { get; set; }
        /// <summary>
        /// None of the mouse points, modification flags or Renko indices below are set by the
        /// constructor or used elsewhere in this class.
        /// </summary>
        public Point FirstMouseDownPoint { get; set; }
        public Point SecondMouseDownPoint { get; set; }
        public Point ThirdMouseDownPoint { get; set; }
        public bool IsFirstIndexModified { get; set; }
        public bool IsSecondIndexModified { get; set; }
        public bool IsThirdIndexModified { get; set; }
        public bool IsFirstBoundModified { get; set; }
        public bool IsSecondBoundModified { get; set; }
        
        /// <summary>
        /// Returns a copy of this tool with its own alert, level, series and interval lists; the
        /// items in them are shared with the original. A specific-interval list that is the
        /// interval list itself (graph "3-3") stays the same list in the copy.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field as is, so without the steps below the copy and
            // the original would share each list.
            PitchFork copy = (PitchFork)this.MemberwiseClone();
            // Each list is rebuilt only when present; a null list stays null in the copy, as
            // MemberwiseClone already copied it.
            if (alerts != null) copy.alerts = new ObservableCollectionEx<AlertList>(alerts);
            if (lstPFLevels != null) copy.lstPFLevels = new List<PFLevelData>(lstPFLevels);
            if (PitchForkSeries != null) copy.PitchForkSeries = new List<float>(PitchForkSeries);
            if (PitchForkLineSeries != null) copy.PitchForkLineSeries = new List<ChartLine>(PitchForkLineSeries);
            if (IntervalsReplication != null) copy.IntervalsReplication = new List<string>(IntervalsReplication);
            // Example: on graph "3-3" both interval properties refer to one list, so the copy
            // points SpecificIntervalsReplication at its own new IntervalsReplication and keeps
            // that link instead of creating two unrelated lists.
            if (SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = SpecificIntervalsReplication == IntervalsReplication
                    ? copy.IntervalsReplication : new List<string>(SpecificIntervalsReplication);
            return copy;
        }
        

        /// <summary>
        /// Null strings concatenate as empty text, so unset dates or times give "firstDate=" and
        /// similar, for example "PitchFork,drawnDate=0,thickness=1,...".
        /// </summary>
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder();
            // The Append calls run in order, so if one throws, the error is logged through
            // GeneralEvents and the text appended before it is still returned at the end.
            try
            {
                msg.Append("PitchFork,drawnDate=" + DrawnDate)
                    .Append(",thickness=" + Thickness)
                    .Append(",drawnInterval=" + DrawnInterval)
                    .Append(",scripCode=" + ScripCode)
                    .Append(",firstDate=" + FirstDate)
                    .Append(",firstTime=" + FirstTime)
                    .Append(",firstIndex=" + Firstindex)
                    .Append(",secondDate=" + SecondDate)
                    .Append(",secondTime=" + SecondTime)
                    .Append(",secondIndex=" + Secondindex)
                    .Append(",thirdDate=" + ThirdDate)
                    .Append(",thirdTime=" + ThirdTime)
                    .Append(",thirdIndex=" + Thirdindex);
            }
            catch (Exception ex) { GeneralEvents.Reference.Log(this, "Error in PitchFork.ToString():" + ex.ToString()); }
            return msg.ToString();
        }
    }
    #endregion
}
