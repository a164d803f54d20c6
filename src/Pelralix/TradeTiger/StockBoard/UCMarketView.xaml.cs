using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The market view tab of the company details: the brokers' views of the selected scrip.</summary>
    public partial class UCMarketView : UserControl
    {
        public UCMarketView()
        {
            InitializeComponent();
        }
    }
}
