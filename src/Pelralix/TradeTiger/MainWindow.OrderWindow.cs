namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the order-window openers (MainWindow.OpenOrderWinNew, OpenOrderWindowFromShortCut and the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Whether the final-action order window may pop up over this window for the exchange
        /// (OpenOrderWindowShortcutMktWatchItem); when it may not, the user is told to open the wide-screen view.
        /// No rule of it is held, so it allows none.
        /// </summary>
        private bool PopupOrderControl(MainWindow window, string exchangeName)
        {
            return false;
        }
    }
}
