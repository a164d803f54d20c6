/*
 * Trading plan settings exposed as IOrder.IgPlan; capital allocation and cash limit are decimals,
 * while the risk and position figures are strings.
 */
#region using directives
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface IPlan
    {
        string TradingStyle { get; set; }
        decimal CapitalAllocation { get; set; }
        string RiskPerTradePercenrage { get; set; }
        string IgniteRiskRatio { get; set; }
        string IgnitePosition { get; set; }
        decimal CashLimit { get; set; }
        string RiskPerTradeRupees { get; set; }
    }
}
