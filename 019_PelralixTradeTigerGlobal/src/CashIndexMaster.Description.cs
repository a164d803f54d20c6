namespace Pelralix.TradeTiger.Global
{
    public partial class CashIndexMaster
    {
        /// <summary>
        /// The index's symbol and its scrip type as the BSE index master gives them (069 BCExchange). Written for a
        /// gap: no piece held them.
        /// </summary>
        public string IndexDescription { get; set; }
        public string IndexType { get; set; }
    }
}
