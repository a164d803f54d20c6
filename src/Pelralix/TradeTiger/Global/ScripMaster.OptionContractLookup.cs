namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The option contract lookup the main window's price alert tool (MainWindow.ToolsPriceAlert_Click) reads.
    /// </summary>
    public abstract partial class ScripMaster
    {
        /// <summary>
        /// The scrip master entry of an option contract: the derivative entry of that symbol (scrip code) on the exchange
        /// of the client's option sheet whose strike is the given one; null when none is loaded.
        /// </summary>
        public static ScripMaster GetScripMasterFromUTID(string symbol, string strikePrice)
        {
            OptionChain.OptionSheet sheet = TradeTigerClient.Reference.UcOptionSheet;
            if (sheet == null || sheet.SelectedScrip == null || symbol == null)
                return null;
            DerScripMaster contract = MarketData.FetchScrip(sheet.SelectedScrip.Exchange, symbol) as DerScripMaster;
            return contract != null && contract.StrikePrice.ToString() == strikePrice ? contract : null;
        }
    }
}
