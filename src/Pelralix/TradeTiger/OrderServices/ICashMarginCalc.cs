/*
 * Extends the shared margin contract with cash segment figures: buy margin percentage, margin
 * percentage and risk margin requirement, each paired with a display title, plus further
 * percentages and two margin check values.
 */
#region using directives
using System;
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface ICashMarginCalc:IMargin,ICloneable
    {
        string BuyMarginPercentageTitle { get; set; }
        decimal BuyMarginPercentage { get; set; }
        string MarginPercentageTitle { get; set; }
        decimal MarginPercentage { get; set; }
        string RiskMarginReqTitle { get; set; }
        decimal RiskMarginReq { get; set; }
        /// <summary>
        /// RiskMarginReqSM has no title property of its own, unlike RiskMarginReq.
        /// </summary>
        decimal RiskMarginReqSM { get; set; }
        decimal CashMarginPer { get; set; }
        decimal NSETMCashMarginSpecialPer { get; set; }
        decimal RiskMarginPer { get; set; }
        decimal MarginCheck { get; set; }
        decimal MarginCheckWithExPos { get; set; }
    }
}
