/*
 * Shows a window bound to a new ExtraPalette and closes itself when that palette raises LogEnded.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.Order
{
    using Global;
    using System.Windows;

    public partial class OTDisclaimerWin : Window
    {
        public OTDisclaimerWin()
        {
            this.InitializeComponent();
            var xtrapal = new ExtraPalette();
            this.DataContext = xtrapal;
            xtrapal.LogEnded += this.CloseWindow;
        }

        private void CloseWindow()
        {
            this.Close();
        }
    }
}
#pragma warning restore 1591
