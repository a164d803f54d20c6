namespace Pelralix.TradeTiger.StrategyRepository.Views
{
    /// <summary>
    /// Interaction logic for StrategyPopup_New.xaml
    /// </summary>
    public partial class StrategyPopup_New
    {
        /// <summary>
        /// StrategyPopup
        /// </summary>
        public StrategyPopup_New()
        {
            // Builds the visual tree declared in the XAML, which holds no content, so the window
            // opens empty.
            this.InitializeComponent();
        }
    }
}
