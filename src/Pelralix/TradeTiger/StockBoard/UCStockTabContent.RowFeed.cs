using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>What the stock board's list reads.</summary>
    public partial class UCStockTabContent
    {
        /// <summary>
        /// The list's rows and their feed (on the grid's load and the board's showing): the grid shows the stock board's
        /// rows (the data holder's GetStockViews) and the rows on screen are subscribed as the grid's scroll does.
        /// </summary>
        internal void InitialProcesses(object sender, object e)
        {
            grdControlStockData.ItemsSource = StockViewCoreData.Reference.GetStockViews();
            tableview_ScrollStop(sender, null);
        }

        /// <summary>The scroll viewer of the grid's rows, where the view's panel is a content presenter.</summary>
        private ScrollViewer GetScrollViewer()
        {
            ScrollContentPresenter presenter = tableview.Panel as ScrollContentPresenter;
            return presenter == null ? null : presenter.ScrollOwner;
        }
    }
}
