using System.Windows.Controls;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// The option sheet's row menu (cmAgrregate) and its items, as UCAggregateOI uses them. Each item's
    /// header is the action text UCAggregateOI.ProcessAggregateOIMenu dispatches on.
    /// </summary>
    public class OptionSheetContextMenu
    {
        public ContextMenu cmAgrregate = new ContextMenu();
        public MenuItem cmdInstrument = new MenuItem { Header = "Add To Market Wtach" };
        public MenuItem strikePriceMenu = new MenuItem { Header = "Strike_Price" };
        public MenuItem mnuSetAsTopBar = new MenuItem { Header = "Set_As_Top_Bar" };
        public MenuItem mnuAddPriceAlert = new MenuItem { Header = "Add_To_Price_Alert" };
        public MenuItem mnuViewChart = new MenuItem { Header = "View_Real_Time_Chart" };
        public MenuItem mnuViewMarketDepth = new MenuItem { Header = "View_Market_Depth" };
        public MenuItem mnuItemHeatap = new MenuItem { Header = "Heat_Map" };
        public MenuItem mnuItemOptionChain = new MenuItem { Header = "View_Option_Chain" };
        public MenuItem mnuItemAddToChartBook = new MenuItem { Header = "Add_To_Chart_Book" };
        public MenuItem mnuItemSaveToFile = new MenuItem { Header = "Save_To_File" };

        public OptionSheetContextMenu()
        {
            foreach (MenuItem item in new[] { cmdInstrument, strikePriceMenu, mnuSetAsTopBar, mnuAddPriceAlert, mnuViewChart,
                mnuViewMarketDepth, mnuItemHeatap, mnuItemOptionChain, mnuItemAddToChartBook, mnuItemSaveToFile })
                cmAgrregate.Items.Add(item);
        }
    }
}
