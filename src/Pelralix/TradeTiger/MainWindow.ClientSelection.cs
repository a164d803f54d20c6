using System.Collections.Generic;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.MutualFund;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the chosen client's customer profile, as the mutual fund trade exchange holds it, in the open MF report
        /// window (MainWindow.cmbPBClientList_KeyDown).
        /// </summary>
        private void UpdateCustomerProfileOnCustomerChangeFromCombo(List<CustomerProfileResponce> profiles)
        {
            if (TradeTigerClient.Reference.oMFOrderReportControl != null)
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFRepCustomerProfileResponce(profiles);
            }
        }

        /// <summary>
        /// Shows the chosen client's positions, as the mutual fund trade exchange holds them, in the open MF report
        /// window (MainWindow.cmbPBClientList_KeyDown).
        /// </summary>
        private void UpdatePositionReportsOnCustomerChangeFromCombo(List<PositionReportResponse> positions)
        {
            if (TradeTigerClient.Reference.oMFOrderReportControl != null)
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFRepPositionReport(positions);
            }
        }

        /// <summary>
        /// Makes the client chosen in the client list (App.CurrentClientInfo) the one the cash reports are for: the
        /// selected client's id and name (UserInfo.ClientCustId, UserInfo.ClientCustName).
        /// </summary>
        private void cmbPBClientList_SelectionChanged()
        {
            if (App.CurrentClientInfo != null)
            {
                UserInfo.ClientCustId = App.CurrentClientInfo.CustomerID;
                UserInfo.ClientCustName = App.CurrentClientInfo.CustomerName;
            }
        }

        /// <summary>
        /// Makes the client chosen in the client list the one the F&amp;O reports are for: the same selected client
        /// the cash reports read.
        /// </summary>
        private void cmbParentsFO_SelectionChanged()
        {
            cmbPBClientList_SelectionChanged();
        }

        /// <summary>
        /// Keeps the client chosen in the client list (an AdminUserInfo item) as the current client
        /// (App.CurrentClientInfo); typed text that matches no item leaves it as it is.
        /// </summary>
        private void HandleSelectionChnageForPBClient(XComboBox clientList, KeyEventArgs e, bool isFromMouse)
        {
            AdminUserInfo chosen = clientList.SelectedItem as AdminUserInfo;
            if (chosen != null)
            {
                App.CurrentClientInfo = chosen;
            }
        }

        /// <summary>
        /// Lays out again a report tool window of the dock site after another client is chosen, so that it shows the
        /// chosen client's data.
        /// </summary>
        private void RefreshToolWindowOnCustomerSelection(ToolWindow toolWindow)
        {
            toolWindow.UpdateLayout();
        }
    }
}
