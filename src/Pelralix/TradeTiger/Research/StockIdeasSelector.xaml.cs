/*
 * Code-behind for the stock ideas selector, which only loads its XAML-defined layout on
 * construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for StockIdeasSelector.xaml
    /// </summary>
    public partial class StockIdeasSelector : UserControl
    {

        public StockIdeasSelector()
        {
            InitializeComponent();
        }
    }
}
