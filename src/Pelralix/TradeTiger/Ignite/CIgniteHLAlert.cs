using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// This is the Ignite Hit List Alert Class
    /// </summary>
    [Serializable]
    public class CIgniteHLAlert : ICloneable
    {
        #region Constructor
        /// <summary>
        /// This is the Hit List Alert constructor
        /// 
        /// </summary>
        public CIgniteHLAlert()
        {
        }
        /// <summary>
        /// Expects at least 10 fields in wire order; a shorter array throws
        /// IndexOutOfRangeException and non-numeric fields throw from Convert.
        /// </summary>
        public CIgniteHLAlert(string[] sAlert)
        {
            IgcHitListID = Convert.ToInt32(sAlert[0].Trim());
            LoginId = sAlert[1].Trim();
            // Flags arrive as "0" or "1"; any non-zero byte reads as true, and non-numeric text
            // throws.
            IsTT = Convert.ToBoolean(Convert.ToByte(sAlert[2].Trim()));
            IsSMS = Convert.ToBoolean(Convert.ToByte(sAlert[3].Trim()));
            IsDemPr1 = Convert.ToBoolean(Convert.ToByte(sAlert[4].Trim()));
            IsDemPr2 = Convert.ToBoolean(Convert.ToByte(sAlert[5].Trim()));
            IsSupplyPr1 = Convert.ToBoolean(Convert.ToByte(sAlert[6].Trim()));
            IsSupplyPr2 = Convert.ToBoolean(Convert.ToByte(sAlert[7].Trim()));

            // Status id must be 0 to 255 or Convert throws OverflowException.
            IgcStatusID = Convert.ToByte(sAlert[8].Trim());
            // The timestamp must be exactly in the "yyyy-MM-dd HH:mm:ss" shape, e.g. "2020-03-05
            // 14:07:09", or FormatException is thrown.
            UpdateDateTime = DateTimeToString(sAlert[9].Trim());
        }

        #endregion Constructor

        #region Property Region
        /// <summary>
        /// Id for row in db
        /// 
        /// </summary>
        public int IgcHitListID { get; set; }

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
        /// True if alert for Demand1 is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsDemPr1 { get; set; }

        /// <summary>
        /// True if alert for Demand2 is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsDemPr2 { get; set; }

        /// <summary>
        /// True if alert for Supply1 is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsSupplyPr1 { get; set; }

        /// <summary>
        /// True if alert for Supply2  is Pussed False 
        /// if alert is disabled or not applicable
        /// 
        /// </summary>
        public bool IsSupplyPr2 { get; set; }

        /// <summary>
        /// ID for status row in a HitList status db table
        /// 
        /// </summary>
        public byte IgcStatusID { get; set; }

        /// <summary>
        /// Time the alert was generated
        /// 
        /// </summary>
        public DateTime UpdateDateTime { get; set; }

        /// <summary>
        /// Email notice chosen in the hit level alert window (SMS is IsSMS).
        /// </summary>
        public bool IsEmailSelected { get; set; }

        /// <summary>
        /// Conditions chosen in the hit level alert window: high, low, open and close.
        /// </summary>
        public bool IsHighSelected { get; set; }
        public bool IsLowSelected { get; set; }
        public bool IsOpenSelected { get; set; }
        public bool IsCloseSelected { get; set; }

        /// <summary>
        /// Taken from the hit list row when the window makes a new alert.
        /// </summary>
        public bool IsIchartCmdReceived { get; set; }
        public bool IsSubscribed { get; set; }

        /// <summary>
        /// Set by the hit level alert window on each load: the alert shows, and the condition
        /// group is disabled.
        /// </summary>
        public bool ShowAlert { get; set; }
        public bool IsConditionEnabled { get; set; }
        #endregion Property Region

        #region Private Methods
        private DateTime DateTimeToString(string d)
        {
            // Parses with invariant culture so the result does not depend on regional settings.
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
            StringBuilder builder = new StringBuilder();

            // The field order mirrors the array constructor (10 fields, caret-separated), keeping
            // output re-parseable.
            builder.Append(IgcHitListID).Append("^");
            builder.Append(LoginId).Append("^");
            builder.Append(Convert.ToByte(IsTT)).Append("^");
            builder.Append(Convert.ToByte(IsSMS)).Append("^");
            builder.Append(Convert.ToByte(IsDemPr1)).Append("^");
            builder.Append(Convert.ToByte(IsDemPr2)).Append("^");
            builder.Append(Convert.ToByte(IsSupplyPr1)).Append("^");
            builder.Append(Convert.ToByte(IsSupplyPr2)).Append("^");
            builder.Append(IgcStatusID).Append("^");
            // The fixed numeric pattern produces text that the ParseExact in the constructor
            // accepts.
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
            // The copy is produced by the imported CreateSnapShot helper.
            return this.CreateSnapShot();
        }

        /// <summary>
        /// Over-Ridden GetHa
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is computed by the shared Util helper over the whole instance rather than
            // over the fields Equals compares.
            return Pelralix.TradeTiger.Global.Util.GetHashCode(this);
        }

        /// <summary>
        /// Over Ridden Equals
        /// 
        /// </summary>
        /// <param name="Other"></param>
        /// <returns></returns>
        public override bool Equals(object Other)
        {
            if (Other == null)
                return false;

            var hlAlert = Other as CIgniteHLAlert;

            if (hlAlert == null) { return false; }

                      // LoginId, IgcStatusID and UpdateDateTime are not compared, so records
                      // differing only there are treated as equal.
                      if (IgcHitListID == hlAlert.IgcHitListID &&
                                 IsTT == hlAlert.IsTT &&
                                     IsSMS == hlAlert.IsSMS &&
                                        IsDemPr1 == hlAlert.IsDemPr1 &&
                                 IsDemPr2 == hlAlert.IsDemPr2 &&
                             IsSupplyPr1 == hlAlert.IsSupplyPr1 &&
                                         IsSupplyPr2 == hlAlert.IsSupplyPr2)
                                         return true;


            return false;
        }
        #endregion ICloneable Members
    }
}
