using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class TradeTigerClient
    {
        /// <summary>
        /// Whether the trading link's session is up (Constants.IsTSSessionConnected, set by the log-in reply), so that a
        /// client request can be sent (MainWindow.cmbPBClientList_KeyDown).
        /// </summary>
        public bool GetConnectionFlag()
        {
            return Constants.IsTSSessionConnected;
        }
    }
}
