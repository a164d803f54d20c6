using System.Windows.Controls;
using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The report tool the main window docks in toolWndDynamicRep or floats in toolWndDynamicRepRun: a control bound to
    /// the shared report shortcut view (DynamicView), whose requests the main window handles.
    /// </summary>
    public class DynamicReportControl : UserControl
    {
        public DynamicReportControl()
        {
            DataContext = DynamicView.Refference;
        }
    }

    public partial class MainWindow
    {
        /// <summary>The report tool, docked in toolWndDynamicRep or floated in toolWndDynamicRepRun.</summary>
        DynamicReportControl oDynamicRptControl;
    }

    /// <summary>The order report the unlock prompt opens for the F&amp;O categories: the derivative orders.</summary>
    public static class OrderReportEngine
    {
        public static bool OrderReport(MainWindow window)
        {
            window.OpenDeriReports(Global.ReportsName.AllOrders, null);
            return true;
        }
    }
}
