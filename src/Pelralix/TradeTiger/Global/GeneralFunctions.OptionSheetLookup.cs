using Pelralix.TradeTiger.OptionChain;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The option chain lookups the main window's price alert tool (MainWindow.ToolsPriceAlert_Click) reads.
    /// </summary>
    public static partial class GeneralFunctions
    {
        /// <summary>
        /// The symbol (scrip code) of the contract of that option type in the focused row of the client's option sheet:
        /// the row's call for CE or call, else its put; null when no row is focused.
        /// </summary>
        public static string ReturnSymbol(string optionType)
        {
            OptionSheet sheet = TradeTigerClient.Reference.UcOptionSheet;
            DerivativeOptionChain row = sheet == null ? null : sheet.grdOptionChain.GetFocusedRow() as DerivativeOptionChain;
            if (row == null)
                return null;
            CallsNPuts contract = optionType == Constants.CE || optionType == Constants.call ? row.Calls : row.Puts;
            return contract == null ? null : contract.ScripCode;
        }

        /// <summary>The instrument name of a derivative scrip (DerScripMaster.InstrumentName); null for any other scrip.</summary>
        public static string ReturnInstrument(ScripMaster scrip)
        {
            DerScripMaster contract = scrip as DerScripMaster;
            return contract == null ? null : contract.InstrumentName;
        }
    }
}
