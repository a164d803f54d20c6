/*
 * Builds the customer and segment details sent with a survey invitation, and also holds data
 * classes for per-symbol open interest and a load balancer response. NpsSurveyCustInfo and
 * NPSBaseDetails take the customer from UserInfo and derive month counts from
 * PELRALIX.LastLoginDate, parsed as dd-MM-yyyy from the text before its first space.
 * NPSBaseDetails turns the date of birth and the gender and marital status codes of a DFTCustInfo
 * into short segment labels; missing or unmatched codes become NA. OIData works out change and
 * per-lot figures for each open-interest leg inside that leg's setter.
 */
using System;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;

namespace Pelralix.TradeTiger.Global
{

    /// <summary>
    /// Customer id, a fixed channel number and the whole months since the last login, all filled in
    /// by the constructor.
    /// </summary>
    public class NpsSurveyCustInfo
    {
        public string CustID;
        public short Channel;
        public short Months;
        public NpsSurveyCustInfo()
        {
            CustID = UserInfo.CustomerID;
            Channel = 1001;
            // A blank or missing last login date gives 0 months without any parse attempt.
            if (string.IsNullOrWhiteSpace(PELRALIX.LastLoginDate))
            {
                Months = 0;
            }
            else
            {
                // A date not in dd-MM-yyyy form makes ParseExact throw, and nothing in this
                // constructor catches it.
                DateTime dt = DateTime.ParseExact(PELRALIX.LastLoginDate.Split(' ')[0],
                    "dd-MM-yyyy", Utility.CultureInfo);
                // Months counts whole 30-day periods, truncated: 95 days gives 3, and 29 days
                // gives 0.
                Months = Convert.ToInt16((DateTime.Now - dt).Days / 30);
            }
        }
    }

    /// <summary>
    /// Wrapper for a single message string.
    /// </summary>
    public class JSONData
    {
        public string Msg;
    }

    /// <summary>
    /// Invitation payload: a fixed survey id, the customer as invitee, English as the language, and
    /// five segments in the fixed order Age, Gender, Marital_Status, Trading_Experience, User_Type.
    /// </summary>
    public class NPSBaseDetails
    {
        public int SurveyId;
        public string InviteeId;
        public string InviteeLanguage;
        public NPSSegment[] InviteeSegments;

        public NPSBaseDetails(DFTCustInfo dftInfo)
        {
            // Any exception, such as a null or non-dd-MM-yyyy DOB, is logged and SurveyId is set
            // to 0. If the DOB parse fails, InviteeSegments is never allocated; if a later step
            // fails, the slots filled so far remain and the rest stay null.
            try
            {
                #region param
                SurveyId = 33153;
                InviteeId = UserInfo.CustomerID;
                InviteeLanguage = "EN";
                DateTime dt = DateTime.ParseExact(dftInfo.DOB.Split(' ')[0],
                    "dd-MM-yyyy", Utility.CultureInfo);
                InviteeSegments = new NPSSegment[5];
                #region age
                NPSSegment segAge = new NPSSegment();
                segAge.SegmentGroupName = "Age";
                segAge.SegmentId = GetAge(dt);
                InviteeSegments[0] = segAge;
                #endregion
                #region gender
                NPSSegment segGender = new NPSSegment();
                segGender.SegmentGroupName = "Gender";
                segGender.SegmentId = GetGender(dftInfo.Gender);
                InviteeSegments[1] = segGender;
                #endregion
                #region marital status
                NPSSegment segMaritalStatus = new NPSSegment();
                segMaritalStatus.SegmentGroupName = "Marital_Status";
                segMaritalStatus.SegmentId = GetMaritalStatus(dftInfo.MaritalStatus);
                InviteeSegments[2] = segMaritalStatus;
                #endregion
                #region trading experience
                NPSSegment segTradingExp = new NPSSegment();
                segTradingExp.SegmentGroupName = "Trading_Experience";
                if (string.IsNullOrWhiteSpace(PELRALIX.LastLoginDate))
                {
                    // Without a last login date the trading experience segment is NA rather than a
                    // month band.
                    segTradingExp.SegmentId = "NA";
                }
                else
                {
                    DateTime dtt = DateTime.ParseExact(PELRALIX.LastLoginDate.Split(' ')[0],
                        "dd-MM-yyyy", Utility.CultureInfo);
                    segTradingExp.SegmentId = GetTradingExp(dtt);
                }
                InviteeSegments[3] = segTradingExp;
                #endregion
                #region user type
                NPSSegment segUserType = new NPSSegment();
                segUserType.SegmentGroupName = "User_Type";
                segUserType.SegmentId = "R";
                InviteeSegments[4] = segUserType;
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, new System.Diagnostics.StackTrace(true));
                SurveyId = 0;
            }
        }

        /// <summary>
        /// Age is the difference of calendar years only; month and day are ignored.
        /// </summary>
        private string GetAge(DateTime dt)
        {
            int result;
            result = DateTime.Now.Year - dt.Year;
            try
            {
                #region segment
                // Each band includes its upper bound: 18 gives U18, 25 gives 18-25, 35 gives
                // 25-35, 60 gives 45-60 and 61 gives O60. A birth year after the current one gives
                // a negative age, which falls into U18.
                if (result <= 18)
                {
                    return "U18";
                }
                else if (result > 18 && result <= 25)
                {
                    return "18-25";
                }
                else if (result > 25 && result <= 35)
                {
                    return "25-35";
                }
                else if (result > 35 && result <= 45)
                {
                    return "35-45";
                }
                else if (result > 45 && result <= 60)
                {
                    return "45-60";
                }
                else if (result > 60)
                {
                    return "O60";
                }
                #endregion
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, new System.Diagnostics.StackTrace(true));
                return "NA";
            }
            return "NA";
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so only the two listed code strings give M or F;
        /// null or any other value gives NA.
        /// </summary>
        private string GetGender(string gender)
        {
            try
            {
                if (gender != null)
                {
                    switch (gender)
                    {
                        case "1001":
                            return "M";
                        case "1002":
                            return "F";
                        default:
                            return "NA";
                    }
                }
                else
                {
                    return "NA";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, new System.Diagnostics.StackTrace(true));
                return "NA";
            }
        }

        /// <summary>
        /// Three recognised code strings map to NT, LT and VT; null or any other value gives NA.
        /// </summary>
        private string GetMaritalStatus(string maritalStatus)
        {
            try
            {
                if (maritalStatus != null)
                {
                    switch (maritalStatus)
                    {
                        case "1001":
                            return "NT";
                        case "1002":
                            return "LT";
                        case "1003":
                            return "VT";
                        default:
                            return "NA";
                    }
                }
                else
                {
                    return "NA";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, new System.Diagnostics.StackTrace(true));
                return "NA";
            }
        }

        private string GetTradingExp(DateTime dt)
        {
            int result;
            // Whole 30-day periods since dt, truncated. Each band includes its upper bound: 3
            // gives M1-3, 4 gives M3-6, 12 gives M6-12, 24 gives M12-24 and 25 gives O24. Zero and
            // a future date, which gives a negative count, both fall into M1-3.
            result = (DateTime.Now - dt).Days / 30;
            try
            {
                #region segment
                if (result <= 3)
                {
                    return "M1-3";
                }
                else if (result > 3 && result <= 6)
                {
                    return "M3-6";
                }
                else if (result > 6 && result <= 12)
                {
                    return "M6-12";
                }
                else if (result > 12 && result <= 24)
                {
                    return "M12-24";
                }
                else if (result > 24)
                {
                    return "O24";
                }
                #endregion
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, new System.Diagnostics.StackTrace(true));
                return "NA";
            }
            return "NA";
        }

    }

    /// <summary>
    /// Open-interest snapshot for one symbol. Setting CallOI, PutOI or FutOI recomputes that leg's
    /// change, percentage change, lot count and per-lot change from the previous value and LotSize
    /// held at that moment. So PrevCallOI, PrevPutOI, PrevFutOI and LotSize must be assigned first,
    /// and changing them later does not update figures already derived. Only Spot, PerChange and
    /// PrevLtpPrice go through Notifier's NotifyPropertyChanged.
    /// </summary>
    public class OIData : Notifier
    {
        private string symbol;
        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        private long callOI;
        public long CallOI
        {
            get { return callOI; }
            set
            {
                callOI = value;
                // Example: prevCallOI 1000, callOI 1230 and lotSize 50 give CallPerChange 230 (the
                // absolute difference, not a percentage) and CallOIPerChange 23. CallOILot is 24,
                // because integer division truncates 24.6, and CallOIPerChangeLot is 4.6.
                decimal diff = callOI.GetDecimal() - prevCallOI.GetDecimal();
                // A previous value of 0 or less gives a percentage of 0 instead of dividing by
                // zero.
                decimal per = prevCallOI.GetDecimal() > 0 ? ((diff / prevCallOI.GetDecimal()) * 100.0m) : 0;
                CallOIPerChange = per;
                CallPerChange = diff;
                // With LotSize 0 the lot count falls back to the raw OI and the per-lot change to
                // 0, which avoids dividing by zero.
                if (lotSize == 0)
                {
                    CallOILot = callOI;
                    CallOIPerChangeLot = 0;
                }
                else
                {
                    CallOILot = callOI / lotSize;
                    CallOIPerChangeLot = (diff / lotSize.GetDecimal());
                }
            }
        }

        private long prevCallOI;
        public long PrevCallOI
        {
            get { return prevCallOI; }
            set { prevCallOI = value; }
        }

        private long callOITime;
        public long CallOITime
        {
            get { return callOITime; }
            set { callOITime = value; }
        }

        private decimal callOIPerChange;
        public decimal CallOIPerChange
        {
            get { return callOIPerChange; }
            set { callOIPerChange = value; }
        }

        /// <summary>
        /// Public backing field of Spot; writing it directly skips the notification that the Spot
        /// setter raises.
        /// </summary>
        public decimal spot;

        public decimal perChange;

        private decimal callPerChange;
        public decimal CallPerChange
        {
            get { return callPerChange; }
            set { callPerChange = value; }
        }

        private long callOILot;
        public long CallOILot
        {
            get { return callOILot; }
            set { callOILot = value; }
        }

        private decimal callOIPerChangeLot;
        public decimal CallOIPerChangeLot
        {
            get { return callOIPerChangeLot; }
            set { callOIPerChangeLot = value; }
        }

        private long putOI;
        public long PutOI
        {
            get { return putOI; }
            set
            {
                putOI = value;
                decimal diff = putOI.GetDecimal() - prevPutOI.GetDecimal();
                // Same derivation as CallOI. Multiplying the decimal by the integer 100 gives the
                // same result as 100.0m.
                decimal per = prevPutOI.GetDecimal() > 0 ? ((diff / prevPutOI.GetDecimal()) * 100) : 0;
                PutOIPerChange = per;
                PutPerChange = diff;
                if (lotSize == 0)
                {
                    PutOILot = putOI;
                    PutOIPerChangeLot = 0;
                }
                else
                {
                    PutOILot = putOI / lotSize;
                    PutOIPerChangeLot = (diff / lotSize.GetDecimal());
                }
            }
        }

        private long prevPutOI;
        public long PrevPutOI
        {
            get { return prevPutOI; }
            set { prevPutOI = value; }
        }

        private long putOITime;
        public long PutOITime
        {
            get { return putOITime; }
            set { putOITime = value; }
        }

        private decimal putOIPerChange;
        public decimal PutOIPerChange
        {
            get { return putOIPerChange; }
            set { putOIPerChange = value; }
        }

        private decimal putPerChange;
        public decimal PutPerChange
        {
            get { return putPerChange; }
            set { putPerChange = value; }
        }

        private long putOILot;
        public long PutOILot
        {
            get { return putOILot; }
            set { putOILot = value; }
        }

        private decimal putOIPerChangeLot;
        public decimal PutOIPerChangeLot
        {
            get { return putOIPerChangeLot; }
            set { putOIPerChangeLot = value; }
        }

        private long futOI;
        public long FutOI
        {
            get { return futOI; }
            set
            {
                futOI = value;
                decimal diff = futOI.GetDecimal() - prevFutOI.GetDecimal();
                // Same derivation as CallOI, applied to the future leg.
                decimal per = prevFutOI.GetDecimal() > 0 ? ((diff / prevFutOI.GetDecimal()) * 100) : 0;
                FutOIPerChange = per;
                FutPerChange = diff;
                if (lotSize == 0)
                {
                    FutOILot = futOI;
                    FutOIPerChangeLot = 0;
                }
                else
                {
                    FutOILot = futOI / lotSize;
                    FutOIPerChangeLot = (diff / lotSize.GetDecimal());
                }
            }
        }

        private long prevFutOI;
        public long PrevFutOI
        {
            get { return prevFutOI; }
            set { prevFutOI = value; }
        }

        private long futOITime;
        public long FutOITime
        {
            get { return futOITime; }
            set { futOITime = value; }
        }

        private decimal futOIPerChange;
        public decimal FutOIPerChange
        {
            get { return futOIPerChange; }
            set { futOIPerChange = value; }
        }

        private decimal futPerChange;
        public decimal FutPerChange
        {
            get { return futPerChange; }
            set { futPerChange = value; }
        }

        private long futOILot;
        public long FutOILot
        {
            get { return futOILot; }
            set { futOILot = value; }
        }

        private decimal futOIPerChangeLot;
        public decimal FutOIPerChangeLot
        {
            get { return futOIPerChangeLot; }
            set { futOIPerChangeLot = value; }
        }

        private long lotSize;
        public long LotSize
        {
            get { return lotSize; }
            set { lotSize = value; }
        }

        public decimal Spot
        {
            get { return spot; }
            set { NotifyPropertyChanged(nameof(Spot), ref spot, value); }
        }

        public decimal PerChange
        {
            get { return perChange; }
            set { NotifyPropertyChanged(nameof(PerChange), ref perChange, value); }
        }

        private decimal prevPrice;
        public decimal PrevLtpPrice
        {
            get { return prevPrice; }
            set { NotifyPropertyChanged(nameof(PrevLtpPrice), ref prevPrice, value); }
        }

        private string scripCode;
        public string ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

    }

    /// <summary>
    /// Serialized as a data contract, so only the three DataMember properties are included.
    /// Iscompressed is carried as a string, not a boolean.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class LoadBalancerResponse
    {
        private string dataField;

        private string errorCodeField;

        private string iscompressedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Iscompressed
        {
            get
            {
                return this.iscompressedField;
            }
            set
            {
                this.iscompressedField = value;
            }
        }

    }

}
