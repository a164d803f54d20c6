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
        /// <summary>Whether the watch is saved as a new one (the option chain clears it when it rebuilds the list).</summary>
        public bool IsSaveNew { get; set; }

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

        /// <summary>Whether the watch's panel is in add mode; a delete puts it back there.</summary>
        public bool IsAddMode { get; set; }

        /// <summary>The predefined list the watch was loaded from; empty for a user's own list.</summary>
        private string preDefinedScripMenu = string.Empty;

        /// <summary>
        /// Marks the watch as loaded from a predefined list (the menu's name) or from the user's
        /// own list.
        /// </summary>
        private void SetScripDefinition(string menu, bool isUserDefined)
        {
            preDefinedScripMenu = menu;
            isUserDefine = isUserDefined;
        }

        /// <summary>
        /// Loads a list into the watch: the list's name becomes the caption and each scrip is handed
        /// to the watch's owner as an added scrip (its exchange and token), as a scrip added by hand is.
        /// </summary>
        private void LoadMarketwatch(MarketWatchControl sender, List<MarketWatchItem> items, string listName)
        {
            sender.Caption = listName;
            foreach (MarketWatchItem item in items)
                sender.RaiseOnSingleScripAdded(item.Exchange, item.Token);
        }

        /// <summary>Tells the window that hosts the watch that its caption changed.</summary>
        private void UpdateCaption()
        {
            PropertyChange("Caption");
        }

        /// <summary>Refreshes the grid's rows after a delete (source names the caller for the log).</summary>
        private void RefreshUI(string source)
        {
            gridControl.RefreshData();
        }

        /// <summary>
        /// Drops every row at once (the select-all delete): each scrip is reported removed, then the
        /// list is emptied.
        /// </summary>
        private void allScripsDelete()
        {
            foreach (Tick tick in new List<Tick>(marketWatchItems))
                RaiseOnSingleScripRemoved(tick.ExchangeName, tick.ScripCode);
            marketWatchItems.Clear();
        }

        /// <summary>A blank row of a loaded list (an empty entry in the saved list).</summary>
        private static MarketWatchItem GetEmptyMarketWatchItem()
        {
            return new MarketWatchItem { ScripCode = string.Empty };
        }

        /// <summary>The scrip's token in a saved global list: the text after the segment code.</summary>
        private static string spotRateFields(string segment, string value)
        {
            return value;
        }

        /// <summary>A segment code as saved, without the spaces around it.</summary>
        private static string RemoveExtraCharInEachScrip(string symbol)
        {
            return symbol.Trim();
        }

        /// <summary>
        /// Whether the sachet security type (the watch's segment column) is on; no setting of the
        /// program holds it, so it is off.
        /// </summary>
        private static bool IsSachetSecTypeEnabled()
        {
            return false;
        }

        /// <summary>The file that holds the saved layout of a list: the list's name with the key.</summary>
        private static string GetIniFilepath(string fileName, string key)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileName), System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + key + ".xml");
        }

        /// <summary>
        /// The code of the scrip whose trading symbol (or name) is symbol in the exchange's master;
        /// null when none is.
        /// </summary>
        private static string GetTradingSymbol(string exchange, string symbol)
        {
            System.Collections.IEnumerable master = null;
            switch (exchange)
            {
                case "NFO": master = MarketData.NFScripmaster.Values; break;
                case "BFO": master = MarketData.BFScripmaster.Values; break;
                case "CDX-NF": master = MarketData.NRScripmaster.Values; break;
                case "CDX-RM": master = MarketData.RMScripmaster.Values; break;
                default: return null;
            }
            foreach (ScripMaster scrip in master)
                if (string.Equals(scrip.ScripName, symbol, StringComparison.OrdinalIgnoreCase))
                    return scrip.ScripCode;
            return null;
        }

        /// <summary>Whether a loaded item may join the watch: a scrip the watch does not hold yet.</summary>
        private static bool ContainsItem(MarketWatchControl watch, MarketWatchItem item)
        {
            foreach (Tick tick in watch.marketWatchItems)
                if (tick.ScripCode == item.Token)
                    return false;
            return true;
        }

        /// <summary>After the snap's workbook closes, the watch can be snapped to Excel again.</summary>
        public void SnapToExcelEnable()
        {
            oSnapToExcel = null;
        }

        /// <summary>Refreshes the grid's column data after the snap's workbook closes.</summary>
        public void UpdateColumnDataIndex()
        {
            gridControl.RefreshData();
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
