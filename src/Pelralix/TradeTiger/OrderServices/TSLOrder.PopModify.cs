using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class TSLOrder
    {
        /// <summary>
        /// IOrder.TraderID ... IsConfirmed: the report values RptModifyCancelOrder copies onto a modify,
        /// cancel or square-off order (see IOrder.TraderID).
        /// </summary>
        public string TraderID { get; set; }
        public int BoardLot { get; set; }
        public string DealerCode { get; set; }
        public string DealerId { get; set; }
        public string ReferenceNo { get; set; }
        public int OriginalQuantity { get; set; }
        public string ProductName { get; set; }
        public string PourSPrice { get; set; }
        public string ExchangeOrderNumber { get; set; }
        public bool IsConfirmed { get; set; }

        /// <summary>
        /// ITSLOrder.TSLTriggerPrice and TrailingGap: the trailing stop loss's trigger price and gap as the order
        /// report gives them (see IOrder.TSLTriggerPrice).
        /// </summary>
        public decimal TSLTriggerPrice { get; set; }
        public decimal TrailingGap { get; set; }
    }
}
