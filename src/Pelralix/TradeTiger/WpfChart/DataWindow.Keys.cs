using System.Windows;
using System.Windows.Input;

namespace Pelralix.TradeTiger.WpfChart
{
    // DataWindow's key handler, which DataWindow.xaml wires.
    public partial class DataWindow
    {
        #region Events
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        #endregion
    }
}
