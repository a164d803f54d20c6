using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Security.Cryptography;
using DevExpress.XtraEditors.DXErrorProvider;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;

namespace Pelralix.TradeTiger.Ignite.Model
{
    #region For device state
    /// <summary>
    /// Pairs a call id with the time it was last updated, as sync state for the device.
    /// </summary>
    public class IgniteSync
    {
        int igCallId;
        DateTime updateDateTime;

        public IgniteSync()
        {

        }

        public int IgniteCallId
        {
            get
            {
                return igCallId;
            }
            set
            {
                igCallId = value;
            }
        }

        public DateTime UpdateDateTime
        {
            get
            {
                return updateDateTime;
            }
            set
            {
                updateDateTime = value;
            }
        }
    }
    #endregion

    #region Ignite Status
    /// <summary>
    /// Id and name pair for a trade status lookup entry.
    /// </summary>
    public class XltTradeStatus
    {
        int tradeStatusId;
        string tradeStatusName;

        public XltTradeStatus()
        {

        }

        public int TradeStatusId
        {
            get
            {
                return tradeStatusId;
            }
            set
            {
                tradeStatusId = value;
            }
        }

        public string TradeStatusName
        {
            get
            {
                return tradeStatusName;
            }
            set
            {
                tradeStatusName = value;
            }
        }
    }
    #endregion

    #region Zone

    /// <summary>
    /// A price zone for an ignite call. It round-trips through a pipe-delimited string, and
    /// equality is by zone content rather than by id.
    /// </summary>
    [Serializable]
    public class IgniteDSZoneDetail
    {
        public IgniteDSZoneDetail()
        {
        }
        /// <summary>
        /// Builds a zone from one split row in a fixed field order: id, call id, zone name, trade
        /// type, level one, level two, start, end, update time, flag. A short array or a bad value
        /// is logged, and the object keeps the fields already set, with the rest left at their
        /// defaults; nothing is rethrown.
        /// </summary>
        public IgniteDSZoneDetail(string[] actualData)
        {
            try
            {
                this.ZoneDetailId = Convert.ToInt32(actualData[0]);
                this.IgniteCallID = Convert.ToInt32(actualData[1]);
                this.ZoneName = Convert.ToString(actualData[2]);
                this.TradeType = Convert.ToString(actualData[3]);
                // float.Parse and Convert.ToDateTime use the current thread culture, while the
                // update time below uses the serialization culture, so the level and start/end
                // fields depend on the machine locale.
                this.ZoneLevelOne = float.Parse(actualData[4]);
                this.ZoneLevelTwo = float.Parse(actualData[5]);

                this.ZoneStartDate = Convert.ToDateTime(actualData[6]);
                this.ZoneEndDate = Convert.ToDateTime(actualData[7]);

                // The update time goes through GetDateTime, so it falls back to the current time
                // instead of failing the whole row.
                this.ZoneUpdateDatetime = GetDateTime(actualData[8]);

                this.UpdateFlag = Convert.ToByte(actualData[9]);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UnhandledLog(this, "Finance Constructor Exception. Message :  " + exception.Message + "Trace :  " + exception.StackTrace);
            }
        }
        public int ZoneDetailId { get; set; }
        public int IgniteCallID { get; set; }
        public string ZoneName { get; set; }
        public string TradeType { get; set; }
        public float ZoneLevelOne { get; set; }
        public float ZoneLevelTwo { get; set; }
        public DateTime ZoneStartDate { get; set; }
        public DateTime ZoneEndDate { get; set; }
        public DateTime ZoneUpdateDatetime { get; set; }
        public byte UpdateFlag { get; set; }

        // The scrip, market, remark, creation time and status that a zone copy carries over, each
        // with the setter the business objects call.
        public int ScripCode { get; set; }
        public string ExchangeMarket { get; set; }
        public string Remark { get; set; }
        public DateTime CreationDateTime { get; set; }
        public byte Status { get; set; }
        public void UpdateScripCode(int value) { ScripCode = value; }
        public void UpdateExchangeMarket(string value) { ExchangeMarket = value; }
        public void UpdateRemark(string value) { Remark = value; }
        public void UpdateCreationDateTime(DateTime value) { CreationDateTime = value; }
        public void UpdateStatus(byte value) { Status = value; }

        /// <summary>
        /// Expects the exact 12-hour pattern with an AM/PM marker, for example "05/03/2021 02:30:00
        /// PM". Any mismatch, and also a null string, returns DateTime.Now.
        /// </summary>
        private DateTime GetDateTime(string dateTimestring)
        {
            try
            {
                DateTime dt = DateTime.ParseExact(dateTimestring, "dd/MM/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
                return dt;
            }
            catch (Exception)
            {
                // The fallback makes an unparseable update time indistinguishable from a record
                // updated just now.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Writes the same pipe-separated field order that the string[] constructor reads, so the
        /// two must change together. The dates use the same pattern GetDateTime parses; the
        /// update time also uses its invariant culture, the start and end dates the current one.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.ZoneDetailId).Append("|");
            sb.Append(this.IgniteCallID).Append("|");
            sb.Append(this.ZoneName).Append("|");
            sb.Append(this.TradeType).Append("|");
            // Float levels are formatted with the current culture, which may use a comma decimal
            // separator that float.Parse on another locale reads differently.
            sb.Append(this.ZoneLevelOne).Append("|");
            sb.Append(this.ZoneLevelTwo).Append("|");
            sb.Append(this.ZoneStartDate.ToString("dd/MM/yyyy hh:mm:ss tt")).Append("|");
            sb.Append(this.ZoneEndDate.ToString("dd/MM/yyyy hh:mm:ss tt")).Append("|");
            sb.Append(this.ZoneUpdateDatetime.ToString("dd/MM/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture)).Append("|");
            sb.Append(this.UpdateFlag);


            string actualData = sb.ToString();
            return actualData;
        }
        /// <summary>
        /// Two zones are equal when their trade type, name, both levels and both dates match. The
        /// ids, the call id, the update time and the flag are ignored, so the same zone re-sent
        /// under a new id still compares equal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (object.ReferenceEquals(other, null))
                return false;

            // Optimization for a common success case.
            if (object.ReferenceEquals(other, this))
                return true;

            IgniteDSZoneDetail igniteDSZoneDetail = other as IgniteDSZoneDetail;

            if (igniteDSZoneDetail == null)
                return false;

            // Return true if the fields match.
            bool isHashEqual = (Equals(this.TradeType, igniteDSZoneDetail.TradeType)
                && Equals(this.ZoneName, igniteDSZoneDetail.ZoneName)
                && this.ZoneLevelOne.Equals(igniteDSZoneDetail.ZoneLevelOne)
                && this.ZoneLevelTwo.Equals(igniteDSZoneDetail.ZoneLevelTwo)
                && this.ZoneStartDate == igniteDSZoneDetail.ZoneStartDate
                && this.ZoneEndDate == igniteDSZoneDetail.ZoneEndDate
                );
            return isHashEqual;
        }

        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals compares, which keeps equal zones in the same
            // bucket. It throws NullReferenceException when TradeType or ZoneName is null, for
            // example after a failed parse in the constructor, whereas Equals handles null names.
            return this.TradeType.GetHashCode() ^ this.ZoneName.GetHashCode() ^ this.ZoneLevelOne.GetHashCode() ^ this.ZoneLevelTwo.GetHashCode() ^ this.ZoneStartDate.GetHashCode() ^ this.ZoneEndDate.GetHashCode();
        }
    }
    #endregion Zone

    #region Call Detail Call status

    /// <summary>
    /// Class to create Ignite Call detail Call status Object.
    /// </summary>
    public class IgniteDetailCallStatus
    {
        int callStatusID;
        string callStatus;

        /// <summary>
        /// constructor
        /// </summary>
        public IgniteDetailCallStatus()
        {

        }

        /// <summary>
        /// Get or Set call status id
        /// </summary>
        public int CallStatusID
        {
            get
            {
                return callStatusID;
            }
            set
            {
                callStatusID = value;
            }
        }

        /// <summary>
        /// Get or Set call status
        /// </summary>
        public string CallStatus
        {
            get
            {
                return callStatus;
            }
            set
            {
                callStatus = value;
            }
        }
    }
    #endregion

    #region Trade Type
    /// <summary>
    /// Class to create Ignite Call Trade Type Object.
    /// </summary>
    [Serializable]
    public class IgniteCallTradeType
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IgniteCallTradeType()
        {
        }

        /// <summary>
        /// Get or set Trade Type Id Property.
        /// </summary>
        public int TradeTypeID { get; set; }

        /// <summary>
        /// Get or set Trade Type Property.
        /// </summary>
        public string TradeType { get; set; }

        /// <summary>
        /// Get or set Is Active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Get or set Ignite Trade Type Version.
        /// </summary>
        public long IgniteTradeTypeVersion { get; set; }

        /// <summary>
        /// The trade type's display name, the modules it applies to (bit flags), the main type of
        /// the core data it came with, and its alert type, as the core data rows give them.
        /// </summary>
        public string Name { get; set; }
        public long ApplicableModule { get; set; }
        public int Maintype { get; set; }
        public int AlertTypeId { get; set; }
    }
    #endregion

    #region HL Trade Type
    /// <summary>
    /// Class to create Ignite HitList Trade Type Object.
    /// </summary>
    [Serializable]
    public class IgniteHitListTradeType
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IgniteHitListTradeType()
        {
        }

        /// <summary>
        /// Get or set Trade Type Id Property.
        /// </summary>
        public int TradeTypeID { get; set; }

        /// <summary>
        /// Get or set Trade Type Property.
        /// </summary>
        public string TradeType { get; set; }

        /// <summary>The name and id the hit list generator's trade type list shows and selects by (its DisplayName/Value paths).</summary>
        public string DisplayName { get { return TradeType; } }
        public int Value { get { return TradeTypeID; } }

        /// <summary>
        /// Get or set Is Active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Get or set Ignite Trade Type Version.
        /// </summary>
        public long IgniteTradeTypeVersion { get; set; }

        /// <summary>
        /// The trade type's display name, the modules it applies to (bit flags), the main type of
        /// the core data it came with, and its alert type, as the core data rows give them.
        /// </summary>
        public string Name { get; set; }
        public long ApplicableModule { get; set; }
        public int Maintype { get; set; }
        public int AlertTypeId { get; set; }
    }
    #endregion

    #region Reco Type
    /// <summary>
    /// Class to create Ignite Call Reco Type Object.
    /// </summary>
    public class IgniteRecoType
    {
        int recoID;
        string recoType;

        /// <summary>
        /// constructor
        /// </summary>
        public IgniteRecoType()
        {

        }

        /// <summary>
        /// Get or Set Reco Type Id
        /// </summary>
        public int RecoID
        {
            get
            {
                return recoID;
            }
            set
            {
                recoID = value;
            }
        }

        /// <summary>
        /// Get or Set Reco Type
        /// </summary>
        public string RecoType
        {
            get
            {
                return recoType;
            }
            set
            {
                recoType = value;
            }
        }
    }
    #endregion Reco Type

    #region Call Status
    /// <summary>
    /// Class to create Ignite Call Status Object.
    /// </summary>
    public class IgniteCallStatus
    {
        int callStatusID;
        string callStatus;

        /// <summary>
        /// constructor
        /// </summary>
        public IgniteCallStatus()
        {

        }

        /// <summary>
        /// Get or Set Call Status Id
        /// </summary>
        public int CallStatusID
        {
            get
            {
                return callStatusID;
            }
            set
            {
                callStatusID = value;
            }
        }

        /// <summary>
        /// Get or Set Call Status
        /// </summary>
        public string CallStatus
        {
            get
            {
                return callStatus;
            }
            set
            {
                callStatus = value;
            }
        }
    }
    #endregion Call Status

    #region Asset Type
    /// <summary>
    /// Class to create Ignite Call Asset Type Object.
    /// </summary>
    public class IgniteAssetType
    {
        int asID;
        string asName;

        /// <summary>
        /// constructor
        /// </summary>
        public IgniteAssetType()
        {

        }

        /// <summary>
        /// Get or Set Asset Type Id.
        /// </summary>
        public int AssetID
        {
            get
            {
                return asID;
            }
            set
            {
                asID = value;
            }
        }

        /// <summary>
        /// Get or Set Asset Type
        /// </summary>
        public string AssetName
        {
            get
            {
                return asName;
            }
            set
            {
                asName = value;
            }
        }

        /// <summary>The name and id the hit list generator's asset list shows and selects by (its DisplayName/Value paths).</summary>
        public string DisplayName { get { return AssetName; } }
        public byte Value { get { return (byte)AssetID; } }


    }
    #endregion
    #region Ignite Hit List Color Type
    /// <summary>
    /// Class to create Ignite HL Color Type Object.
    /// </summary>
    public class IgniteHLColorType
    {        
        int colorId;
        string colorName;
        /// <summary>
        /// Zone type that a hit-list colour applies to. It is stored as a raw byte with no range
        /// check.
        /// </summary>
        byte zoneType;

        /// <summary>
        /// constructor
        /// </summary>
        public IgniteHLColorType()
        {    

        }       

        /// <summary>
        /// Get or Set Color Id.
        /// </summary>
        public int ColorId
        {
            get
            {
                return colorId;
            }
            set
            {
                colorId = value;
            }
        }

        /// <summary>
        /// Get or Set Colour name.
        /// </summary>
        public string ColorName
        {
            get
            {
                return colorName;
            }
            set
            {
                colorName = value;
            }
        }

        /// <summary>The name and id the hit list generator's colour lists show and select by (its DisplayName/Value paths).</summary>
        public string DisplayName { get { return ColorName; } }
        public int Value { get { return ColorId; } }

        /// <summary>
        /// Get or Set Zone Type.
        /// </summary>
        public byte ZoneType
        {
            get
            {
                return zoneType;
            }
            set
            {
                zoneType = value;
            }
        }

    }    

    #endregion
    #region OddEnhancer

    /// <summary>
    /// A single odd enhancer row. DevExpress editors validate Score against the range held in
    /// Maxvalue through IDXDataErrorInfo.
    /// </summary>
    [Serializable]
    public class IgniteOddEnhancer : Notifier, IDXDataErrorInfo
    {
        #region Field
        string maxvalue;
        decimal? score;
        #endregion
        #region Constructor
        public IgniteOddEnhancer()
        {

        }

        /// <summary>
        /// Copies only the name, the range, the active flag and the score. IsEditable keeps its
        /// default of false in the copy.
        /// </summary>
        public IgniteOddEnhancer(IgniteOddEnhancer igniteOddEnhancer)
        {
            this.EnhancerName = igniteOddEnhancer.EnhancerName;
            this.Maxvalue = igniteOddEnhancer.Maxvalue;
            this.IsActive = igniteOddEnhancer.IsActive;
            this.Score = igniteOddEnhancer.Score;
        }
        #endregion
        #region Properties
        public string EnhancerName { get; set; }
        public string Maxvalue
        {
            get
            {
                return maxvalue;
            }
            set
            {
                // Goes through the Notifier helper so bound editors refresh when the range
                // changes. Score uses the same helper, but EnhancerName, IsEditable and IsActive
                // are auto-properties and raise no change notification.
                NotifyPropertyChanged("Maxvalue", ref this.maxvalue, value);
            }
        }
        public decimal? Score
        {
            get
            {
                return score;
            }
            set
            {
                NotifyPropertyChanged("Score", ref this.score, value);
            }
        }

        public bool IsEditable { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// The enhancer's check name, its text, square-off and step values, as a core data row
        /// of odd lot enhancers gives them (IgniteBusinessObjects.AddIgniteCoredata).
        /// </summary>
        public string CheckName { get; set; }
        public string Text { get; set; }
        public int SqrOff { get; set; }
        public int Step { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Whole-row check used by the DevExpress error provider. Unlike the per-property check
        /// below, it applies the bounds whether or not IsActive is set.
        /// </summary>
        void IDXDataErrorInfo.GetError(ErrorInfo info)
        {
            // An empty or null Maxvalue leaves the bound at 0, so any positive score is then
            // reported as too high.
            int Maxval = 0;
            if (!String.IsNullOrEmpty(this.Maxvalue))
            {
                // Maxvalue is read as a range "low-high" and only the part after the first '-' is
                // used as the upper bound; for example "0-10" gives 10. A value without a '-'
                // throws IndexOutOfRangeException, and a non-numeric high part throws
                // FormatException, from inside the error callback.
                Maxval = Int32.Parse(this.Maxvalue.Split('-')[1]);
            }
            // A null Score never satisfies either comparison, because lifted comparisons on
            // decimal? return false when the value is null, so an empty score raises no error
            // here.
            if (this.Score > Maxval)
            {
                SetError(info, "Score cannot be greater than maxvalue.", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
            }
            else if (this.Score < 0m)
            {
                SetError(info, "Score cannot be less than or equal to 0.", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
            }
        }

        /// <summary>
        /// Per-cell check: only the "Score" column is validated, and only for active rows, so an
        /// inactive row can hold any score without an error being shown for that cell.
        /// </summary>
        void IDXDataErrorInfo.GetPropertyError(string propertyName, ErrorInfo info)
        {
            int Maxval = 0;
            if (!String.IsNullOrEmpty(this.Maxvalue))
            {
                // The bound is parsed before the property name is looked at, so a malformed
                // Maxvalue throws for every column, not only for Score.
                Maxval = Int32.Parse(this.Maxvalue.Split('-')[1]);
            }
            if (propertyName != null)
            {
                if (propertyName == "Score")
                {   
                    if (this.IsActive)
                    {

                        if (this.Score > Maxval)
                        {
                            SetError(info, "Score cannot be greater than maxvalue.", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                        }
                        else if (this.Score < 0m)
                        {
                            SetError(info, "Score cannot be less than or equal to 0.", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The message and severity are written to the ErrorInfo supplied by the grid. Leaving it
        /// untouched means the value is accepted.
        /// </summary>
        private void SetError(ErrorInfo info, string message, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            info.ErrorText = message;
            info.ErrorType = errorType;
        }
        #endregion
    }

    #endregion OddEnhancer
}
