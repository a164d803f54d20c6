/*
 * Execution and status fields inherited by IOrder: exchange order id, executed price and quantity,
 * current status, derivative contract details, and validity and completion flags.
 */
#region using directives
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface IOrderDetail 
    {
        string ShareOrdID { get; set; }
        
        /// <summary>
        /// ExecutedPrice and ExecutedQty are strings, so callers must parse them before doing
        /// arithmetic.
        /// </summary>
        string ExecutedPrice { get; set; }
        string ExecutedQty { get; set; }
        string OrderRMSCode { get; set; }
        OrderCurrentStatus CurrentStatus { get; set; }

        string ChannelCode { get; set; }
        
        int BracketQty { get; set; }
        string ExpiryDate { get; set; }
        string FutOption { get; set; }
        /// <summary>
        /// StrikePrice is a float, unlike the decimal prices on IOrder, so it is subject to binary
        /// rounding.
        /// </summary>
        float StrikePrice { get; set; }

        bool IsValidOrder { get; set; }
        string InstrType { get; set; }
        string OptionType { get; set; }

        bool IsPriceFromOtherModule { get; set; }
        bool IsParentCompleted { get; set; }
        int EDISPlacedQty { get; set; }
    }
}
