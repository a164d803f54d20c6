/*
 * Carries the fields of a trade confirmation, such as order identifiers, contract details,
 * quantities, prices and advanced-order fields, all as plain settable properties. The exchange
 * time is the one exception: setting the numeric exDateTime also fills the read-only string
 * ExDateTime, formatted as dd/MM/yyyy HH:mm:ss by Utility.ConvertLongToDateString.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    public class FOTradeConfirmationResponse
    {
        public string Exchange { get; set; }
        public Int64 CustID { get; set; }
        public Int32 ExAckCode { get; set; }
        public string PelralixOrderID { get; set; }
        public string ErrorMessage { get; set; }
        public string ExchangeOrderID { get; set; }
        public string ExchangeGTDDate { get; set; }
        public Int64 DisclosedQty { get; set; }
        public Int32 PelralixToken { get; set; }
        public string InstType { get; set; }
        public string ScripSymbol { get; set; }
        public Int64 ExpiryDate { get; set; }
        public Int32 StrikePrice { get; set; }
        public string OptionType { get; set; }
        public Int32 BuySellIndicator { get; set; }
        public Int64 OrderQty { get; set; }
        public Int32 OrderPrice { get; set; }
        public Int32 TriggerPrice { get; set; }
        public string OpenClose { get; set; }

        private Int64 _exDateTime = 0;

        public Int64 exDateTime
        {
            get
            {
                return _exDateTime;
            }
            set
            {
                // The conversion runs only when the value changes; because the field starts at 0,
                // assigning 0 on a new object leaves ExDateTime null.
                if (_exDateTime != value)
                {
                    _exDateTime = value;
                    this.ExDateTime = Utility.ConvertLongToDateString(this.exDateTime, "dd/MM/yyyy HH:mm:ss");
                }
            }
        }
        /// <summary>
        /// This differs from exDateTime only by letter case; its setter is private, so the text can
        /// only come from assigning exDateTime.
        /// </summary>
        [SkipProperty]
        public string ExDateTime { get; private set; }

        public string ExchangeGTD { get; set; }
        public Int64 RemainingQty { get; set; }
        public string OrderExeNumber { get; set; }
        public Int64 OrderExeQuantity { get; set; }
        public Int32 OrderExePrice { get; set; }
        public Int32 CounterTradeOrderNumber { get; set; }
        public Int32 OrderTrailingPrice { get; set; }
        public Int32 OrderTargetPrice { get; set; }
        public Int32 UpperPrice { get; set; }
        public Int32 ChildSLPrice { get; set; }
        public Int32 LowerPrice { get; set; }
        public string AdvOrderType { get; set; }
        public Int64 CoverOrderId { get; set; }
    }
}
