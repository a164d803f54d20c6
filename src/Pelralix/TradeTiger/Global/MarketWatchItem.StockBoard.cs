namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A stock board row as its list subscribes it and its reader matches news on it (UCStockTabContent,
    /// StockViewCoreData.UpdateStockViewDashBoards).
    /// </summary>
    public partial class MarketWatchItem
    {
        /// <summary>The row's field the item is for (the list's DocNoteValidity).</summary>
        public string FieldName { get; set; }

        /// <summary>The item's state (Constants.NEW for a row the list takes).</summary>
        public string Status { get; set; }

        /// <summary>The key of the stock board row (its exchange and scrip code).</summary>
        public string Key { get; set; }

        /// <summary>The scrip's ticker.</summary>
        public string TickerSymbol { get; set; }
    }
}
