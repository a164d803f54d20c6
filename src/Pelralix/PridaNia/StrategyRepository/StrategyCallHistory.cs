/*
 * Holds the values of one strategy-call history entry: update time, alert price, status id and
 * text, detail status id, alert code and remark. Each property only reads or writes its private
 * field, with no checks or extra logic. A copy can be made from an existing entry, and AlertCode
 * must then be set separately if it is needed.
 */
using System;
using Pelralix.PridaNia.Global;
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.StrategyRepository
{
    /// <summary>
    /// One entry in a call's history, as shown in the history list. Its properties do not raise
    /// change notifications.
    /// </summary>
    public class StrategyCallHistory : Notifier
    {
        # region - public members -
        /// <summary>
        /// Copies every value except AlertCode, which stays null.
        /// </summary>
        public StrategyCallHistory(StrategyCallHistory strategyCallHistory)
        {
            // The source is read without a null check, so passing null throws
            // NullReferenceException here, before any value is copied.
            this.UpdateDateTime = strategyCallHistory.UpdateDateTime;
            this.AlertPrice = strategyCallHistory.AlertPrice;
            this.StatusID = strategyCallHistory.StatusID;
            this.DetailStatusID = strategyCallHistory.DetailStatusID;
            this.Status = strategyCallHistory.Status;
            this.Remark = strategyCallHistory.Remark;
        }

        /// <summary>
        /// Fields keep their defaults: DateTime.MinValue, zero for the numbers and null for the
        /// strings.
        /// </summary>
        public StrategyCallHistory(){}
      
        public DateTime UpdateDateTime
        {
            get { return this.updateDateTime; }
            set { this.updateDateTime = value; }
        }

        /// <summary>
        /// A float keeps about seven significant digits, so prices with more digits are rounded.
        /// </summary>
        public float AlertPrice
        {
            get { return this.alertPrice; }
            set { this.alertPrice = value; }
        }

        public int StatusID
        {
            get { return this.statusId; }
            set { this.statusId = value; }
        }

        /// <summary>
        /// Status is not derived from StatusID, so changing one does not update the other.
        /// </summary>
        public string Status
        {
            get { return this.status; }
            set { this.status=value; }
        }
     
        public int DetailStatusID
        {
            get { return this.detailStatusId;  }
            set { this.detailStatusId = value; }
        }

        public string AlertCode 
        { 
            get { return this.alertCode; }
            set { this.alertCode = value; }
        }
        
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }
     
        # endregion

        #region - private members - 
        private DateTime updateDateTime;
        private float alertPrice;
        private int statusId;
        private string status;
        private int detailStatusId;
        private string alertCode;
        private string remark;
        #endregion
    }
     
}
