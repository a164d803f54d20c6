using System;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The log-out that the general trading server asks for (its LogoutRequest, which GETExchange.ParseData hands to
    /// TradingManager's MainViewModel), done by the window's own log-in and log-off on the window's thread.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Makes the log-in window ready (OpenLoginWindow), queued on the window's thread.
        /// </summary>
        internal void OpenLoginOnServerRequest()
        {
            Dispatcher.BeginInvoke(new Action(() => OpenLoginWindow(null, null)));
        }

        /// <summary>
        /// Logs the session off as the ribbon's log-off does with no sender (no question asked), queued on the
        /// window's thread.
        /// </summary>
        internal void LogOffOnServerRequest()
        {
            Dispatcher.BeginInvoke(new Action(() => LogOff_Click(null, null)));
        }
    }
}
