using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The news tab of the company details: the news of the selected scrip.</summary>
    public partial class UCNews : UserControl
    {
        public UCNews()
        {
            InitializeComponent();
        }

        /// <summary>Shows the news of the selected scrip and gives the list the focus.</summary>
        public void NewsFocus()
        {
            lbNews.ItemsSource = StockViewCoreData.Reference.lstNewsScripsSubscribed.FindAll(n => n.ScripCode == StockViewCoreData.Reference.SelectedScripCode);
            lbNews.Focus();
        }
    }
}
