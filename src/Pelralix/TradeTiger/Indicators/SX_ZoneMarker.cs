/*
 * Describes a price zone and provides a chart study whose five on/off switches are stored twice:
 * in their own fields and in a Parameters bag under string keys. ZoneDetails is a serializable
 * record of one zone, holding independent flags, start and end date and time, start and end price,
 * and a type label. In XLTZoneMarker, each switch's property setter writes both the field and the
 * bag, and ValidateParamter copies the bag's values back into the fields. The graph data and the
 * indexed results are not serialized, while the other result maps and the bag are.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Holds one zone with no behaviour of its own, so all logic about what a zone means lives in
    /// whatever fills these properties; every member is a plain field-backed accessor.
    /// </summary>
    [Serializable]
    public class ZoneDetails : ITZITools
    {
        #region Variables
        /// <summary>
        /// The eleven flags are independent booleans that default to false, and nothing here stops,
        /// for example, both a strong and a sluggish drop start from being true at once.
        /// </summary>
        private bool isStrongDropStart;
        private bool isSluggishDropStart;
        private bool isStrongRallyStart;
        private bool isStrongZone;
        private bool isTestedZone;
        private bool isSluggishRallyStart;
        private bool isStrongDropEnd;
        private bool isSluggishDropEnd;
        private bool isStrongRallyEnd;
        private bool isSluggishRallyEnd;
        private bool isFollowThroghZone;

        /// <summary>
        /// Date and time are separate long values that default to 0, and the class does not check
        /// that the end comes after the start or that the end price relates to the start price.
        /// </summary>
        private long startDate;
        private long startTime;
        private long endDate;
        private long endTime;
        private float startPrice;
        private float endPrice;
        /// <summary>
        /// Stays null until set, so readers of ZoneType must handle a zone whose type was never
        /// assigned.
        /// </summary>
        private string zoneType;        
        #endregion

        #region Constructor
        public ZoneDetails()
        {
        }
        #endregion

        #region Properties

        public bool IsStrongDropStart
        {
            get { return isStrongDropStart; }
            set { isStrongDropStart = value; }
        }
        public bool IsSluggishDropStart
        {
            get { return isSluggishDropStart; }
            set { isSluggishDropStart = value; }
        }
        public bool IsStrongRallyStart
        {
            get { return isStrongRallyStart; }
            set { isStrongRallyStart = value; }
        }
        public bool IsStrongZone
        {
            get { return isStrongZone; }
            set { isStrongZone = value; }
        }
        public bool IsTestedZone
        {
            get { return isTestedZone; }
            set { isTestedZone = value; }
        }
        public bool IsSluggishRallyStart
        {
            get { return isSluggishRallyStart; }
            set { isSluggishRallyStart = value; }
        }
        public bool IsStrongDropEnd
        {
            get { return isStrongDropEnd; }
            set { isStrongDropEnd = value; }
        }
        public bool IsSluggishDropEnd
        {
            get { return isSluggishDropEnd; }
            set { isSluggishDropEnd = value; }
        }
        public bool IsStrongRallyEnd
        {
            get { return isStrongRallyEnd; }
            set { isStrongRallyEnd = value; }
        }
        public bool IsSluggishRallyEnd
        {
            get { return isSluggishRallyEnd; }
            set { isSluggishRallyEnd = value; }
        }
        public bool IsFollowThroghZone
        {
            get { return isFollowThroghZone; }
            set { isFollowThroghZone = value; }
        }


        public long StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        public long StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        public long EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
        public long EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        public float StartPrice
        {
            get { return startPrice; }
            set { startPrice = value; }
        }
        public float EndPrice
        {
            get { return endPrice; }
            set { endPrice = value; }
        }
        public string ZoneType
        {
            get { return zoneType; }
            set { zoneType = value; }
        }
        #endregion
    }


    /// <summary>
    /// A study drawn on the chart that currently keeps only settings and result containers; members
    /// that return no value and have nothing to do throw NotSupportedException, so hosts must not
    /// read them.
    /// </summary>
    [Serializable]
    public class XLTZoneMarker : IStudy
    {
        #region Variables
        /// <summary>
        /// These initializers only set the fields, not the Parameters bag, so until each property
        /// setter runs the bag need not hold these keys.
        /// </summary>
        private bool isOE1 = true;
        private bool isOE2 = true;
        private bool isOE3 = true;
        private bool isOE4 = true;
        private bool isConditionNameVisible = true;

        private string displayname;
        /// <summary>
        /// Because data is marked NonSerialized, it is null after binary deserialization, since no
        /// constructor or initializer runs then; this also holds for indexedResultData below.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> data;
        /// <summary>
        /// Unlike the indexed map, resultData and lastResultData survive serialization, keyed by a
        /// string with a list of results per key.
        /// </summary>
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> indexedResultData;
        private Dictionary<string, List<ResultData>> lastResultData;
        private Parameters param;        
        #endregion

        #region Constructor
        public XLTZoneMarker()
        {
            Study = StudyType.XLTZoneAnalysis;
            displayname = "S&X_ZoneMarker";
            param = new Parameters();
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            // Assigns indexedResultData through the dicResultData property, since that property is
            // the only accessor for the field.
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            lastResultData = new Dictionary<string, List<ResultData>>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden from the property grid by Browsable(false), and it exposes the indexed results as
        /// an int-keyed map inside each string key.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.indexedResultData; }
            set { this.indexedResultData = value; }
        }

        [DisplayName("IsOE1")]
        [Description("Is OE1 Condition applied")]
        [Category("Parameters")]
        public bool IsOE1
        {
            get { return isOE1; }
            // Writing the field and the bag together keeps them equal, so a later ValidateParamter
            // call reads back the same value the user set.
            set
            {
                this.isOE1 = value;
                this.param.SetValue("IsOE1", value);
            }
        }

        [DisplayName("IsOE2")]
        [Description("Is OE2 Condition applied")]
        [Category("Parameters")]
        public bool IsOE2
        {
            get { return isOE2; }
            set
            {
                this.isOE2 = value;
                this.param.SetValue("IsOE2", value);
            }
        }

        [DisplayName("IsOE3")]
        [Description("Is OE3 Condition applied")]
        [Category("Parameters")]
        public bool IsOE3
        {
            get { return isOE3; }
            set
            {
                this.isOE3 = value;
                this.param.SetValue("IsOE3", value);
            }
        }

        [DisplayName("IsOE4")]
        [Description("Is OE4 Condition applied")]
        [Category("Parameters")]
        public bool IsOE4
        {
            get { return isOE4; }
            set
            {
                this.isOE4 = value;
                this.param.SetValue("IsOE4", value);
            }
        }

        [DisplayName("IsConditionNameVisible")]
        [Description("Is Condition Name Visible")]
        [Category("Parameters")]
        public bool IsConditionNameVisible
        {
            get { return isConditionNameVisible; }
            set
            {
                this.isConditionNameVisible = value;
                // This key starts with a lowercase i, unlike the other four, and it must stay
                // spelled exactly as ValidateParamter reads it, or that read fails.
                this.param.SetValue("isConditionNameVisible", value);
            }
        }



        /// <summary>
        /// Auto-property with no backing logic, hidden from the grid; it starts as null until a
        /// host assigns it.
        /// </summary>
        [Browsable(false)]
        public string StudyKey { get; set; }
        
        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get { return this.param; }
            set { this.param = value; }
        }

        [Browsable(false)]
        public DisplayType DisplayType
        {
            // Always OnChart, so the study is drawn over the price chart rather than in a separate
            // pane.
            get { return DisplayType.OnChart; }
        }

        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        public float MinValue
        {
            get { throw new NotSupportedException(); }
        }

        public float MaxValue
        {
            get { throw new NotSupportedException(); }
        }

        public string Input
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string ProcessKey
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }    
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers that change it change the
        /// study's own results.
        /// </summary>
        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return this.resultData; }
        }

        public Dictionary<string, List<ResultData>> LastResultData
        {
            get { return this.lastResultData; }
        }

        public StudyType Study
        {
            get;
            set;
        }

        public bool HasResultData
        {
            get { throw new NotSupportedException(); }
        }        
        #endregion

        #region Methods

        public void AddData(GraphDataItem data)
        { 
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        public void AddData(List<GraphDataItem> data = null)
        {
        }

        public float GetValueAt(string dateTime)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls all five switches from the bag into the fields, so after a Parameter replacement
        /// the fields match the new bag, and returns true.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                // The reads run in order, so if a later key fails, the switches read before it
                // keep their new values while the rest keep their old ones.
                isOE1 = (bool)this.param.GetValue("IsOE1");
                isOE2 = (bool)this.param.GetValue("IsOE2");
                isOE3 = (bool)this.param.GetValue("IsOE3");
                isOE4 = (bool)this.param.GetValue("IsOE4");
                isConditionNameVisible = (bool)this.param.GetValue("isConditionNameVisible");

                return true;
            }
            catch (Exception exception)
            {
                // Any exception from a read or a bool cast is logged with the method name and
                // turned into a false result instead of being rethrown.
                GeneralEvents.Reference.RaiseOnLogger(this, "XLTZoneMarker.ValidateParamter : " + exception.ToString());
                return false;
            }
        }

        public void Calculate()
        {
        }

        public void Calculate(bool lastData)
        {
        }

        public float LastValue(string key)
        {
            throw new NotSupportedException();
        }


        public void Plot()
        {
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // Yields the study enum's name, so with Study set to StudyType.XLTZoneAnalysis in
                // the constructor this returns "XLTZoneAnalysis".
                StringBuilder parameters = new StringBuilder();
                try
                {
                    parameters.Append(this.Study.ToString());
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "XLTZoneMarker.StudyName : " + exception.ToString());
                }
                // If ToString threw, the exception is logged and the empty builder gives back an
                // empty string, so callers always get a non-null name.
                return parameters.ToString();
            }
        }

        public string ErrorLog
        {
            get { throw new NotSupportedException(); }
        }

        public void ClearResultData()
        {
        }

        public float NthPrevious(string key, int value)
        {
            throw new NotSupportedException();
        }

        public bool IsProcessKey(string key)
        {
            throw new NotSupportedException();
        }

        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            throw new NotSupportedException();
        }

        #endregion        
    }
}
