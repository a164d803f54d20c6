using System.Windows.Controls;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl
    {
        /// <summary>
        /// The sheet the Add Scrip window shows: the header of the selected tab of tabAddScrip (Equities, Derivative,
        /// Currency ...), which the main window keeps on exit; null when no tab is selected.
        /// </summary>
        public string GetSelectedSheetName()
        {
            return (tabAddScrip.SelectedItem as TabItem)?.Header?.ToString();
        }
    }
}
