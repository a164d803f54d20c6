using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the report-by-status and tools ribbon handlers (MainWindow.RC*/RD*/RCom*/RCur*_Click,
    /// ToolsRelativeStrength_Click) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Brings the docked report tool window that shows this report view to the front; a cash order report shows the
        /// orders of the status the ribbon item names (Pending, Fully Executed, ...) when its order book comes in
        /// (CashReportWindow.SetOrderStatusForPB).
        /// </summary>
        void NavigateOrderReport(UserControl view, string orderStatus)
        {
            ToolWindow toolWnd = DockSite.GetDockedToolWindows(dockSiteMain).FirstOrDefault(w => w.Content == view);
            if (toolWnd != null)
                toolWnd.Activate();
            OrderReport.CashReportWindow cashView = view as OrderReport.CashReportWindow;
            if (cashView != null)
                cashView.SetOrderStatusForPB(orderStatus);
        }

        /// <summary>The RM user's report by status: the same report view brought to the front (NavigateOrderReport).</summary>
        void NavigateReport(UserControl view, string orderStatus)
        {
            NavigateOrderReport(view, orderStatus);
        }

        /// <summary>
        /// Opens the derivative orders report of an exchange by order status (as OpenReportBy does for cash): the report
        /// opens (OpenDerivativeReports) and its view is brought to the front with the status. The event is marked handled.
        /// </summary>
        void OpenReport(string orderStatus, RoutedEventArgs e, string exchange)
        {
            OpenDerivativeReports(exchange);
            NavigateOrderReport(TradeTigerClient.Reference.FOOrderRptWindow, orderStatus);
            if (e != null)
                e.Handled = true;
        }

        /// <summary>The commodity ("COMM") or currency ("CURR") orders report by order status (OpenReport of that segment).</summary>
        void OpenCommDetailsReport(string orderStatus, RoutedEventArgs e, string segment)
        {
            OpenReport(orderStatus, e, segment);
        }

        /// <summary>
        /// Places the main window's open child window of that kind (its Name is the kind's name, as CheckChildWindow finds
        /// it) at the main window's top-left corner; a non-empty title becomes its title.
        /// </summary>
        void AppWindowPosition(ExchangeWindows kind, string title)
        {
            Window child = OwnedWindows.Cast<Window>().FirstOrDefault(w => w.Name == kind.ToString());
            if (child == null)
                return;
            child.Left = Left;
            child.Top = Top;
            if (!string.IsNullOrEmpty(title))
                child.Title = title;
        }
    }
}
