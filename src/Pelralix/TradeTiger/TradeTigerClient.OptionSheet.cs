namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of the client that the main window's option sheet opener (MainWindow.CreateOptionSheetToolWindow, through
    /// Constants.optionChainVM) reads.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Makes the option sheet the opener docks (InitOptionSheet: created once, its events wired) before the scrip's
        /// chain is put in it.
        /// </summary>
        internal void GetOptionSheetHeaders(Global.OptionChainInfo optChainInfo)
        {
            InitOptionSheet(optChainInfo);
        }

        /// <summary>
        /// Makes the integrated option chain the opener docks (InitOptionChain: created once, its events wired) before the
        /// scrip's chain is put in it.
        /// </summary>
        internal void GetOptionChainHeaders(Global.OptionChainInfo optChainInfo)
        {
            InitOptionChain(optChainInfo);
        }
    }
}
