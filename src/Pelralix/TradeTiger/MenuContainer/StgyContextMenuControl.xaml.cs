using System.Windows.Controls;

namespace Pelralix.TradeTiger.MenuContainer
{
    /// <summary>The context menu of the strategy market watch (cmStgyMarketWatch), with the items MainWindow shows, hides and wires.</summary>
    public partial class StgyContextMenuControl : UserControl
    {
        public StgyContextMenuControl()
        {
            InitializeComponent();
        }
    }
}
