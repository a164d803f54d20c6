namespace Pelralix.TradeTiger.Global
{
    public partial class CashIndexMaster
    {
        /// <summary>
        /// The index's exchange order type as text; OrderControl's risk checks (CheckRiskDataValidationForLimitMKT,
        /// CheckRiskDataValidationForSellCNCScrip_Index) compare it with the text of the scrip box. Nothing sets it.
        /// </summary>
        public string ExchangeOrderType { get; set; }
    }
}
