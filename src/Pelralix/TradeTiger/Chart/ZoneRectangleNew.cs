/*
 * Represents a serializable rectangular zone drawn on a chart, holding its corner indices, prices,
 * dates and times, a second set of drag-line coordinates, extension flags, border styling,
 * replication intervals and a list of alerts. The constructors copy their arguments into
 * properties, and the type string decides whether the zone becomes a ZOMEN or a MENDZ tool and
 * which snap flag it sets. SetDisplayname and ToString turn the stored fields into text. Equals
 * and GetHashCode identify a zone by its dates, times, drawn interval and prices rounded to two
 * decimals. Clone gives the copy its own collections, and the non-serialized alert collection is
 * recreated on demand.
 */
namespace Pelralix.TradeTiger.Chart
{
    #region Namespace

    using System;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Global;
    using System.Linq;

    #endregion Namespace

    [Serializable]
    public partial class ZoneRectangleNew : Indicator, ITradeAlertNew, ITool, ICloneable
    {
        public System.Drawing.Rectangle recZoneCaption;
        private bool zoneRightExtn = false;
        public long VerticalLineDate = 0;
        private bool isOE1Satisfied = false, isOE2Satisfied = false, isOE3Satisfied = false, isOE4Satisfied = false;
        private string name;

        #region Constructors

        /// <summary>
        /// Leaves every property at its default, so IntervalsReplication and
        /// SpecificIntervalsReplication stay null until assigned, while _alerts is still created by
        /// its field initializer.
        /// </summary>
        public ZoneRectangleNew()
        {
        }

        /// <summary>
        /// Copies geometry, styling and drag-line coordinates only, leaving Name, DrawnInterval,
        /// DrawnDate, ZoneType, Mode and IntervalsReplication unset. The type argument must not be
        /// null, because type.Equals is called on it.
        /// </summary>
        public ZoneRectangleNew(int startindex, int endindex, float startPrice, float endPrice, String type, String dataType, string interval, float height, float width, string startTime, string endTime, string startDate, string endDate, float zoneOpacity, bool zoneRightExtn, System.Drawing.Color ToolColor, DashStyle dzDashstyle, float dzBorderThickness, System.Drawing.Color dzBorderColor, bool withBorder, bool isDzLeftExtended, bool snap2Price, int dStartIndex, int dEndIndex, float dStartPrice, float dEndPrice, string dStartDate, string dEndDate, string dStartTime, string dEndTime, bool IsRightExtnLimitSet = false, string rightExtnLimitDate = "0", string rightExtnLimitTime = "0")
        {
            Startindex = startindex;
            Endindex = endindex;
            StartPrice = startPrice;
            EndPrice = endPrice;
            Type = type;
            Interval = interval;
            DataType = dataType;
            Height = height;
            Width = width;
            StartDate = startDate;
            EndDate = endDate;
            StartTime = startTime;
            EndTime = endTime;
            this.ToolColor = ToolColor;
            ZoneOpacity = zoneOpacity;
            ZoneRightExtn = zoneRightExtn;
            this.Style = dzDashstyle;
            this.Thickness = dzBorderThickness;
            this.ZBorderColor = dzBorderColor;
            this.WithBorder = withBorder;
            this.ZoneLeftExtn = isDzLeftExtended;
            ZoneRightExtn = zoneRightExtn;
            this.RightExtnLimitDate = rightExtnLimitDate;
            this.RightExtnLimitTime = rightExtnLimitTime;
            this.IsRightExtnLimitSet = IsRightExtnLimitSet;
            // Any type string other than Constants.ZONERECTANGLE falls into the MENDZ branch, so
            // the snap2Price argument lands in exactly one of SZSnap2Price or DZSnap2Price and the
            // other flag keeps its previous value.
            if (type.Equals(Constants.ZONERECTANGLE))
            {
                // Assigns the same value to both the ToolType property and the toolType field.
                ToolType = toolType = Constants.ToolType.ZOMEN;
                this.SZSnap2Price = snap2Price;
            }
            else
            {
                ToolType = toolType = Constants.ToolType.MENDZ;
                toolType = Constants.ToolType.MENDZ;
                this.DZSnap2Price = snap2Price;
            }

            this.DragLineStartIndex = dStartIndex;
            this.DragLineEndIndex = dEndIndex;
            this.DragLineStartPrice = dStartPrice;
            this.DragLineEndPrice = dEndPrice;
            this.DragLineStartDate = dStartDate;
            this.DragLineEndDate = dEndDate;
            this.DragLineStartTime = dStartTime;
            this.DragLineEndTime = dEndTime;
        }

        /// <summary>
        /// Does everything the shorter constructor does and also sets identity, replication,
        /// visibility, mentor and mode data. When the caller gives no right-extension limit, the
        /// date and time are stored as the string "0".
        /// </summary>
        public ZoneRectangleNew(string name, long drawnDate, string drawnInterval, string DisplayName, bool IsToolRplicate, string TRType, List<string> lstTRIntervals, bool visibility,int startindex, int endindex, float startPrice, float endPrice, String type, String dataType, string interval, float height, float width, string startTime, string endTime, string startDate, string endDate, float zoneOpacity, bool zoneRightExtn, System.Drawing.Color ToolColor, DashStyle dzDashstyle, float dzBorderThickness, System.Drawing.Color dzBorderColor, bool withBorder, bool isDzLeftExtended, bool snap2Price, int dStartIndex, int dEndIndex, float dStartPrice, float dEndPrice, string dStartDate, string dEndDate, string dStartTime, string dEndTime, string Mode, bool IsRightExtnLimitSet = false, string rightExtnLimitDate = "0", string rightExtnLimitTime = "0", bool IsMentTool = false)
        {
            Startindex = startindex;
            Endindex = endindex;
            StartPrice = startPrice;
            EndPrice = endPrice;
            Type = type;
            Interval = interval;
            DataType = dataType;
            Height = height;
            Width = width;
            StartDate = startDate;
            EndDate = endDate;
            StartTime = startTime;
            EndTime = endTime;
            this.ToolColor = ToolColor;
            ZoneOpacity = zoneOpacity;
            ZoneRightExtn = zoneRightExtn;
            this.Style = dzDashstyle;
            this.Thickness = dzBorderThickness;
            this.ZBorderColor = dzBorderColor;
            this.WithBorder = withBorder;
            this.ZoneLeftExtn = isDzLeftExtended;
            ZoneRightExtn = zoneRightExtn;
            this.RightExtnLimitDate = rightExtnLimitDate;
            this.RightExtnLimitTime = rightExtnLimitTime;
            this.IsRightExtnLimitSet = IsRightExtnLimitSet;

            // ZoneType receives the raw type string in both branches, so it keeps the exact value
            // passed in, whichever tool type is chosen.
            if (type.Equals(Constants.ZONERECTANGLE))
            {
                ToolType = toolType = Constants.ToolType.ZOMEN;
                this.SZSnap2Price = snap2Price;
                ZoneType = type;
            }
            else
            {
                ToolType = toolType = Constants.ToolType.MENDZ;
                this.DZSnap2Price = snap2Price;
                ZoneType = type;
            }

            this.DragLineStartIndex = dStartIndex;
            this.DragLineEndIndex = dEndIndex;
            this.DragLineStartPrice = dStartPrice;
            this.DragLineEndPrice = dEndPrice;
            this.DragLineStartDate = dStartDate;
            this.DragLineEndDate = dEndDate;
            this.DragLineStartTime = dStartTime;
            this.DragLineEndTime = dEndTime;

            this.Name = name;
            this.DrawnDate = drawnDate;
            this.DrawnInterval = drawnInterval;
            this.DisplayName = DisplayName;
            this.IsToolReplicate = IsToolRplicate;

            // For replicating the tools on all graphs.
            if (this.IntervalsReplication == null)
                this.IntervalsReplication = new List<string>();

            // The drawn interval is always the first entry. Intervals from lstTRIntervals are
            // appended after it, skipping the drawn interval so it does not appear twice.
            if (!this.IntervalsReplication.Contains(this.DrawnInterval))
                this.IntervalsReplication.Add(this.DrawnInterval);

            // With DrawnInterval "5" and lstTRIntervals ["1", "5", "15"], the result is
            // IntervalsReplication ["5", "1", "15"]. Repeats in lstTRIntervals of any interval
            // other than the drawn one are kept, and the ordinal, case-sensitive string.Equals
            // treats differently written intervals as distinct.
            if (lstTRIntervals != null)
            {
                foreach (var interval1 in lstTRIntervals)
                {
                    if (!string.Equals(interval1, this.DrawnInterval))
                        this.IntervalsReplication.Add(interval1);
                }
            }
            else
            {
                // This rebuilds only the local parameter from IntervalsReplication, and nothing
                // after this block reads lstTRIntervals.
                lstTRIntervals = new List<string>();
                foreach (var interval1 in this.IntervalsReplication)
                {
                    lstTRIntervals.Add(interval1);
                }
            }

            this.Visibility = visibility;
            this.ToolReplicationType = TRType;
            this.IsMentorTool = IsMentTool;
            this.Mode = Mode;

            // With no data type, High and Low are taken straight from StartPrice and EndPrice
            // without ordering them, so High ends up below Low whenever the zone was given a lower
            // start price.
            if (string.IsNullOrEmpty(this.DataType))
            {
                this.High = this.StartPrice;
                this.Low = EndPrice;
            }
        }

        #endregion Constructors

        #region Public Variables


        public float Height { get; set; }
        public float Width { get; set; }
        /// <summary>
        /// The constructors store "0" here when no right-extension limit is supplied, and
        /// IsRightExtnLimitSet then defaults to false.
        /// </summary>
        public string RightExtnLimitDate { get; set; }
        public string RightExtnLimitTime { get; set; }
        public bool IsRightExtnLimitSet { get; set; }

        public float DragLineEndPrice { get; set; }
        public float DragLineStartPrice { get; set; }
        public string DragLineEndTime { get; set; }
        public string DragLineStartTime { get; set; }
        public string DragLineEndDate { get; set; }
        public string DragLineStartDate { get; set; }

        public int DragLineStartIndex { get; set; }
        public int DragLineEndIndex { get; set; }

        public bool IsIndexSwaped { get; set; }
        public bool SZSnap2Price { get; set; }
        public bool DZSnap2Price { get; set; }
        public bool IsMentorTool { get; set; }

        public string ZoneType { get; set; }

        public System.Drawing.Color ZBorderColor { get; set; }

        public bool WithBorder { get; set; }

        public float ZoneOpacity { get; set; }

        public bool ZoneRightExtn
        {
            get
            {
                return zoneRightExtn;
            }
            set
            {
                zoneRightExtn = value;
            }
        }

        public bool ZoneLeftExtn { get; set; }

        public string DataType { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public int Startindex { get; set; }

        public int Endindex { get; set; }

        public float StartPrice { get; set; }

        public float EndPrice { get; set; }

        public string Type { get; set; }

        public string Interval { get; set; }

        public bool IsTRApplyToAlreadyDrawn { get; set; }

        private string colorCode = string.Empty;

        public string ColorCode
        {
            get { return colorCode; }
            set { colorCode = value; }
        }

        private string drawnInterval = string.Empty;

        public bool IsOE1Satisfied
        {
            get
            {
                return isOE1Satisfied;
            }
            set
            {
                isOE1Satisfied = value;
            }
        }

        public bool IsOE2Satisfied
        {
            get
            {
                return isOE2Satisfied;
            }
            set
            {
                isOE2Satisfied = value;
            }
        }

        public bool IsOE3Satisfied
        {
            get
            {
                return isOE3Satisfied;
            }
            set
            {
                isOE3Satisfied = value;
            }
        }

        public bool IsOE4Satisfied
        {
            get
            {
                return isOE4Satisfied;
            }
            set
            {
                isOE4Satisfied = value;
            }
        }

        #endregion Public Variables

        /// <summary>
        /// Builds and returns a label from DataType, Type and Alignment without storing it in
        /// DisplayName. The first matching branch wins, so a DataType of "3" is caught by the
        /// integer test and yields "3" + Constants.TICK + Type. If no branch matches, only the
        /// comma and side text are appended to an empty string.
        /// </summary>
        public string SetDisplayname()
        {
            string dispStr = string.Empty; ;
            try
            {
                int resultIntervalType;
                // Constants.GraphDataType.T.ToString() produces the enum member name, so DataType
                // must hold that exact name to select the time branch.
                if ((this.DataType == Constants.GraphDataType.T.ToString()))
                {
                    dispStr = (Constants.TIME + this.Type.ToString());
                }
                else if ((this.DataType == Constants.GraphDataType.V.ToString()))
                {
                    dispStr = (this.Type + Constants.VOLUME);
                }
                else if ((this.DataType == Constants.GraphDataType.R.ToString()) || (this.DataType == Constants.RANGE))
                {
                    dispStr = (Constants.RENKO + this.Type);
                }
                else if (int.TryParse(this.DataType, out resultIntervalType))
                {
                    dispStr = (resultIntervalType.ToString() + Constants.TICK + this.Type);
                }
                else if (this.DataType.Equals(Constants.TIME) && !Enum.IsDefined(typeof(Constants.DailyIntervals), this.DataType))
                {
                    dispStr = (this.DataType + Constants.MINUTE + this.Type);
                }
                else if (Enum.IsDefined(typeof(Constants.DailyIntervals), this.DataType))
                {
                    dispStr = (this.DataType + Constants.MINUTE);
                }

                // Any Alignment other than exactly Constants.LEFT, including null, is labelled
                // Constants.BOTH.
                string leftRight = Constants.BOTH;
                if (this.Alignment == Constants.LEFT)
                {
                    leftRight = Constants.LEFT;
                }

                dispStr = dispStr + Constants.COMMA + leftRight;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendException(Constants.INTERNAL_EXCEPTION, ex);
            }
            return dispStr;
        }

        #region Public Members

        public string Exchange { get; set; }

        public string ScripCode { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string DisplayName { get; set; }

        public Constants.ToolType ToolType { get; set; }

        public long DrawnDate { get; set; }

        public string DrawnInterval
        {
            get { return drawnInterval; }
            set { drawnInterval = value; }
        }

        public string GraphName { get; set; }

        public bool IsToolReplicate { get; set; }

        /// <summary>
        /// Only the full constructor fills this list, always with DrawnInterval as the first entry.
        /// Instances built any other way leave it null until it is assigned.
        /// </summary>
        public List<string> IntervalsReplication { get; set; }

        public Boolean Visibility { get; set; }

        public System.Drawing.Color ToolColor { get; set; }

        public string Shortcut { get; set; }

        public DashStyle Style { get; set; }

        private float thickness;

        public float Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }

        public String Alignment { get; set; }

        public String Note { get; set; }

        public bool IsEditable { get; set; }

        public float Open { get; set; }

        public float High { get; set; }

        public float Low { get; set; }

        public float Close { get; set; }

        public String ToolReplicationType { get; set; }

        public List<String> SpecificIntervalsReplication { get; set; }


        public bool IsDisplayNameVisible { get; set; }

        public int RenkoStartIndex { get; set; }

        public int RenkoEndIndex { get; set; }

        public string OriginallyDrawnGraphName { get; set; }

        public System.Drawing.Point FirstMouseDownPoint { get; set; }

        public System.Drawing.Point SecondMouseDownPoint { get; set; }

        public System.Drawing.Point ThirdMouseDownPoint { get; set; }

        public bool IsFirstIndexModified { get; set; }

        public bool IsSecondIndexModified { get; set; }

        public bool IsThirdIndexModified { get; set; }

        public bool IsFirstBoundModified { get; set; }

        public bool IsSecondBoundModified { get; set; }

        #endregion Public Members

        #region IClonable Implimentation

        /// <summary>
        /// MemberwiseClone copies every field shallowly, so the three collections are swapped for
        /// new ones afterwards. Adding or removing entries on the copy then leaves the original's
        /// lists alone, while the AlertList objects themselves are still the same instances in
        /// both.
        /// </summary>
        public object Clone()
        {
            ZoneRectangleNew copy = (ZoneRectangleNew)this.MemberwiseClone();
            if (this.IntervalsReplication != null)
                copy.IntervalsReplication = new List<string>(this.IntervalsReplication);
            if (this.SpecificIntervalsReplication != null)
                copy.SpecificIntervalsReplication = new List<String>(this.SpecificIntervalsReplication);
            if (this._alerts != null)
                copy._alerts = new ObservableCollectionEx<AlertList>(this._alerts);
            return copy;
        }

        #endregion IClonable Implimentation

        #region TradeAlert


        /// <summary>
        /// Counts only alerts whose UserName is non-blank and differs from Constants.Techinicals. A
        /// zone whose alerts all have empty names or the Techinicals name reports false, even
        /// though its Alerts collection is not empty.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsAlertSet
        {
            get
            {
                if (_alerts == null)
                {
                    return false;
                }

                var alerts = _alerts.Count(alert => alert.UserName != Constants.Techinicals && !string.IsNullOrWhiteSpace(alert.UserName));

                if (alerts <= 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Because the field is excluded from serialization, it is null after binary
        /// deserialization, which is why IsAlertSet, Alerts, AddAlert and Clone each check it for
        /// null before use.
        /// </summary>
        [NonSerialized]
        private ObservableCollectionEx<AlertList> _alerts = new ObservableCollectionEx<AlertList>();

        /// <summary>
        /// Lazily recreates the collection so callers never receive null, even on a deserialized
        /// instance.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (_alerts == null)
                {
                    _alerts = new ObservableCollectionEx<AlertList>();
                }

                return _alerts;
            }
        }

        /// <summary>
        /// An alert with a blank UserName is always appended, even if an identical one exists. A
        /// named alert is appended only when no stored alert shares both its UserName and its
        /// SymbolCode. A null alert throws at the UserName check, which is not caught here.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (_alerts == null)
            {
                _alerts = new ObservableCollectionEx<AlertList>();
            }

            if (!string.IsNullOrWhiteSpace(alert.UserName))
            {
                // Reading through Alerts rather than _alerts is harmless here, because _alerts was
                // made non-null just above.
                var cnt = Alerts.Where(a => a.UserName == alert.UserName && a.SymbolCode == alert.SymbolCode).Count();
                if (cnt == 0)
                {
                    _alerts.Add(alert);
                }
            }
            else
            {
                _alerts.Add(alert);
            }

        }
        #endregion

        #region Impimentation of the abstract methods in ITool

        private string mode;

        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Emits ten fields in a fixed order, each preceded by Constants.TabDelimiter, so the
        /// result starts with a delimiter. Null strings concatenate as empty, and the float prices
        /// are formatted with the current culture by the default ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            try
            {
                str.Append(Constants.TabDelimiter + ToolType);
                str.Append(Constants.TabDelimiter + DrawnDate);
                str.Append(Constants.TabDelimiter + DrawnInterval);
                str.Append(Constants.TabDelimiter + DataType);
                str.Append(Constants.TabDelimiter + StartDate);
                str.Append(Constants.TabDelimiter + StartPrice.ToString());
                str.Append(Constants.TabDelimiter + StartTime);
                str.Append(Constants.TabDelimiter + EndDate);
                str.Append(Constants.TabDelimiter + EndPrice);
                str.Append(Constants.TabDelimiter + EndTime);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendExceptionMessage(this, Constants.INTERNAL_EXCEPTION + ex);
            }

            return str.ToString();
        }

        /// <summary>
        /// Hashes the same seven fields that Equals compares, with prices rounded to two decimals
        /// and hashed as strings, so 101.234 and 101.2349 both hash as "101.23" and stay consistent
        /// with Equals. The unchecked block lets the multiply-and-add wrap on overflow instead of
        /// throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                // Null strings hash as the empty string, so that a missing date or time does not
                // throw.
                hash = hash * 31 + (StartDate ?? string.Empty).GetHashCode();
                hash = hash * 31 + (EndDate ?? string.Empty).GetHashCode();
                hash = hash * 31 + Math.Round(StartPrice, 2).ToString().GetHashCode();
                hash = hash * 31 + Math.Round(EndPrice, 2).ToString().GetHashCode();
                hash = hash * 31 + (DrawnInterval ?? string.Empty).GetHashCode();
                hash = hash * 31 + (StartTime ?? string.Empty).GetHashCode();
                hash = hash * 31 + (EndTime ?? string.Empty).GetHashCode();
                return hash;
            }
        }




        /// <summary>
        /// Two zones are equal when their start and end dates, start and end times and drawn
        /// interval match exactly, and their prices match after rounding to two decimals. Colour,
        /// tool type, indices, extension flags and drag-line data are ignored, so differently
        /// styled zones at the same spot compare equal.
        /// </summary>
        public override bool Equals(object Other)
        {
            try
            {
                // The exact type check means an instance of any derived type is never equal to a
                // ZoneRectangleNew, even with identical fields.
                if ((Other == null) || (Other.GetType() != typeof(ZoneRectangleNew)))
                {
                    return false;
                }
                ZoneRectangleNew indica = Other as ZoneRectangleNew;

                if (indica != null)
                {
                    // StartDate and EndDate are compared with instance Equals, so a null StartDate
                    // or EndDate on this object throws, and the catch returns false. The later
                    // fields use the static string.Equals, which accepts nulls.
                    if (StartDate.Equals(indica.StartDate))
                    {
                        if (EndDate.Equals(indica.EndDate))
                        {
                            // Math.Round on a float widens it to double and uses the default
                            // to-even midpoint rule. Comparing the rounded values as strings makes
                            // the test depend on the same culture formatting that GetHashCode
                            // uses.
                            if (Math.Round(StartPrice, 2).ToString().Equals(Math.Round(indica.StartPrice, 2).ToString()))
                            {
                                if (Math.Round(EndPrice, 2).ToString().Equals(Math.Round(indica.EndPrice, 2).ToString()))
                                {
                                    if (string.Equals(DrawnInterval, indica.DrawnInterval))
                                    {
                                        if (string.Equals(StartTime, indica.StartTime))
                                        {
                                            if (string.Equals(EndTime, indica.EndTime))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendExceptionMessage(this, Constants.INTERNAL_EXCEPTION + ex);
                return false;
            }
        }



        #endregion Impimentation of the abstract methods in ITool
    }
}
