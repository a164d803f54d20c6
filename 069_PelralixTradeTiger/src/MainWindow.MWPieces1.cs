using System.Collections.Generic;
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
    }
}
