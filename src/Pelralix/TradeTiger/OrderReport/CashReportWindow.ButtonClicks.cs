using DevExpress.Xpf.Bars;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        private void btnClick_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var _clickButton = sender as Button;

                if (_clickButton != null)
                {
                    // The control's Name must match a ReportOptions member exactly, or the parse
                    // throws and the click is only logged.
                    var _clickName = EnumHelper.Parse<ReportOptions>(_clickButton.Name);

                    if (_clickName == ReportOptions.btn_DownloadReport)
                    {
                        if (this.ReportName == ReportsName.SecurityReport)
                        {
                            _clickName = ReportOptions.DownloadSecurityReport;
                        }
                    }

                    // Only a download clicked while the security report is shown becomes
                    // DownloadSecurityReport; every other button passes its parsed name on
                    // unchanged.
                    ProcessReportOption(_clickName);
                }
                else
                {
                    // Senders that are neither Button nor RadioButton are ignored without logging.
                    var _radio_check = sender as RadioButton;

                    if (_radio_check != null)
                    {
                        var _radio_name = EnumHelper.Parse<ReportOptions>(_radio_check.Name);
                        ProcessReportOption(_radio_name);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged to the shared error log and not rethrown, so the panel stays
                // open.
                GeneralEvents.Reference.Occurred("CashReportWindow.btnClick_Click", ex.Message, ex);
            }
        }
        private void btnItemClick_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Toolbar items are parsed by Name the same way as buttons, with no
                // security-report remapping.
                var _clickButton = sender as BarButtonItem;
                if (_clickButton != null)
                {
                    var _clickName = EnumHelper.Parse<ReportOptions>(_clickButton.Name);
                    ProcessReportOption(_clickName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Occurred("CashReportWindow.btnItemClick_Click", ex.Message, ex);
            }
        }
    }
}
