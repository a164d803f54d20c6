using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The context menu of the stock board grids (cmStock360): order, chart and scrip items the grids wire.</summary>
    public partial class Stock360ContextMenu : UserControl
    {
        public Stock360ContextMenu()
        {
            InitializeComponent();
        }

        /// <summary>Drops the items a caller bound to the menu, so the named items show again.</summary>
        public void ClearItemsSource()
        {
            cmStock360.ItemsSource = null;
        }
    }
}
