using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The members the main window's market-watch context menu (MainWindow's mnuItem…_Click handlers) reads, over the
    /// watch's own grid, checked rows (CheckedList) and the shared MWClipboard.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>The focused row's tick, or null when no data row is focused (the Add Alert item).</summary>
        public Tick SelectedTick
        {
            get { return GetSelectedTickDetails(); }
        }

        /// <summary>Shows or hides the grid's horizontal lines (the Show/Hide Grid Line item).</summary>
        public void ShowOrHideGridLines(bool show)
        {
            IsHorizontalLineVisible = show;
        }

        /// <summary>The checked rows, else the focused row: the scrips the Copy, Buy and Sell items act on.</summary>
        private List<Tick> GetSelectedTicksOrFocused()
        {
            List<Tick> ticks = CheckedList != null ? CheckedList.ToList() : new List<Tick>();
            if (ticks.Count == 0 && GetSelectedTickDetails() != null)
                ticks.Add(GetSelectedTickDetails());
            return ticks;
        }

        /// <summary>Copies the selected scrips to MWClipboard, from which the Paste item of any watch adds them.</summary>
        public void CopyScrips()
        {
            MWClipboard.SelectedMWItems = new BindingList<Tick>(GetSelectedTicksOrFocused());
        }

        /// <summary>Adds the scrips last copied (MWClipboard) to this watch, each through the watch's scrip-added request.</summary>
        public void PasteScripList()
        {
            if (MWClipboard.SelectedMWItems == null)
                return;
            foreach (Tick tick in MWClipboard.SelectedMWItems.ToList())
                RaiseOnSingleScripAdded(tick.ExchangeName, tick.ScripCode);
        }

        /// <summary>Clears the checked rows (the Unselect All item).</summary>
        public void UnselectAll()
        {
            if (CheckedList != null)
                CheckedList.Clear();
            RefreshUI(string.Empty);
        }

        /// <summary>
        /// Enables the window's order actions after a menu action, as the Delete key does: off when the grid is empty
        /// or enable is false.
        /// </summary>
        public void UpdateMenuState(bool enable)
        {
            if (gp != null)
                gp(enable && gridControl.VisibleRowCount > 0, string.Empty);
        }

        /// <summary>The order of the given trade type for each selected scrip (the Buy and Sell items).</summary>
        public List<OrderInfo> GetSelectedOrderInfo(Constants.OrderTradeType orderTradeType)
        {
            List<OrderInfo> orders = new List<OrderInfo>();
            foreach (Tick tick in GetSelectedTicksOrFocused())
            {
                OrderInfo order = new OrderInfo();
                order.Exchange = tick.ExchangeName;
                order.Token = tick.ScripCode;
                order.Symbol = tick.ScripName;
                order.ScripName = tick.ScripName;
                order.OrderTradeType = orderTradeType;
                orders.Add(order);
            }
            return orders;
        }
    }
}
