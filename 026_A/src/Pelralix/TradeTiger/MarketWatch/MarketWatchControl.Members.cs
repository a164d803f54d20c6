using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The fields and members the pieces of the market watch read that no piece declares, each
    /// typed from its uses. The obfuscated handler fields keep their names; the pieces test them
    /// for null before each call, so an action with no handler attached does nothing.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>Enables or disables the order actions for the focused row (false when the grid is empty).</summary>
        private Action<bool, object> gp;

        /// <summary>A scrip added to this watch: the watch, exchange and scrip code.</summary>
        private Action<MarketWatchControl, string, string> gh;

        /// <summary>A scrip removed from this watch: the watch, its tool window key, exchange and scrip code.</summary>
        private Action<MarketWatchControl, string, string, string> gi;

        /// <summary>Several scrips removed: the watch, its tool window key, the items and whether it is an optimisation.</summary>
        private Action<MarketWatchControl, string, List<MarketWatchItem>, bool> gj;

        /// <summary>A mouse action on a row: the watch, the row's item and the mouse event.</summary>
        private Action<MarketWatchControl, MarketWatchItem, MouseButtonEventArgs> gg;

        /// <summary>A scrip list to add to a user defined watch, by name.</summary>
        private Action<string> gk;

        /// <summary>The request of a scrip added after the watch was sorted.</summary>
        private Action<string> gs;

        /// <summary>Orders pushed from the Excel sheet.</summary>
        private Action<List<OrderInfo>> ge;

        /// <summary>A side-menu action with the order info it filled.</summary>
        private Action<OrderInfo, Constants.MarketWatchAction> go;

        /// <summary>Buy, sell or short sell from the side menu (true for short sell).</summary>
        private Action<BuySellType, bool> gr;

        /// <summary>Rows out of view on the first subscription pass, with the watch.</summary>
        private Action<List<MarketWatchItem>, MarketWatchControl> gt;

        /// <summary>Feed subscription of the rows in view: the watch, the items, its caption, whether from a scroll, and whether they are new.</summary>
        private Action<MarketWatchControl, List<MarketWatchItem>, string, bool, bool> gl;

        /// <summary>Scrip list load and save asked for by this watch.</summary>
        private Action<MarketWatchControl> gf;

        private Action<MarketWatchControl> gq;

        /// <summary>Pinned and unpinned rows of the watch, in the order of the last sort.</summary>
        private List<Tick> gb = new List<Tick>();

        private List<Tick> gc = new List<Tick>();

        /// <summary>Set when a row button is clicked; cleared once the subscription pass has run.</summary>
        private bool J;

        /// <summary>True while SetColumnVisibility rebuilds the columns.</summary>
        private bool K;

        /// <summary>Re-entry guard of the checked-list handler.</summary>
        private bool I;

        /// <summary>Set when the watch's rows or layout changed since it was saved.</summary>
        public bool IsModified;

        /// <summary>A watch that counts every row as in view for its feed subscription.</summary>
        public bool IsMarketWatch;

        /// <summary>The lock column's header state: null while some rows are locked and some not.</summary>
        public bool? IsLocked;

        private bool isTickLocked;

        /// <summary>The rows whose ticks are locked (not updated).</summary>
        private List<Tick> TickListForUpdate = new List<Tick>();

        /// <summary>The anchor row of a Shift range selection; -1 when none.</summary>
        private int fromRow = -1;

        private bool isNotifyPopup;

        /// <summary>The item that a row action with no row falls back to.</summary>
        public MarketWatchItem SelectedMWItem;

        /// <summary>
        /// Flags the control as changed when the column layout changes, so the saved layout can be
        /// updated.
        /// </summary>
        private void OnPropertyChanged(bool isChanged)
        {
            IsModified = isChanged;
        }

        /// <summary>
        /// The control and grid setup the constructor runs before the column, menu and line
        /// settings: the side menu's handlers and the grid's appearance.
        /// </summary>
        private void InitializeControl()
        {
            HookupEvents();
            SetGridAppearanceSettings();
        }

        /// <summary>
        /// Takes a row's tick from the value object that links it to its updates; a tick already
        /// in the watch is not added twice.
        /// </summary>
        private void SetData(MarketWatchVO value)
        {
            if (value == null || value.CurrentTick == null)
                return;
            if (!marketWatchItems.Contains(value.CurrentTick))
                marketWatchItems.Add(value.CurrentTick);
        }

        /// <summary>
        /// A click on a row's button in the scrip column: raised to the window as a mouse-up on
        /// the watch (not on the LTP), at the mouse position.
        /// </summary>
        private void ChangeMWStyleAndPopTicker(DevExpress.Xpf.Grid.GridColumn column)
        {
            if (onMouseUpOnMarketWatch != null)
                onMouseUpOnMarketWatch(this, false, Mouse.GetPosition(this));
        }

        /// <summary>Whether every scrip of the watch was deleted (set by the Delete key's handler).</summary>
        public bool AllScripsDeleted;

        public void IsAllScripsDelelted(bool value)
        {
            AllScripsDeleted = value;
        }

        /// <summary>The focused row's tick, or null when no data row is focused.</summary>
        private Tick GetSelectedTickDetails()
        {
            return gridControl.GetRow(grdView.FocusedRowHandle) as Tick;
        }

        /// <summary>The grid's scroll content presenter when it scrolls through one.</summary>
        private ScrollContentPresenter GetScrollContentPresenter()
        {
            return grdView.ScrollInfo as ScrollContentPresenter;
        }

        /// <summary>
        /// Hands the scrips that left this watch to the program's feed request. Every caller
        /// passes rows being dropped (out of view or the window closing), with true.
        /// </summary>
        private void SendMWScroll(MarketWatchControl sender, List<MarketWatchItem> items, bool isUnsubscribe)
        {
            GeneralEvents.Reference.RaiseOnFeedSubUnsubscription(items, !isUnsubscribe, Constants.TTModules.MarketWatch);
        }
    }

    /// <summary>
    /// The last traded price marks of the keypad dial-up rows. No file gives their values: each is
    /// NaN, which no price equals, so the focused-row check takes its plain branch.
    /// </summary>
    internal static class KeyPadDialUpItems
    {
        public const float Kelse = float.NaN;
        public const float Kno_trades = float.NaN;
        public const float Kupdated = float.NaN;
        public const float Knot_updated = float.NaN;
    }
}
