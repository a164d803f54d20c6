using System.Collections.Generic;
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

        /// <summary>
        /// The client codes shared with this user (client id to the code it is shared under), kept in memory; the
        /// client selection (MainWindow.cmbPBClientList_KeyDown) resolves a typed client through it.
        /// </summary>
        public Dictionary<string, string> CodeSharingData { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Clears what the client's open order and MF report screens hold for the previous client when another client
        /// is chosen (MainWindow.cmbPBClientList_KeyDown).
        /// </summary>
        public void ResetValuesOnCustomerSelectionChange()
        {
            if (oNormalOrderWindow != null)
            {
                oNormalOrderWindow.ResetValuesOnCustomerSelectionChange();
            }
            if (oMFOrderReportControl != null)
            {
                oMFOrderReportControl.MFReports_ResetFunds();
            }
        }
    }
}
