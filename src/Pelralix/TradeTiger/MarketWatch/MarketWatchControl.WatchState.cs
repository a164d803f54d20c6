using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The fields and members the market watch's other members read, each typed from its uses.
    /// The obfuscated handler fields keep their names; the watch tests them
    /// for null before each call, so an action with no handler attached does nothing.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>Whether the watch is saved as a new one (the option chain clears it when it rebuilds the list).</summary>
        public bool IsSaveNew { get; set; }

        /// <summary>Whether the watch's scrips wait to be saved (the context menu's Save Scrip List, MainWindow.SaveScripListForCMW, clears it).</summary>
        public bool SaveScripsFlag { get; set; }

        /// <summary>
        /// Enables or disables the order actions for the focused row (false when the grid is empty): the watch's
        /// OnEnableDisableOnMarketWatch; null while nothing is hooked to it.
        /// </summary>
        private Action<bool, object> gp
        {
            get { return OnEnableDisableOnMarketWatch == null ? null : (Action<bool, object>)((enable, price) => OnEnableDisableOnMarketWatch(enable)); }
        }

        /// <summary>
        /// A scrip added to this watch (the watch, exchange and scrip code): the watch's OnSingleScripAdded, with the scrip
        /// as a market watch item named by the watch's key (MarketWatchName); null while nothing is hooked to it.
        /// </summary>
        private Action<MarketWatchControl, string, string> gh
        {
            get { return onSingleScripAdded == null ? null : (Action<MarketWatchControl, string, string>)((watch, exchange, scripCode) => onSingleScripAdded(new MarketWatchItem { Exchange = exchange, ScripCode = scripCode, Token = scripCode, MarketWatchName = watch.ToolWindowKey })); }
        }

        /// <summary>
        /// A scrip removed from this watch (the watch, its key, exchange and scrip code): the watch's OnSingleScripRemoved,
        /// with the scrip as a market watch item named by that key; null while nothing is hooked to it.
        /// </summary>
        private Action<MarketWatchControl, string, string, string> gi
        {
            get { return onSingleScripRemoved == null ? null : (Action<MarketWatchControl, string, string, string>)((watch, key, exchange, scripCode) => onSingleScripRemoved(new MarketWatchItem { Exchange = exchange, ScripCode = scripCode, Token = scripCode, MarketWatchName = key })); }
        }

        /// <summary>Several scrips removed (the watch, its key, the items, whether an optimisation): the watch's OnMultipleScripRemoved.</summary>
        private Action<MarketWatchControl, string, List<MarketWatchItem>, bool> gj
        {
            get { return onMultipleScripRemoved == null ? null : (Action<MarketWatchControl, string, List<MarketWatchItem>, bool>)((watch, key, items, isOptimization) => onMultipleScripRemoved()); }
        }

        /// <summary>
        /// A mouse or key action on a row (the watch, the row's item, the mouse event): the watch's OnMouseUpOnMarketWatch at
        /// the event's position on the watch.
        /// </summary>
        private Action<MarketWatchControl, MarketWatchItem, MouseButtonEventArgs> gg
        {
            get { return onMouseUpOnMarketWatch == null ? null : (Action<MarketWatchControl, MarketWatchItem, MouseButtonEventArgs>)((watch, item, e) => onMouseUpOnMarketWatch(watch, false, e.GetPosition(watch))); }
        }

        /// <summary>A scrip list to add to a user defined watch, by name.</summary>
        private Action<string> gk;

        /// <summary>The request of a scrip added after the watch was sorted: the watch's OnScripAddedAfterSorting.</summary>
        private Action<string> gs
        {
            get { return OnScripAddedAfterSorting == null ? null : (Action<string>)(request => OnScripAddedAfterSorting()); }
        }

        /// <summary>
        /// Orders pushed from the Excel sheet: each is handed to the watch's OnExcelOrderPush with its order type (as its
        /// side too), quantity, prices and order id, under the watch's name.
        /// </summary>
        private Action<List<OrderInfo>> ge
        {
            get
            {
                return onExcelOrderPush == null ? null : (Action<List<OrderInfo>>)(orders => orders.ForEach(order =>
                {
                    long orderNumber;
                    long.TryParse(order.OrderID, out orderNumber);
                    onExcelOrderPush(default(Constants.OrderInstruction), order.OrderType, order.OrderType.ToString(), DiffMWName, order.Quantity,
                        Utility.ConvertToDouble(order.OrderPrice), Utility.ConvertToDouble(order.TriggerPrice), order.DisclosedQty, orderNumber, string.Empty, false);
                }));
            }
        }

        /// <summary>A side-menu action with the order info it filled.</summary>
        private Action<OrderInfo, Constants.MarketWatchAction> go;

        /// <summary>
        /// Buy, sell or short sell from the side menu and the watch's keys (true for short sell): the watch's
        /// OnMarketWatchAction for the focused row, a short sell as a sell.
        /// </summary>
        private Action<BuySellType, bool> gr
        {
            get { return OnMarketWatchAction == null ? null : (Action<BuySellType, bool>)((side, isShortSell) => OnMarketWatchAction(GetSelectedTickDetails(), side == BuySellType.BUY ? Constants.BuyOrSell.BUY : Constants.BuyOrSell.SELL, default(iOrderType_Future))); }
        }

        /// <summary>Rows out of view on the first subscription pass, with the watch: the watch's OnRemoveInvisibleMarketWatchScrips.</summary>
        private Action<List<MarketWatchItem>, MarketWatchControl> gt
        {
            get { return OnRemoveInvisibleMarketWatchScrips == null ? null : (Action<List<MarketWatchItem>, MarketWatchControl>)((items, watch) => OnRemoveInvisibleMarketWatchScrips()); }
        }

        /// <summary>
        /// Feed subscription of the rows in view (the watch, the items, its caption, whether from a scroll, whether they are
        /// new): the items are subscribed through the program's feed request, as SendMWScroll unsubscribes them.
        /// </summary>
        private Action<MarketWatchControl, List<MarketWatchItem>, string, bool, bool> gl
        {
            get { return (watch, items, caption, isFromScroll, isNew) => SendMWScroll(watch, items, false); }
        }

        /// <summary>
        /// The scrip list load asked for by this watch (the ribbon's Load): a saved list chosen in the scrip list folder
        /// is loaded into the watch (AsyncLoadScripList).
        /// </summary>
        private Action<MarketWatchControl> gf
        {
            get
            {
                return watch =>
                {
                    Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { InitialDirectory = Tools.FoldersPath.Reference.ScripListFolderPath, Filter = "Scrip list (*.dat)|*.dat" };
                    if (dialog.ShowDialog() == true)
                        watch.AsyncLoadScripList(dialog.FileName, false, false);
                };
            }
        }

        /// <summary>
        /// The scrip list save asked for by this watch (the ribbon's Save, log-off and closing): its scrips (exchange, code,
        /// token, symbol and name) are written to the scrip list folder under the watch's caption, the file the Load menu
        /// lists and AsyncLoadScripList reads, and OnScripListSaved is raised.
        /// </summary>
        private Action<MarketWatchControl> gq
        {
            get
            {
                return watch =>
                {
                    TradeTigerClient.Reference.SaveScripList(Tools.FoldersPath.Reference.ScripListPath + watch.Caption + ".dat", watch.marketWatchItems
                        .Where(tick => !string.IsNullOrEmpty(tick.ScripCode))
                        .Select(tick => new MarketWatchItem { Exchange = tick.ExchangeName, ExchangeSegment = GetScripListSegment(tick.ExchangeName), ScripCode = tick.ScripCode, Token = tick.ScripCode, Symbol = tick.ScripName, ScripName = tick.CompanyName })
                        .ToList());
                    if (watch.OnScripListSaved != null)
                        watch.OnScripListSaved();
                };
            }
        }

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

        private MarketWatchItem selectedMWItem;

        /// <summary>
        /// The focused row's scrip (its exchange, code, token, name, type, strike price and tick), which the ribbon's and
        /// the menus' row actions (market depth, alert, chart ...) read; the item last set when no row is focused.
        /// </summary>
        public MarketWatchItem SelectedMWItem
        {
            get
            {
                Tick tick = GetSelectedTickDetails();
                if (tick == null || string.IsNullOrEmpty(tick.ScripCode))
                    return selectedMWItem;
                return new MarketWatchItem { Exchange = tick.ExchangeName, ScripCode = tick.ScripCode, Token = tick.ScripCode, Symbol = tick.ScripName, ScripName = tick.ScripName, InstrumentType = tick.InstrumentType, StrikePrice = Convert.ToString(tick.StrikePrice), Tick = tick, MarketWatchName = ToolWindowKey };
            }
            set { selectedMWItem = value; }
        }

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
        /// Hands the watch's rows to the program's feed request, each by its exchange and scrip code (the rows in view
        /// carry the code as InstrumentIdentifier): unsubscribed when they leave (out of view or the window closing),
        /// subscribed when they come into view (gl).
        /// </summary>
        private void SendMWScroll(MarketWatchControl sender, List<MarketWatchItem> items, bool isUnsubscribe)
        {
            List<MarketWatchItem> scrips = items.Select(item => new MarketWatchItem { Exchange = item.Exchange, ScripCode = string.IsNullOrEmpty(item.ScripCode) ? item.InstrumentIdentifier : item.ScripCode }).ToList();
            GeneralEvents.Reference.RaiseOnFeedSubUnsubscription(scrips, !isUnsubscribe, Constants.TTModules.MarketWatch);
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
        /// Drops every row at once (the select-all delete): the list is emptied, then each scrip is
        /// reported removed, as the row-by-row delete removes a row before it reports it.
        /// </summary>
        private void allScripsDelete()
        {
            List<Tick> removed = new List<Tick>(marketWatchItems);
            marketWatchItems.Clear();
            foreach (Tick tick in removed)
                RaiseOnSingleScripRemoved(tick.ExchangeName, tick.ScripCode);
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

        /// <summary>
        /// The segment code a saved scrip list holds for a feed exchange, as AsyncLoadScripList reads
        /// it (NCO, BCO, NFO, BFO, CDX-NF, CDX-RM, BMX for MCX, NMX for NCDEX); another exchange is
        /// kept as it is.
        /// </summary>
        private static string GetScripListSegment(string exchange)
        {
            switch (exchange)
            {
                case "NC": return "NCO";
                case "BC": return "BCO";
                case "NF": return "NFO";
                case "BF": return "BFO";
                case "NR": case "RN": return "CDX-NF";
                case "RM": return "CDX-RM";
                case "MX": return "BMX";
                case "NX": return "NMX";
                default: return exchange;
            }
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
    /// The last traded price marks of the keypad dial-up rows. Each is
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
