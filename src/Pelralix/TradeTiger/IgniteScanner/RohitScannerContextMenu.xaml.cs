using System.Windows.Controls;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>The context menu of the scanner grid (cmRohitScanner): the order, chart and tool items RohitScanner wires.</summary>
    public partial class RohitScannerContextMenu : UserControl
    {
        public RohitScannerContextMenu()
        {
            InitializeComponent();
        }
    }
}
