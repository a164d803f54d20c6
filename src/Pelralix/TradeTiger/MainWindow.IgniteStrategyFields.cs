using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.Login;
using Pelralix.TradeTiger.StrategyMarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main window state that its handlers read (TTRemoteSupport_Click, InstantiateStrategyMarketWatch, mnuItemViewMarketDepthStgy_Click ...). Obfuscated names are kept
    /// as the callers read them.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Backing field of UnLockWindow (the unlock login window).
        /// </summary>
        LoginNew ip;

        /// <summary>
        /// Subscribers of the static OnDataRequest event, combined and removed with Interlocked.CompareExchange.
        /// </summary>
        static OnDataRequestHandler jh;

        /// <summary>
        /// Path of the remote support executable (TTRemoteSupport_Click: deleted before the package is extracted
        /// beside it, then opened). Nothing gives it a value.
        /// </summary>
        string ij;

        /// <summary>
        /// The ignite call generation window (buy/sell); cleared by its Closed handler so the next call builds a new one.
        /// </summary>
        DXWindow il;

        /// <summary>
        /// The ignite hit list generation pane (CreateIgniteHitListGenToolWindow), floated in dockSiteMain.
        /// </summary>
        ToolWindow im;

        /// <summary>
        /// The strategy market watch control last made (InstantiateStrategyMarketWatch creates it and wires its handlers) or focused
        /// (mnuItemViewMarketDepthStgy_Click takes it from DicStgyMarketWatchCollection by the last focused key).
        /// </summary>
        StrategyMarketWatchControl stgymktWatchControl;
    }
}
