using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Utilities
{
    /// <summary>
    /// Openers the ribbon's advanced tools and services items (MainWindow.rbActiveTOTP_Click, rmiAdvSamplePlans_Click and the others) call.
    /// </summary>
    public static partial class Utilities
    {
        /// <summary>Opens the position size planner page (the Position Size Planner item), owned by the window.</summary>
        public static void ShowTPostionPlanner(Window owner)
        {
            WebLinks.OpenWebLink(owner, WebLinks.PositionPlanner, string.Empty, WebLinks.OpenNewWindow);
        }

        /// <summary>Brings up the trading call tracker (last day) tool window of the main window, if one is docked.</summary>
        public static void ShowTradingCallTrackerLastDay(Window owner)
        {
            GlobalMethods.ManageWindowState(owner as MainWindow ?? MainWindow.Reference, Messages.TRADING_CALL_TRACKER, true);
        }

        /// <summary>Brings up the child tool window of the key inside the main window (IV scanner, controlled trades report).</summary>
        public static void OpenChildInsideMarketWatch(Window owner, string key, bool activate)
        {
            if (activate)
                GlobalMethods.ManageWindowState(owner as MainWindow ?? MainWindow.Reference, key, true);
        }

        /// <summary>Same, with the layout to restore and whether it is a restore (no layout is kept for these windows).</summary>
        public static void OpenChildInsideMarketWatch(Window owner, string key, string layoutName, bool isRestore, bool activate)
        {
            OpenChildInsideMarketWatch(owner, key, activate);
        }

        /// <summary>Opens the DDPI (demat debit and pledge instruction) page, WebLinks.DPPledge, owned by the window.</summary>
        public static void OpenWindow(Window owner)
        {
            WebLinks.OpenWebLink(owner, WebLinks.DPPledge, string.Empty, WebLinks.OpenSecure);
        }
    }
}
