namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Interaction logic for UCIndexTabContent.xaml
    /// </summary>
    public partial class UCIndexTabContent
    {
        /// <summary>
        /// Placeholder tab content with an empty grid; builds the markup only.
        /// </summary>
        public UCIndexTabContent()
        {
            this.InitializeComponent();

        }
    }
}
