using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// The strike the main window's price alert tool (MainWindow.ToolsPriceAlert_Click) reads from the option
    /// sheet's focused contract.
    /// </summary>
    public partial class CallsNPuts
    {
        /// <summary>
        /// The strike of the contract: the strike price of its scrip master entry (DerScripMaster.StrikePrice) on the
        /// exchange of the client's option sheet; 0 when none is loaded.
        /// </summary>
        public float GetStrikePrice()
        {
            OptionSheet sheet = TradeTigerClient.Reference.UcOptionSheet;
            DerScripMaster contract = sheet == null || sheet.SelectedScrip == null ? null : MarketData.FetchScrip(sheet.SelectedScrip.Exchange, ScripCode) as DerScripMaster;
            return contract == null ? 0 : contract.StrikePrice;
        }
    }
}
