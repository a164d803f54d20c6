namespace Pelralix.TradeTiger.StockBoard
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Supplies the three fixed sub-tabs of the index panel.
    /// </summary>
    public sealed class Index_AddTabsVM
    {

        private ObservableCollection<TabItem_Index> indextabs;

        /// <summary>
        /// Initializes a new instance of the <see cref="Index_AddTabsVM"/> class.
        /// </summary>
        public Index_AddTabsVM()
        {
            IndexTabs = new ObservableCollection<TabItem_Index>();
            // The order of these adds is the order in which the tabs are displayed.
            IndexTabs.Add(new TabItem_Index() { HeaderName = "Index" });
            IndexTabs.Add(new TabItem_Index() { HeaderName = "Spot" });
            IndexTabs.Add(new TabItem_Index() { HeaderName = "Currency" });
        }

        /// <summary>
        /// Gets the sub tabs.
        /// </summary>
        /// <value>
        /// The sub tabs.
        /// </value>
        public ObservableCollection<TabItem_Index> IndexTabs
        {
            get
            {
                return indextabs;
            }
            set
            {
                indextabs = value;
            }
        }
     }
        
}
