using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>The browser's tool window (MainWindow's browser panes name its Navigated handler; the unlock flow hands it on).</summary>
        internal ToolWindow toolBrowWin;

        /// <summary>The terminal's lock screen, which the unlock flow sizes and shows (none until one is made).</summary>
        internal LockScreenWindow LockUnlockWindow;

        /// <summary>
        /// The two-factor request of an unlock (LoginRepository.OnTwoFactorRequest, set by UnlockProcess). It refuses:
        /// nothing is sent, so no unlock is verified through it.
        /// </summary>
        public void LoginControl_OnLoginTradeRequest(Constants.TradeRequest request, string message)
        {
        }
    }
}
