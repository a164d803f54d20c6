using System;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Master record for a scrip that holds both its NSE and BSE codes.
    /// </summary>
    [Serializable]
    public class StockViewScrip
    {
        public StockViewScrip() { }
        public int NseScripcode { get; set; }
        public int BseScripCode { get; set; }
        public string ISINCode { get; set; }
        public string ScripName { get; set; }
        public string IndustryName { get; set; }
        /// <summary>
        /// Version number read by the master collection to find the highest value.
        /// </summary>
        public int UpdateVersion { get; set; }
        public bool IsActive { get; set; }

        // For the stock board's reader (StockViewCoreData.UpdateStockViewDashBoards): a scrip of the board as
        // the server lists it, its exchange time above 0 keeping it on the board.
        public int ScripCode { get; set; }
        public string TickerSymbol { get; set; }
        public string Exchange { get; set; }
        public long ExchangeTimeLong { get; set; }
    }
}
