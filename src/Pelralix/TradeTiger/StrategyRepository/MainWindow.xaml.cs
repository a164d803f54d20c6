using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// InitializeComponent must run first so the elements declared in the XAML exist before any
        /// other code uses them.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
