using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The fundamental view tab of the company details: the views of the selected scrip and their graph.</summary>
    public partial class UCFundamentalView : UserControl
    {
        public UCFundamentalView()
        {
            InitializeComponent();
        }
    }
}
