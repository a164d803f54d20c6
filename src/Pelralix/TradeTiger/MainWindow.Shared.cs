using System.Windows;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MenuContainer;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The main window's state that many of its members share.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// UnlockTimerTick DispatcherTimer.
        /// </summary>
        DispatcherTimer UnlockTimerTick = new DispatcherTimer();

        /// <summary>
        /// TimerTSHeartBeat Dispatcher Timer
        /// </summary>
        DispatcherTimer TimerTSHeartBeat = new DispatcherTimer();

        /// <summary>
        /// TimerFSHeartBeat Dispatcher Timer
        /// </summary>
        DispatcherTimer TimerFSHeartBeat = new DispatcherTimer();

        /// <summary>
        /// The trading and feed server heartbeat threads (made when first started, cleared when stopped).
        /// </summary>
        System.Threading.Thread tHeartBeatTS, tHeartBeatFS;

        /// <summary>
        /// Populate to list flag
        /// </summary>
        public bool IsPopulateToList = true;

        /// <summary>
        /// Common resource dictionary
        /// </summary>
        ResourceDictionary resource;

        /// <summary>
        /// The main Market Watch Menu Button Menu Item.
        /// </summary>
        ContextMenuControl contextMenu = new ContextMenuControl();

        /// <summary>
        /// Market context menu.
        /// </summary>
        MktContextMenu mktCMenu = new MktContextMenu();

        /// <summary>
        /// Strategy context menu.
        /// </summary>
        StgyContextMenuControl stgycontextMenu = new StgyContextMenuControl();

        bool isLostPbFocusFired = true;

        bool isFirstTime = true;

        /// <summary>
        /// CustId for IsLicenseValid
        /// </summary>
        string CustId = string.Empty;

        public bool IsUnlockSucces = false;

        /// <summary>
        /// The running numbers of the market watch, custom, MF, portfolio and strategy watch windows, each
        /// raised when a window of its kind is opened and used in its key, name and title.
        /// </summary>
        internal int MarketWatchIndex, CMarketWatchIndex, MFMarketWatchIndex, PortfwatchIndex, StgyMarketWatchIndex;

        /// <summary>Set while a floating tool window is being closed.</summary>
        bool IsFloatingWindowClosing;

        /// <summary>The feed and trading server reconnect attempts since the last good connection.</summary>
        internal int CounterFSDisconnected, CounterTSDisconnected;

        /// <summary>The stay-signed-in details of the last log-in.</summary>
        internal Pelralix.TradeTiger.Global.StayLoggedIn LoggedInData;
    }
}
