using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Records a user action on the admin report (mnuSave_ItemClick after an export, the layout
        /// restore after reading the layout): the report's new-report tracking record with the admin
        /// report's name and the action, handed to UATLogger as the other reports' action records are.
        /// </summary>
        private void C(Constants.eUserAction action)
        {
            UATNewReport userAction = new UATNewReport();
            userAction.ReportType = ReportsName.AdminRep.ToString();
            userAction.UserAction = action;
            UATLogger.Log(userAction);
        }
    }
}
