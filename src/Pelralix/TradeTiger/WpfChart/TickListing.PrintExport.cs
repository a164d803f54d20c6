using System.Threading;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.WpfChart
{
    // TickListing's print and key handlers, which TickListing.xaml wires, with the worker they start.
    public partial class TickListing
    {
        private ThreadStart _thrStart;

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        public void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The worker thread only queues the print preview back onto the UI thread, so the
            // preview itself still runs on the Dispatcher.
            _thrStart = new ThreadStart(() => Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new ThreadStart(SendMeToPrint)));
            Thread thr = new Thread(_thrStart);
            thr.Start();
        }

        private void SendMeToPrint()
        {
            TableView c_Print = (TableView)gridData.View;
            c_Print.ShowPrintPreview(this);
        }
    }
}
