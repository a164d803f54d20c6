namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Flags that MainWindow's dock-closing handler (MainWindow.dockManager_WindowClosing) reads on a
    /// closing market watch, typed from its uses; beside isLoaded and cloudLimitForCMW.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>Whether the watch is a starter one (on close one with items asks to be saved to the local machine).</summary>
        public bool isStarter;

        /// <summary>Whether the watch differs from its saved copy (on close one with items is saved without asking).</summary>
        public bool isDiff;

        /// <summary>Whether the advanced market watch is at its cloud limit (picks which save question is asked on close).</summary>
        public bool cloudLimitForAMw;
    }
}
