using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// This is the Ignite Call Alert Class
    /// </summary>
    [Serializable]
    public class CIgniteCallAlert : ICloneable
    {
        #region Constructor
        /// <summary>
        /// This is the Call Alert constructor
        /// 
        /// </summary>
        public CIgniteCallAlert()
        {
        }
        public CIgniteCallAlert(string[] sAlert)
        {
            // Expects at least 12 fields in wire order; a shorter array throws
            // IndexOutOfRangeException and a non-numeric or out-of-range id throws from Convert.
            IgcCallID = Convert.ToInt32(sAlert[0].Trim());
            LoginId = sAlert[1].Trim();
            // Flags arrive as "0" or "1" text; Convert.ToByte parses them and any non-zero byte
            // maps to true, so "2" reads as true while "true" or an empty field throws.
            IsTT = Convert.ToBoolean(Convert.ToByte(sAlert[2].Trim()));
            IsSMS = Convert.ToBoolean(Convert.ToByte(sAlert[3].Trim()));
            IsEntry = Convert.ToBoolean(Convert.ToByte(sAlert[4].Trim()));
            IsTargetOne = Convert.ToBoolean(Convert.ToByte(sAlert[5].Trim()));
            IsTargetTwo = Convert.ToBoolean(Convert.ToByte(sAlert[6].Trim()));
            IsStopLoss = Convert.ToBoolean(Convert.ToByte(sAlert[7].Trim()));
            IsExitPrice = Convert.ToBoolean(Convert.ToByte(sAlert[8].Trim()));
            IsNewLog = Convert.ToBoolean(Convert.ToByte(sAlert[9].Trim()));

            // Status id must fit a byte (0 to 255); a larger value throws OverflowException.
            IgcCallStatusID = Convert.ToByte(sAlert[10].Trim());
            // The timestamp must match the exact pattern with a 24-hour clock, e.g. "2020-03-05
            // 14:07:09"; any other shape throws FormatException.
            UpdateDateTime = DateTimeToString(sAlert[11].Trim());
        }

        #endregion Constructor

        #region Property Region
        /// <summary>
        /// Id for row in db
        /// 
        /// </summary>
        public int IgcCallID { get; set; }

        /// <summary>
        /// Login Id for IM login
        /// 
        /// </summary>
        public string LoginId { get; set; }

        /// <summary>
        /// True if alert for TT is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsTT { get; set; }

        /// <summary>
        /// True if alert for SMS is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsSMS { get; set; }

        /// <summary>
        /// True if alert for Entry is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsEntry { get; set; }

        /// <summary>
        /// True if alert for TargetONE is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsTargetOne { get; set; }

        /// <summary>
        /// True if alert for TargetTWO  is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsTargetTwo { get; set; }

        /// <summary>
        /// True if alert for StopLoss is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsStopLoss { get; set; }

        /// <summary>
        /// True if alert for Exit is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsExitPrice { get; set; }

        /// <summary>
        /// True if it is new log for client False if it is Old Log
        /// 
        /// </summary>
        public bool IsNewLog { get; set; }

        /// <summary>
        /// ID for status row in a Call status db table
        /// 
        /// </summary>
        public byte IgcCallStatusID { get; set; }

        /// <summary>
        /// Time the alert was generated
        /// 
        /// </summary>
        public DateTime UpdateDateTime { get; set; }

        /// <summary>
        /// Scrip code of the call the alert is set on (the call alert window).
        /// </summary>
        public int ScripCode { get; set; }

        /// <summary>
        /// Alert types chosen in the call alert window: above, below, freeze, above (option 2),
        /// email and popup.
        /// </summary>
        public bool IsAboveActive { get; set; }
        public bool IsBelowActive { get; set; }
        public bool IsFreezeActive { get; set; }
        public bool IsAboveOptTwoActive { get; set; }
        public bool IsEmailActive { get; set; }
        public bool IsPopupActive { get; set; }

        /// <summary>
        /// The call alert window refuses to save unless one of the two amounts is valid.
        /// </summary>
        public bool IsAboveAmountValid { get; set; }
        public bool IsBelowAmountValid { get; set; }

        /// <summary>
        /// Set by the call alert window: the call has an alert, and it is not being edited.
        /// </summary>
        public bool IsCallAlerted { get; set; }
        public bool IsCallEdting { get; set; }
        #endregion Property Region

        #region Private Methods
        private DateTime DateTimeToString(string d)
        {
            // Invariant culture keeps parsing independent of the machine's regional settings; the
            // name says "ToString" but this parses text into a DateTime.
            return DateTime.ParseExact(d, @"yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
        #endregion Private Methods

        #region Over-Ridden Methods

        /// <summary>
        /// This is the Over=Ridden Method To String
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Writes the same 12 fields in the same order the array constructor reads, so the
            // split output can be fed back to that constructor.
            StringBuilder builder = new StringBuilder();

            builder.Append(IgcCallID).Append("^");
            builder.Append(LoginId).Append("^");
            // Flags are written as 0 or 1 so they round-trip through Convert.ToByte on parsing.
            builder.Append(Convert.ToByte(IsTT)).Append("^");
            builder.Append(Convert.ToByte(IsSMS)).Append("^");
            builder.Append(Convert.ToByte(IsEntry)).Append("^");
            builder.Append(Convert.ToByte(IsTargetOne)).Append("^");
            builder.Append(Convert.ToByte(IsTargetTwo)).Append("^");
            builder.Append(Convert.ToByte(IsStopLoss)).Append("^");
            builder.Append(Convert.ToByte(IsExitPrice)).Append("^");
            builder.Append(Convert.ToByte(IsNewLog)).Append("^");
            builder.Append(IgcCallStatusID).Append("^");
            // Uses invariant culture here as parsing does; together with the fixed numeric
            // pattern this keeps the two compatible.
            builder.Append(UpdateDateTime.ToString(@"yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

            return builder.ToString();
        }

        #endregion Over Ridden Methods

        #region ICloneable Members

        /// <summary>
        /// Over Ridden for ICLoneable
        /// 
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // CreateSnapShot comes from the imported Global namespace; the copy's depth depends on
            // that helper.
            return this.CreateSnapShot();
        }

        /// <summary>
        /// Over Ridden Equals
        /// 
        /// </summary>
        /// <param name="tool"></param>
        /// <returns></returns>
        public override bool Equals(object tool)
        {
            if (tool == null)
                return false;

            var alert = tool as CIgniteCallAlert;

            if (alert == null)
                return false;

            // LoginId, IgcCallStatusID and UpdateDateTime are left out, so two records differing
            // only in those fields compare equal.
            if (IgcCallID == alert.IgcCallID &&
                  IsTT == alert.IsTT &&
                  IsSMS == alert.IsSMS &&
                  IsEntry == alert.IsEntry &&
                  IsTargetOne == alert.IsTargetOne &&
                   IsTargetTwo == alert.IsTargetTwo &&
                    IsStopLoss == alert.IsStopLoss &&
                     IsExitPrice == alert.IsExitPrice &&
                      IsNewLog == alert.IsNewLog)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Over-Ridden GetHa
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash comes from a shared helper over the whole object; if it reads fields that
            // Equals ignores, equal records could hash differently in dictionaries.
            return Pelralix.TradeTiger.Global.Util.GetHashCode(this);
        }
        #endregion ICloneable Members
    }
}
