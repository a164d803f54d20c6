using System.Windows.Controls;

namespace Pelralix.TradeTiger.MenuContainer
{
    /// <summary>The context menus of the market watch (cmMarketWatch) and of the mutual fund watch (cmMFMarketWatch), with the items MainWindow shows, hides and wires.</summary>
    public partial class ContextMenuControl : UserControl
    {
        public ContextMenuControl()
        {
            InitializeComponent();
        }
    }
}
