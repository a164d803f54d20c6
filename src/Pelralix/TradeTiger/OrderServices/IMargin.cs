/*
 * The margin contract that the cash and derivative calculators extend and that IOrder.RiskMargin
 * uses; each requirement and limit comes with a display title.
 */
#region using directives
using System;
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface IMargin : ICloneable
    {
        Exchange Exchange { get; set; }
        ProductType ProductType { get; set; }
        /// <summary>
        /// This contract gives no setter, so callers can only read it.
        /// </summary>
        string ProductTypeDescription { get; }

        string CustomerId { get; set; }

        string BuyMarginReqTitle { get; set; }
        decimal BuyMarginReq { get; set; }
        /// <summary>
        /// This display value is nullable while BuyMarginReq is not, so it may be absent.
        /// </summary>
        Nullable<decimal> DisplayBuyMarginReq { get; set; }

        string TradingLimitTitle { get; set; }
        Nullable<decimal> TradingLimit { get; set; }
    }
}
