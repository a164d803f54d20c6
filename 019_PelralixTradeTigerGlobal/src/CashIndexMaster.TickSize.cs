namespace Pelralix.TradeTiger.Global
{
    public partial class CashIndexMaster
    {
        /// <summary>
        /// The index's tick size as the NCDEX master gives it (the first word of the index record's details;
        /// NXExchange). Written for a gap: no piece held it.
        /// </summary>
        public string TickSize { get; set; }
    }
}
