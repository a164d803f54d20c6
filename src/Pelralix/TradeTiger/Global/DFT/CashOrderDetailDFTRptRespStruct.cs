/*
 * Holds one cash order detail response row as plain mutable fields behind uppercase properties,
 * with no logic of its own. A caller creates an instance and fills properties one at a time. No
 * property is tied to another, so any order of assignment gives the same state and any mix of
 * values can be stored.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    public class CashOrderDetailDFTRptRespStruct
    {
        /// <summary>
        /// The constructor sets nothing, so every string starts as null and every Int64 as 0 until
        /// assigned. A reader cannot tell an unset number from one that was set to 0.
        /// </summary>
        public CashOrderDetailDFTRptRespStruct()
        {

        }
        #region MemberVariables
        string requestStatus;
        string exchAckDateTime;
        string orderDisplayStatus;
        /// <summary>
        /// Quantity, prices and id are whole Int64 numbers, and nothing checks their sign or range,
        /// so negative values are kept exactly as given.
        /// </summary>
        Int64 orderQty;
        Int64 orderPrice;
        Int64 orderTriggerPrice;
        Int64 orderTrailingPrice;
        Int64 orderTargetPrice;
        Int64 upperPrice;
        Int64 childSlPrice;
        Int64 lowerPrice;
        string advStatus;
        Int64 orderId;
        string errorMsg;
        #endregion
        /// <summary>
        /// Each property below only passes its value through: the getter returns its own field and
        /// the setter stores the value unchanged. There is no validation, trimming or null check.
        /// </summary>
        public string REQUEST_STATUS
        {
            get { return requestStatus; }
            set
            {
                requestStatus = value;
            }
        }
        public string EXCH_ACK_DATE_TIME
        {
            get { return exchAckDateTime; }
            set
            {
                exchAckDateTime = value;
            }
        }
        public string ORDER_DISPLAY_STATUS
        {
            get { return orderDisplayStatus; }
            set
            {
                orderDisplayStatus = value;
            }
        }
        public Int64 ORDER_QTY
        {
            get { return orderQty; }
            set
            {
                orderQty = value;
            }
        }
        public Int64 ORDER_PRICE
        {
            get { return orderPrice; }
            set
            {
                orderPrice = value;
            }
        }
        public Int64 ORDER_TRIGGER_PRICE
        {
            get { return orderTriggerPrice; }
            set
            {
                orderTriggerPrice = value;
            }
        }
        public Int64 ORDER_TRAILING_PRICE
        {
            get { return orderTrailingPrice; }
            set
            {
                orderTrailingPrice = value;
            }
        }
        public Int64 ORDER_TARGET_PRICE
        {
            get { return orderTargetPrice; }
            set
            {
                orderTargetPrice = value;
            }
        }
        public Int64 UPPER_PRICE
        {
            get { return upperPrice; }
            set
            {
                upperPrice = value;
            }
        }
        public Int64 CHILD_SL_PRICE
        {
            get { return childSlPrice; }
            set
            {
                childSlPrice = value;
            }
        }
        public Int64 LOWER_PRICE
        {
            get { return lowerPrice; }
            set
            {
                lowerPrice = value;
            }
        }
        public string ADVSTATUS
        {
            get { return advStatus; }
            set
            {
                advStatus = value;
            }
        }
        public Int64 ORDER_ID
        {
            get { return orderId; }
            set
            {
                orderId = value;
            }
        }
        /// <summary>
        /// Accepts any text, including null or empty. Nothing in this class checks it against
        /// REQUEST_STATUS or any other member.
        /// </summary>
        public string ERROR_MSG
        {
            get { return errorMsg; }
            set
            {
                errorMsg = value;
            }
        }
    }
}
