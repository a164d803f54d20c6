using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Grid events CashReportWindow.xaml wires on its report grids that do nothing
    /// (grdPending_GotFocus, grdOthers_FilterChanged).
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        private void grdPending_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void grdOthers_FilterChanged(object sender, RoutedEventArgs e)
        {
        }
    }
}
