/*
 * Code-behind for a menu user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Portfolio
{
    /// <summary>
    /// Interaction logic for LivePortfolioMktWatchMenuView.xaml
    /// </summary>
    public partial class LivePortfolioMktWatchMenuView : UserControl
    {
        public LivePortfolioMktWatchMenuView()
        {
            this.InitializeComponent();
        }
    }
}
