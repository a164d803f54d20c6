using System.Windows.Controls;

namespace Pelralix.TradeTiger.MenuContainer
{
    /// <summary>The context menu of a market watch row (cmMkt), with the items MainWindow shows, hides and wires.</summary>
    public partial class MktContextMenu : UserControl
    {
        public MktContextMenu()
        {
            InitializeComponent();
        }
    }
}
