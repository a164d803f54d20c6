using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The stock board list's helpers (UCStockTabContent's Common, another version's): its rows'
    /// orders, details, charts and feed go through the program's order event, the data holder and the market watch events.
    /// </summary>
    internal static class Common
    {
        /// <summary>An order of the price details' scrip on the side given (PriceDetails.PlaceOrder, as the board's trade button asks).</summary>
        internal static void OnOrderWindowOpen(StockViewCoreData container, PriceDetails priceDetails, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM = false)
        {
            priceDetails.PlaceOrder(buySellType, ignOrdType, isSAM);
        }

        /// <summary>The company details of the scrip open on the tab (the data holder's detail view request).</summary>
        internal static void CallScripDetailsInfo(StockViewCoreData container, int scripCode, string scripName, eCompanyTab tab)
        {
            container.RaiseDetailScrip(scripCode, scripName, tab);
        }

        /// <summary>The scrip goes to the market watch (the program's market watch insert, as the scanners' menus send theirs).</summary>
        internal static void AddToPeersControl(StockViewCoreData container, bool isRemove, PriceDetails priceDetails)
        {
            MarketWatchItem scrip = new MarketWatchItem { ScripCode = priceDetails.ScripCode, ScripName = priceDetails.ScripName, Token = priceDetails.ScripCode, Exchange = priceDetails.Exchange };
            GeneralEvents.Reference.MarketWatchItemInsert("StockBoard_Menu", new List<MarketWatchItem> { scrip });
        }

        /// <summary>Whether a stock board chart of the key (exchange and scrip code) is already built.</summary>
        internal static bool IsTokenExists(string key)
        {
            return ChartDataManager.BuiltChartGraphKeys.Any(graphKey => graphKey.Exchange + "_" + graphKey.ScripCode == key);
        }

        /// <summary>The instrument's fields (exchange, scrip code, ticker) of the board's row of the key; the key when none.</summary>
        internal static string GetInstrumentDetailFields(StockViewCoreData container, string key)
        {
            StockViewDashBoard row = container.GetStockViews().FirstOrDefault(r => r.Key == key);
            return row == null ? key : string.Join("|", row.Exchange, row.ScripCode, row.TickerSymbol);
        }

        /// <summary>A bulk order of the price details' scrip (the data holder's OnPlaceBulkOrder, which the board hands on).</summary>
        internal static void CallBulkOrderDetailsInfo(StockViewCoreData container, PriceDetails priceDetails)
        {
            OrderInfo order = new OrderInfo { ScripCode = priceDetails.ScripCode, Exchange = priceDetails.Exchange, Symbol = priceDetails.ScripName };
            container.RaisePlaceBulkOrder(order, new List<OrderInfo> { order });
        }

        /// <summary>The positions of the selected scrip (the company details' Position tab).</summary>
        internal static void CallNetPositionInfo(StockViewCoreData container)
        {
            container.RaiseDetailScrip(container.SelectedScripCode, container.SelectedScripName, eCompanyTab.Position);
        }

        /// <summary>Whether the click was on a row's doc note label (its DocNoteValidity cell).</summary>
        internal static bool IsDocNoteLableClicked(TableViewHitInfo hitInfo)
        {
            return hitInfo.Column != null && hitInfo.Column.FieldName == "DocNoteValidity";
        }

        /// <summary>The field of the row the price details are read for.</summary>
        internal static void AddInstrumentDetailsProperty(PriceDetails priceDetails, string fieldName)
        {
            priceDetails.FieldName = fieldName;
        }

        /// <summary>The price details of the board's row of the ticker: its scrip, name and last price.</summary>
        internal static void SetPriceDetailsValues(PriceDetails priceDetails, string tickerSymbol)
        {
            StockViewDashBoard row = StockViewCoreData.Reference.GetStockViews().FirstOrDefault(r => r.TickerSymbol == tickerSymbol);
            if (row != null)
            {
                priceDetails.ScripCode = row.ScripCode.ToString();
                priceDetails.ScripName = row.TickerSymbol;
                priceDetails.MarketPrice = (decimal)row.LTPrice;
            }
        }

        /// <summary>
        /// The feed of the board's rows on screen: the rows that came on screen are subscribed, those that left it are
        /// released (DashBoardSubscribe against DashBoardSubscribeExisting, each row by its key).
        /// </summary>
        internal static void SubscribeStockInStockview(StockViewCoreData container, eStockViewFeed feed, bool isSubscribe)
        {
            List<string> shown = (container.DashBoardSubscribe ?? new List<MarketWatchItem>()).Select(item => item.Key).ToList();
            List<string> before = container.DashBoardSubscribeExisting.Select(item => item.Key).ToList();
            IList<StockViewDashBoard> rows = container.GetStockViews();
            container.RaiseLtpRequest(false, FeedItems(rows, before.Except(shown)));
            container.RaiseLtpRequest(isSubscribe, FeedItems(rows, shown.Except(before)));
        }

        private static List<MarketWatchItem> FeedItems(IList<StockViewDashBoard> rows, IEnumerable<string> keys)
        {
            HashSet<string> wanted = new HashSet<string>(keys);
            lock (rows)
            {
                return rows.Where(row => wanted.Contains(row.Key)).Select(row => new MarketWatchItem { ScripCode = row.ScripCode.ToString(), Token = row.ScripCode.ToString(), Exchange = row.Exchange }).ToList();
            }
        }
    }

    /// <summary>The stock board list's messages (another version's SendMessage).</summary>
    internal static class SendMessage
    {
        /// <summary>A double-clicked row whose scrip the stock board does not hold.</summary>
        internal const string SM19 = "The scrip is not on the stock board.";
    }
}
