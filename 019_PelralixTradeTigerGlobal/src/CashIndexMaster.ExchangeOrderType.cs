namespace Pelralix.TradeTiger.Global
{
    public partial class CashIndexMaster
    {
        /// <summary>
        /// The index's exchange order type as text; 035 OrderControl.16 compares it with the text of
        /// the scrip box. Written for a gap: no piece held it, and nothing sets it.
        /// </summary>
        public string ExchangeOrderType { get; set; }
    }
}
