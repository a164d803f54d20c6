/*
 * Fixed summary window that opens centred on the screen and closes from its single button.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for WndFOTurnOverSummary.xaml
    /// </summary>
    public partial class WndFOTurnOverSummary : Window
    {
        public WndFOTurnOverSummary()
        {
            InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
