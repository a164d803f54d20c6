/*
 * Holds only the constructor, which loads the XAML-defined content.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    public partial class UCIndexViewContent
    {
        public UCIndexViewContent()
        {
            this.InitializeComponent();
        }
    }
}
