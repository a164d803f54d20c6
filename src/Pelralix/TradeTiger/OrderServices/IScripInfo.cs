/*
 * Per-scrip figures exposed as IOrder.ScripInfo, raising INotifyPropertyChanged so bound views can
 * refresh. Margins, limits, prices and order value are held as strings, alongside three
 * tradability flags.
 */
#region using directives
using System.ComponentModel;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface IScripInfo :INotifyPropertyChanged 
    {
        string MarginReq { get; set; }
        string TradingLimit { get; set; }
        string ApprQty { get; set; }
        string DayPriceRange { get; set; }
        string LTP { get; set; }
        string ExpiryDate { get; set; }

        string BigTradeMarginPerc { get; set; }
        string RiskTrigMarginPerc { get; set; }
        string RiskMarginBM { get; set; }
        string RiskMarginSM { get; set; }
        string OrderValue { get; set; }

        /// <summary>
        /// The three flags are independent bools, and nothing here ties IsSAMAllowed to SAMMargin
        /// or IsBigTradeAllowed to BigTradeMarginPerc.
        /// </summary>
        bool IsTradable { get; set; }
        bool IsSAMAllowed { get; set; }
        bool IsBigTradeAllowed { get; set; }
        string TradableMargin { get; set; }
        string SAMMargin { get; set; }
    }
}
