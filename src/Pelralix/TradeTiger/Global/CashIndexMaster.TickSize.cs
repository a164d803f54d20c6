namespace Pelralix.TradeTiger.Global
{
    public partial class CashIndexMaster
    {
        /// <summary>
        /// The index's tick size as the NCDEX master gives it (the first word of the index record's details;
        /// NXExchange).
        /// </summary>
        public string TickSize { get; set; }

        /// <summary>The index's token as a number (its IndexCode; 0 when that is not one), as the advanced market summary picks its default index.</summary>
        public int SecurityToken
        {
            get { int token; return int.TryParse(IndexCode, out token) ? token : 0; }
        }
    }
}
