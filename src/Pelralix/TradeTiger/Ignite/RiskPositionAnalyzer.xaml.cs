/*
 * Code-behind for a WPF window whose layout is defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Interaction logic for RiskPositionAnalyzer.xaml
    /// </summary>
    public partial class RiskPositionAnalyzer : Window
    {
        public RiskPositionAnalyzer()
        {
            // Builds the XAML layout; named controls can be used only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Leaves e.Cancel untouched, so the window still closes.
        /// </summary>
        private void RiskView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }
    }
}
