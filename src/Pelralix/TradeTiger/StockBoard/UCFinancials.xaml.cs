using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The financials tab of the company details: the financial figures of the selected scrip.</summary>
    public partial class UCFinancials : UserControl
    {
        public UCFinancials()
        {
            InitializeComponent();
        }
    }
}
