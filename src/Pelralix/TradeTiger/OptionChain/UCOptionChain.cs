using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Option chain the host shows in place of the option sheet while IsIntegratedInTT is set: one
    /// row a strike with its call and put, kept live by UpdateTouchline, and actions on the selected
    /// row handed to the host through OnOptionChainActionn.
    /// </summary>
    public class UCOptionChain : UserControl
    {
        public static bool IsIntegratedInTT { get; set; }

        public event Action<bool, List<MarketWatchItem>> OnFeedSubUnsubRequest;
        public event Action<string, string> OnChangeScrip;
        public event Action<OptionChainSelectedItemInfo> OnOptionChainActionn;

        private readonly ObservableCollection<StrikeRow> rows = new ObservableCollection<StrikeRow>();
        private readonly DataGrid grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, SelectionUnit = DataGridSelectionUnit.Cell };
        private MarketWatchItem underlying;

        public UCOptionChain()
        {
            foreach (string[] column in new[] { new[] { "CE LTP", "Call.LTP" }, new[] { "CE Bid", "Call.BidPrice" }, new[] { "CE Ask", "Call.AskPrice" }, new[] { "Strike", "StrikePrice" }, new[] { "PE Bid", "Put.BidPrice" }, new[] { "PE Ask", "Put.AskPrice" }, new[] { "PE LTP", "Put.LTP" } })
                grid.Columns.Add(new DataGridTextColumn { Header = column[0], Binding = new Binding(column[1]) });
            grid.ItemsSource = rows;
            Content = grid;
        }

        /// <summary>
        /// Loads the strikes of the chain's scrip and expiry from the F&amp;O scrip master (BSE when the
        /// exchange names it, else NSE); with a range and a price, only the 2 × range + 1 strikes
        /// nearest the price. The legs of the old chain are unsubscribed and the new ones subscribed.
        /// </summary>
        public void AddOptionChain_UIScriptsToMarketWatch(OptionChainInfo optChainInfo)
        {
            RequestFeed(false);
            rows.Clear();
            string exchange = optChainInfo.ExchangeName ?? string.Empty;
            Dictionary<string, DerScripMaster> master = exchange.ToUpper().Contains("BSE") ? MarketData.BFScripmaster : MarketData.NFScripmaster;
            var legs = master.Values.Where(s => s.Name == optChainInfo.ScripName && (string.IsNullOrEmpty(optChainInfo.Expiry) || s.ExpiryDate == optChainInfo.Expiry) && (s.OptionType == "CE" || s.OptionType == "PE"));
            var strikes = legs.GroupBy(s => s.StrikePrice).OrderBy(g => g.Key).ToList();
            if (optChainInfo.Range > 0 && optChainInfo.LTP > 0)
                strikes = strikes.OrderBy(g => Math.Abs(g.Key - optChainInfo.LTP)).Take(2 * optChainInfo.Range + 1).OrderBy(g => g.Key).ToList();
            foreach (var strike in strikes)
            {
                StrikeRow row = new StrikeRow { StrikePrice = strike.Key };
                foreach (DerScripMaster scrip in strike)
                {
                    Leg leg = new Leg { ScripCode = scrip.ScripCode, Token = scrip.Token ?? scrip.ScripCode };
                    if (scrip.OptionType == "CE") row.Call = leg; else row.Put = leg;
                }
                rows.Add(row);
            }
            underlying = new MarketWatchItem { Exchange = exchange, ScripCode = optChainInfo.ScripCode, ScripName = optChainInfo.ScripName };
            RequestFeed(true);
            if (OnChangeScrip != null)
                OnChangeScrip(optChainInfo.ScripCode, optChainInfo.ScripName);
        }

        /// <summary>Copies a touchline into the leg that carries the tick's scrip code.</summary>
        public void UpdateTouchline(Tick tick)
        {
            if (tick == null)
                return;
            foreach (StrikeRow row in rows)
                foreach (Leg leg in new[] { row.Call, row.Put })
                    if (leg != null && leg.ScripCode == tick.ScripCode)
                    {
                        leg.LTP = tick.LTPrice;
                        leg.BidPrice = tick.BidPrice1;
                        leg.AskPrice = tick.OfferPrice1;
                    }
        }

        /// <summary>
        /// Hands the action to the host for the selected row: the side is "CE" for the call columns
        /// and the strike, "PE" for the put columns. Nothing is raised without a selected row.
        /// </summary>
        public void ExecuteHotKey(string actionName)
        {
            if (grid.CurrentCell.Item is StrikeRow row && OnOptionChainActionn != null)
                OnOptionChainActionn(new OptionChainSelectedItemInfo { ActionName = actionName, SelectedGrid = grid.Columns.IndexOf(grid.CurrentCell.Column) > 3 ? "PE" : "CE", SelectedItem = row, Params = underlying });
        }

        private void RequestFeed(bool isSubscribe)
        {
            List<MarketWatchItem> items = rows.SelectMany(r => new[] { r.Call, r.Put }).Where(l => l != null).Select(l => new MarketWatchItem { Exchange = underlying.Exchange, ScripCode = l.ScripCode }).ToList();
            if (items.Count > 0 && OnFeedSubUnsubRequest != null)
                OnFeedSubUnsubRequest(isSubscribe, items);
        }

        /// <summary>One side of a strike: its scrip, token and touchline prices.</summary>
        public class Leg : Notifier
        {
            private float ltp, bidPrice, askPrice;
            public string ScripCode { get; set; }
            public string Token { get; set; }
            public float LTP { get { return ltp; } set { NotifyPropertyChanged("LTP", ref ltp, value); } }
            public float BidPrice { get { return bidPrice; } set { NotifyPropertyChanged("BidPrice", ref bidPrice, value); } }
            public float AskPrice { get { return askPrice; } set { NotifyPropertyChanged("AskPrice", ref askPrice, value); } }
        }

        public class StrikeRow
        {
            public float StrikePrice { get; set; }
            public Leg Call { get; set; }
            public Leg Put { get; set; }
        }
    }

    /// <summary>An action on a chain row: its name, the side ("CE" the call, else the put), the row and the chain's underlying.</summary>
    public class OptionChainSelectedItemInfo
    {
        public string ActionName { get; set; }
        public string SelectedGrid { get; set; }
        public UCOptionChain.StrikeRow SelectedItem { get; set; }
        public MarketWatchItem Params { get; set; }
    }
}
