/*
 * Carries the details of an alert-to-trade user action as public fields on top of the shared
 * UATHeader data. The caller chooses the transaction code, and the class does not override
 * ToString.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATAlertToTradeData : UATHeader
    {
        #region Fields

        public int ConditionParameter;
        public int PriceParameter;
        public string ValidityDate;
        public string AlertStatus;
        public string OrderSetting;
        public string UniqueId;
        public string ToolKey;
        /// <summary>
        /// Nullable, so a time that was never set stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? InitiatedDate;
        public DateTime? UpdatedTime;
        public string GraphKey;
        public string DisplayPerc;
        public Single RetracementPerc;
        #endregion Fields

        #region Constructor

        public UATAlertToTradeData(int TransactionCode)
            : base()
        {
            this.TranCode = TransactionCode;
        }

        /// <summary>
        /// Leaves TranCode at whatever the UATHeader constructor assigned, so callers using this
        /// form must set it themselves.
        /// </summary>
        public UATAlertToTradeData()
            : base()
        {
        }
        #endregion Constructor
    }

}
