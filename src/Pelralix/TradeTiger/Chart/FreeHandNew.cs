/*
 * Holds a freehand chart drawing as an ordered list of FreeHandPoints. Alongside the points it
 * keeps start and end index, price, date, time and record values, colors, opacities and the
 * tool-replication settings shared with the other chart tools. The full constructor copies every
 * setting in and builds the replication interval list so that it contains the drawn interval; the
 * parameterless constructor leaves all of that to the caller or a deserializer. Alerts live in a
 * collection that IsAlertSet, AddAlert and Alerts each recreate or guard when it is null. Clone
 * gives the copy its own lists while sharing the point and alert objects, and ToString summarises
 * the tool and each point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Serializable lets the drawing be persisted; fields marked NonSerialized below are left out
    /// of that.
    /// </summary>
    [Serializable]
	public class FreeHandNew : Indicator, ITradeAlertNew, ITool, ICloneable
	{
	
		#region Member variables and Properties
        int startindex;
        /// <summary>
        /// Category groups RightEnd under a heading in a PropertyGrid; LeftEnd and the color,
        /// opacity and visibility properties carry no Category attribute and appear ungrouped.
        /// </summary>
        [Category("[Properties]")]
        public String RightEnd
        {
            get { return rightEnd; }
            set { rightEnd = value; }
        }
        String rightEnd = "[:-)]";

        public String LeftEnd
        {
            get { return leftEnd; }
            set { leftEnd = value; }
        }
        String leftEnd = "[:-(]";

        /// <summary>
        /// Public field with the drawn points in order; the full constructor puts a new list here,
        /// so later changes to the caller's list do not reach this tool, though the FreeHandPoints
        /// objects themselves are shared.
        /// </summary>
        public List<FreeHandPoints> LstPoint = new List<FreeHandPoints>();

        /// <summary>
        /// Browsable(false) hides these index, price, date, time and record values from a
        /// PropertyGrid; they are set only through code.
        /// </summary>
        [Browsable(false)]
		public int Startindex
		{
			get { return startindex; }
			set { startindex = value; }
		}

		int endindex;
        [Browsable(false)]
		public int Endindex
		{
			get { return endindex; }
			set { endindex = value; }
		}

        [Browsable(false)]
		public float StartPrice { get; set; }
        float endPrice;
        [Browsable(false)]
		public float EndPrice
		{
			get { return endPrice; }
			set { endPrice = value; }
		}

        [Browsable(false)]
		public string StartDate { 
        get{return startDate;} set{startDate=value;}}
        public string startDate;
        [Browsable(false)]
		public string EndDate { get; set; }

        [Browsable(false)]
		public string StartTime {
        get{return startTime;} set{startTime=value;}}
        public string startTime;
        [Browsable(false)]
		public string EndTime {
        get{return endTime;} set{endTime=value;}}
        public string endTime;
        
        int startRecord;
        [Browsable(false)]
        public int StartRecord
        {
            get { return startRecord; }
            set { startRecord = value; }
        }

        int endRecord;
        /// <summary>
        /// ymi and yma back Ymin and Ymax; neither constructor sets them, so they stay 0 until a
        /// caller assigns them.
        /// </summary>
        int ymi;
        int yma;
        [Browsable(false)]
        public int EndRecord
        {
            get { return endRecord; }
            set { endRecord = value; }
        }


        [Browsable(false)]
        public int Ymin
        {
            get
            {
                return ymi;
            }
            set
            {
                ymi = value;
            }
        }

        [Browsable(false)]
        public int Ymax
        {
            get
            {
                return yma;
            }
            set
            {
                yma = value;
            }
        }

        float tickspace;
        public float Tickspace
        {
            get
            {
                return tickspace;
            }
            set
            {
                tickspace = value;
            }
        }

        /// <summary>
        /// Not serialized, and field initializers do not run during deserialization, so after
        /// loading this field is null; that is why IsAlertSet, AddAlert and Alerts each check for
        /// null first.
        /// </summary>
        [NonSerialized]
        ObservableCollectionEx<AlertList> _Alerts = new ObservableCollectionEx<AlertList>();

        
        /// <summary>
        /// The background color comes from the constructor's freeHanColor, the foreground color
        /// from freeHanForeColor.
        /// </summary>
        Color _graphFreeHandLineBackgroundColor;

        public Color GraphFreeHandLineBackgroundColor
        {
            get { return _graphFreeHandLineBackgroundColor; }
            set { _graphFreeHandLineBackgroundColor = value;}
        }

        Color _graphFreeHandLineForegroundColor;

        
        public Color GraphFreeHandLineForegroundColor
        {
            get { return _graphFreeHandLineForegroundColor; }
            set { _graphFreeHandLineForegroundColor = value; }
        }


        float _graphFreeHandBackgroundopacity;
        public float GraphFreeHandBackgroundopacity
        {
            get { return _graphFreeHandBackgroundopacity; }
            set { _graphFreeHandBackgroundopacity = value; }
        }
        float _graphFreeHandForegroundopacity;
        public float GraphFreeHandForegroundopacity
        {
            get { return _graphFreeHandForegroundopacity; }
            set { _graphFreeHandForegroundopacity = value; }
        }
        bool _IsFreeHandToolBackgroundVisible;
        public bool IsFreeHandToolBackgroundVisible
        {
            get { return _IsFreeHandToolBackgroundVisible; }
            set { _IsFreeHandToolBackgroundVisible = value; }
        }

        public float ratio;

		#endregion Member variables and Properties
    
		/// <summary>
		/// Copies every argument onto the tool; Tickspace, ratio, the opacities and the background
		/// flag are stored as given, with no range checks. GraphName and LstPoint must be non-null,
		/// because GraphName.Contains and the foreach over LstPoint dereference them.
		/// </summary>
		public FreeHandNew(string name, 
			long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate, string TRType, List<string> lstTRIntervals, 
			bool visibility,
			int startindex,float startPrice,int endindex,float endPrice ,
			string GraphName,Color freeHanForeColor,Color freeHanColor,
			String startDate, string endDate, String startTime, string endTime,
			DashStyle freeHanLineStyle, float freeHanLineThickness, bool IsNameVisible,string RightEnd,string LeftEnd,List<FreeHandPoints> LstPoint,int sr,int er,
            float startY,float endY, float Tickspace,float ratio, float FHBackOpacity, float FHForeGroundOpacity, bool IsFreeHandToolBackgroundVisible)
		{
			this.Name = name;
			this.startindex = startindex;
			this.StartPrice = startPrice;
			this.endindex = endindex;
			this.endPrice = endPrice;
            this.GraphName = GraphName;
            this.ToolType = Constants.ToolType.FreeHand;
            this.startDate = startDate;
			this.EndDate = endDate;
			this.startTime = startTime;
			this.endTime = endTime;

			this.Style = freeHanLineStyle;
			this.Thickness = freeHanLineThickness;
            this.ToolColor = freeHanColor;
			this.DrawnDate = drawnDate;
			this.DrawnInterval = drawnInterval;

            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;
            // IntervalsReplication is still null on a newly constructed object, so a new list is
            // created here. The passed intervals are appended in order, duplicates included, and
            // the drawn interval is added if missing. Example: lstTRIntervals {"1m","5m"} with
            // drawnInterval "15m" gives {"1m","5m","15m"}; with drawnInterval "5m" the list stays
            // {"1m","5m"}.
            if (IntervalsReplication == null)
            {
                IntervalsReplication = new List<string>();
            }
            if (lstTRIntervals != null)
            {
                foreach (string strInterval in lstTRIntervals)
                {
                    IntervalsReplication.Add(strInterval);
                }
            }
            if (!IntervalsReplication.Contains(this.DrawnInterval))
            {
                IntervalsReplication.Add(this.DrawnInterval);
            }
			this.Visibility = visibility;
            this.ToolReplicationType = TRType;
            this.IsDisplayNameVisible = IsNameVisible;
            // The Renko indexes take the start and end records passed in as sr and er.
            if (GraphName.Contains("Renko"))
            {
                // Reads sr and er directly, since StartRecord and EndRecord are set further down.
                this.RenkoStartIndex = sr;
                this.RenkoEndIndex = er;
            }
            // The parameters share the property names, so this. is needed to reach the properties.
            this.RightEnd = RightEnd;
            this.LeftEnd = LeftEnd;
            this.StartRecord = sr;
            this.EndRecord = er;
            this.Tickspace = Tickspace;
            this.ratio = ratio;
            // Background color reuses freeHanColor, the same value already given to ToolColor.
            _graphFreeHandLineBackgroundColor = freeHanColor;
            _graphFreeHandLineForegroundColor=freeHanForeColor;
            _graphFreeHandBackgroundopacity = FHBackOpacity;
            _graphFreeHandForegroundopacity = FHForeGroundOpacity;
            _IsFreeHandToolBackgroundVisible = IsFreeHandToolBackgroundVisible;

            // Replaces the list made by the field initializer, then copies the points across in
            // their original order.
            this.LstPoint = new List<FreeHandPoints>();
            foreach (var item in LstPoint)
                this.LstPoint.Add(item);



		}

		/// <summary>
		/// Leaves IntervalsReplication null and every other value at its default; only LstPoint and
		/// _Alerts get empty collections, from their field initializers.
		/// </summary>
		public FreeHandNew()
		{
		}

        /// <summary>
        /// True only when at least one alert has a DateTime other than "NA" and has not been
        /// notified. For example, one alert with DateTime "NA" plus one already notified gives
        /// false; adding a dated, unnotified alert makes it true.
        /// </summary>
        public bool IsAlertSet
        {
            get
            {
                if (this._Alerts == null)
                    return false;
                if (this._Alerts.Count(a => (a.DateTime != "NA" && a.IsAlertNotified == false)) <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// An alert whose ID matches one already held is ignored, so adding the same ID twice keeps
        /// only the first entry.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (this._Alerts == null)
            {
                this._Alerts = new ObservableCollectionEx<AlertList>();
            }

            if (alert != null)
            {
                if (_Alerts.Where(a => a.ID == alert.ID).Count() == 0)
                    this._Alerts.Add(alert);
            }
            else
            {
                this._Alerts.Add(alert);
            }
        }

        /// <summary>
        /// Never returns null: the collection is recreated on first access after deserialization.
        /// Callers get the live collection, so changes made through it change this tool's alerts.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (this._Alerts == null)
                {
                    this._Alerts = new ObservableCollectionEx<AlertList>();
                }
                return this._Alerts;
            }
        }

        #region IGraphTool Members

        /// <summary>
        /// Shared tool-interface members; plain auto-properties with no validation, filled by the
        /// constructor or by callers.
        /// </summary>
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Constants.ToolType ToolType { get; set; }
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
        public bool IsTRApplyToAlreadyDrawn { get; set; }
        public string ToolReplicationType { get; set; }
        public List<string> SpecificIntervalsReplication { get; set; }
        public bool IsDisplayNameVisible { get; set; }
        public int RenkoStartIndex { get; set; }
        public int RenkoEndIndex { get; set; }
        public string OriginallyDrawnGraphName { get; set; }

        #endregion
        #region for boundry modifications
        /// <summary>
        /// Mouse positions and flags for editing the drawing's boundaries; this class only stores
        /// them and never reads or sets them itself.
        /// </summary>
        public Point FirstMouseDownPoint { get; set; }
        public Point SecondMouseDownPoint { get; set; }
        public Point ThirdMouseDownPoint { get; set; }
        public bool IsFirstIndexModified { get; set; }
        public bool IsSecondIndexModified { get; set; }
        public bool IsThirdIndexModified { get; set; }
        public bool IsFirstBoundModified { get; set; }
        public bool IsSecondBoundModified { get; set; }
        #endregion
        #region ToString
        /// <summary>
        /// Builds a one-line summary: tool type, Name, DrawnInterval and Name again, then one
        /// bracketed entry per point with its start date and time and its Price. If anything
        /// throws, the error goes to CriticalErrors and the text built so far is returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                strBuilder.Append("ToolName=" + this.ToolType);
                strBuilder.Append(" ,Id=" + this.Name);
                strBuilder.Append(" ,DrawnDate=" + this.DrawnInterval);
                strBuilder.Append(" ,Name=" + this.Name);
                int count = 0;
                foreach (FreeHandPoints firstPointY in this.LstPoint)
                {
                    // Post-increment numbers the points from 0, so three points are tagged 0, 1
                    // and 2.
                    strBuilder.Append(" ,FreeHandPointNo[" + count++);
                    strBuilder.Append(" ,StartDateTime=" + firstPointY.FHPStartDate + " " + firstPointY.FHPStartTime);
                    strBuilder.Append(" ,DrawnInterval=" + this.DrawnInterval);
                    strBuilder.Append(" ,ValueBasedOnY=" + firstPointY.Price);
                    strBuilder.Append("]");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CriticalErrors(this, "Error: " + ex.ToString());
            }
            return strBuilder.ToString();
        }
        #endregion
        public string Mode { get;set; }
        #region ICloneable Members

        /// <summary>
        /// Returns a copy with its own point, alert and interval lists; the points and alerts in
        /// them are shared with the original.
        /// </summary>
        public object Clone()
        {
            // Strings and structs such as Color and Point need no extra copy; only the collections
            // are replaced below.
            FreeHandNew copy = (FreeHandNew)this.MemberwiseClone();
            if (this.LstPoint != null)
                copy.LstPoint = new List<FreeHandPoints>(this.LstPoint);
            if (this.IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<string>(this.SpecificIntervalsReplication);
            // _Alerts may be null after deserialization; the copy then keeps null as well, and its
            // Alerts getter creates a fresh collection on first use.
            if (this._Alerts != null)
                copy._Alerts = new ObservableCollectionEx<AlertList>(this._Alerts);
            return copy;
        }

        #endregion
    }
}
