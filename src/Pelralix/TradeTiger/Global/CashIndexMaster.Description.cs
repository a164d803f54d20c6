namespace Pelralix.TradeTiger.Global
{
    public partial class CashIndexMaster
    {
        /// <summary>
        /// The index's symbol and its scrip type as the BSE index master gives them (BCExchange).
        /// </summary>
        public string IndexDescription { get; set; }
        public string IndexType { get; set; }
    }
}
