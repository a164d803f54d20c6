using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// The names the watch's members read: the position columns of both
    /// tables, the add of picked scrips (LoadInstrumentsToMarketWatch, GreekPAGE), the greeks of a tick shown in its rows
    /// (greekCalculation, dmThreadOP), the recalculation (UpdateGreekWatchGrid) and the fields of the tick and PNL loops.
    /// </summary>
    public partial class PortFolioGreeksWatchControl
    {
        /// <summary>The PNL loop and the tick loop (Processdatagrid) that CreateAndStartThread makes.</summary>
        private Thread dw, dj;

        /// <summary>The manual trade reports by token whose ticks the PNL loop takes (UpdateInMarketWatch).</summary>
        private Dictionary<int, ManualTradeReport> dm = new Dictionary<int, ManualTradeReport>();

        /// <summary>The future token of an underlying (Processdatagrid).</summary>
        private Dictionary<string, int> dd = new Dictionary<string, int>();

        /// <summary>The option strikes (times 100, as the payoff takes prices) of the watch's underlyings (btnpayoff_Click).</summary>
        private List<int> db = new List<int>();

        /// <summary>
        /// The columns a position row holds beside the table's own: the contract's token, name, feed exchange, underlying,
        /// instrument type (the group list's item), expiry (FPName, the expiry list's item), option type, strike, lot
        /// size, its underlying's price (Spot) and indexROW, which GreeksCalculator reads ("1": the row's greeks are
        /// shown).
        /// </summary>
        private static void AddPositionColumns(DataTable table)
        {
            table.Columns.Add("Token", typeof(int));
            table.Columns.Add("Contract Name", typeof(string));
            table.Columns.Add("Exchange", typeof(string));
            table.Columns.Add("UnderLying", typeof(string));
            table.Columns.Add("InstrumentType", typeof(string));
            table.Columns.Add("FPName", typeof(string));
            table.Columns.Add("Call_Put", typeof(string));
            table.Columns.Add("Strike Price", typeof(double));
            table.Columns.Add("LotSize", typeof(int));
            table.Columns.Add("Spot", typeof(double));
            table.Columns.Add("indexROW", typeof(string));
        }

        /// <summary>
        /// The scrips picked for the watch (the add scrip pane's picks, TradeTigerClient.AddScripControl_OnAddScrip; a loaded
        /// list) as rows of the grid the add was made for (gr: the portfolio or the hedge grid): one a contract of the
        /// F&amp;O or currency master that the grid does not hold yet, of the quantity the watch holds for it
        /// (kGreeksTokenvQty) or one lot. Its feed key goes in GreeksToken, so UpdateInMarketWatch queues its ticks, its
        /// underlying's strikes in db; the host subscribes it (OnSingleScripAdded) and the first position starts the tick
        /// loops.
        /// </summary>
        public void LoadInstrumentsToMarketWatch(List<MarketWatchItem> items)
        {
            bool isHedge = gr == gridHedgePortfolio;
            DataTable table = isHedge ? dthedge : dt;
            foreach (MarketWatchItem item in items)
            {
                string key = string.IsNullOrEmpty(item.Token) ? item.ScripCode : item.Token;
                DerScripMaster contract;
                CurrencyScripMaster currency;
                string exchange, name, instrumentType, expiry, optionType;
                double strike;
                int lot;
                if (key != null && nfScripMaster.TryGetValue(key, out contract))
                {
                    exchange = "NF"; name = contract.Name; instrumentType = contract.InstrumentType; expiry = contract.ExpiryDate;
                    optionType = contract.OptionType; strike = contract.Strike; lot = contract.MarketIncrementQty;
                }
                else if (key != null && rnScripMaster.TryGetValue(key, out currency))
                {
                    exchange = "RN"; name = currency.Name; instrumentType = currency.InstrumentName; expiry = currency.ExpiryDate;
                    optionType = currency.OptionType; strike = currency.StrikePrice; lot = Convert.ToInt32(currency.LotSize);
                }
                else
                {
                    continue;
                }
                int token = Convert.ToInt32(key, CultureInfo.InvariantCulture);
                if (table.Select("Token = " + token).Length > 0)
                {
                    continue;
                }
                if (!ktokenvLotSize.ContainsKey(token))
                {
                    ktokenvLotSize[token] = lot;
                }
                int qty = kGreeksTokenvQty.ContainsKey(token) ? kGreeksTokenvQty[token] : lot;
                kGreeksTokenvQty[token] = qty;
                DataRow row = table.NewRow();
                row["Token"] = token;
                row["Contract Name"] = item.ScripName ?? item.Symbol ?? key;
                row["Exchange"] = exchange;
                row["UnderLying"] = name;
                row["InstrumentType"] = instrumentType;
                row["FPName"] = expiry;
                row["Call_Put"] = optionType;
                row["Strike Price"] = strike;
                row["LotSize"] = lot;
                row["Qty"] = qty;
                row["indexROW"] = "1";
                lock (table)
                {
                    table.Rows.Add(row);
                    table.AcceptChanges();
                }
                (isHedge ? HedgeToken : PortfolioToken).Add(token);
                GreeksToken.Add((isHedge ? "HEDGE_" : "@") + token);
                undlying = name;
                foreach (int strikeInPaise in nfScripMaster.Values.Where(scrip => scrip.Name == name && (scrip.OptionType == "CE" || scrip.OptionType == "PE")).Select(scrip => Convert.ToInt32(scrip.Strike * 100)))
                {
                    if (!db.Contains(strikeInPaise))
                    {
                        db.Add(strikeInPaise);
                    }
                }
                db.Sort();
                RaiseOnSingleScripAdded(exchange, key, exchange, Convert.ToString(row["Contract Name"]));
            }
            if (isHedge) gridHedgePortfolio.ItemsSource = dthedge; else gridPortfolio.ItemsSource = dt;
            if (dj == null && (PortfolioToken.Count > 0 || HedgeToken.Count > 0))
            {
                KillPortfolioGreeksWatchThreads();
            }
        }

        /// <summary>
        /// The greeks of a tick (Processdatagrid) priced by GreeksCalculator, which keeps them in kTokenvGreeks ("P" + token
        /// for a portfolio row, "H" + token for a hedge row), and shown in the token's rows. The contract's strike, and its
        /// expiry and option type where the tick carries none, come from its master; the price tolerance from the
        /// exchange ("CR" currency, "IR" rupee contracts).
        /// </summary>
        private void greekCalculation(greeks greek)
        {
            string key = greek.token.ToString(CultureInfo.InvariantCulture);
            DerScripMaster contract;
            CurrencyScripMaster currency;
            if (nfScripMaster.TryGetValue(key, out contract))
            {
                greek.strikeprice = contract.Strike;
                greek.expiry = string.IsNullOrEmpty(greek.expiry) ? contract.ExpiryDate : greek.expiry;
                greek.optiontype = string.IsNullOrEmpty(greek.optiontype) ? contract.OptionType : greek.optiontype;
            }
            else if (rnScripMaster.TryGetValue(key, out currency))
            {
                greek.strikeprice = currency.StrikePrice;
                greek.expiry = string.IsNullOrEmpty(greek.expiry) ? currency.ExpiryDate : greek.expiry;
                greek.optiontype = string.IsNullOrEmpty(greek.optiontype) ? currency.OptionType : greek.optiontype;
            }
            greek.currency = rnScripMaster.ContainsKey(key) ? "CR" : "IR";
            new GreeksCalculator().calculate(this, greek);
            Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() =>
            {
                foreach (DataTable table in new[] { dt, dthedge })
                {
                    greeks shown;
                    lock (kTokenvGreeks)
                    {
                        if (!kTokenvGreeks.TryGetValue((table == dt ? "P" : "H") + key, out shown))
                        {
                            continue;
                        }
                    }
                    lock (table)
                    {
                        foreach (DataRow row in table.Select("Token = " + key))
                        {
                            row["IV"] = shown.volatility;
                            row["Delta"] = shown.delta;
                            row["Gamma"] = shown.gamma;
                            row["Theta"] = shown.theta;
                            row["Vega"] = shown.vega;
                            row["Rho"] = shown.rho;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// The prices of a tick that no future row takes (Processdatagrid: an option's) in its rows: its LTP and its
        /// underlying's price, which the recalculation and the payoff read.
        /// </summary>
        private void dmThreadOP(greeks greek)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() =>
            {
                foreach (DataTable table in new[] { dt, dthedge })
                {
                    lock (table)
                    {
                        foreach (DataRow row in table.Select("Token = " + greek.token))
                        {
                            row["LTP"] = greek.Ltp;
                            row["Spot"] = greek.spotprice;
                        }
                    }
                }
            }));
        }

        /// <summary>An underlying whose future the ticks named anew (Processdatagrid): its rows are recalculated.</summary>
        private void WatchListChange(string underlying)
        {
            UpdateGreekWatchGrid(underlying);
        }

        /// <summary>
        /// Recalculates the greeks of the rows of a group, underlying or expiry (btnrecal_Click: the chosen group;
        /// WatchListChange: an underlying; mnuDeleteScripAll_ItemClick: the chosen expiry) from what each row holds, its
        /// LTP, its underlying's price and its quantity, with the greeks settings in force, and shows them.
        /// </summary>
        public void UpdateGreekWatchGrid(string name, string addScript = "")
        {
            string value = (name ?? string.Empty).Replace("'", "''");
            List<DataRow> rows = new List<DataRow>();
            foreach (DataTable table in new[] { dt, dthedge })
            {
                lock (table)
                {
                    rows.AddRange(table.Select("[UnderLying] = '" + value + "' OR [InstrumentType] = '" + value + "' OR [FPName] = '" + value + "'"));
                }
            }
            foreach (DataRow row in rows)
            {
                greeks greek = new greeks();
                greek.token = Convert.ToInt32(row["Token"]);
                greek.underlying = Convert.ToString(row["UnderLying"]);
                greek.expiry = Convert.ToString(row["FPName"]);
                greek.optiontype = Convert.ToString(row["Call_Put"]);
                greek.Ltp = Utility.StringToDouble(Convert.ToString(row["LTP"]));
                greek.spotprice = Utility.StringToDouble(Convert.ToString(row["Spot"]));
                greek.qty = Convert.ToInt32(Utility.StringToDouble(Convert.ToString(row["Qty"])));
                greek.daysrem = KExpiryVDaysRemaining.ContainsKey(greek.expiry) ? KExpiryVDaysRemaining[greek.expiry] : 0;
                greek.volatility = CCOmmon.customGreeksSetting.VolInPer;
                greek.interestrate = CCOmmon.customGreeksSetting.InterestRate;
                greekCalculation(greek);
            }
        }

        /// <summary>The PNL loop's start (PortfolioGreekWatch_CalculatePNL): each report's PNL is worked out afresh from the ticks that follow.</summary>
        private void PrepareCalculatePNL()
        {
            lock (dm)
            {
                foreach (ManualTradeReport report in dm.Values)
                {
                    report.PrePNLPrice = 0;
                }
            }
        }

        /// <summary>
        /// The add of scrips to the watch's grids (mnuAddScrip_ItemClick, mnuhedgeAddScrip_ItemClick): the grid that takes
        /// the picks (gr), the watch as the last focused one, and its host's add scrip pane (OnloadAddScrip), whose picks
        /// come back through LoadInstrumentsToMarketWatch.
        /// </summary>
        private static class GreekPAGE
        {
            internal static void AddScriptToMarketWatch(PortFolioGreeksWatchControl watch, object sender, RoutedEventArgs e)
            {
                AddScript(watch, watch.gridPortfolio);
            }

            internal static void AddScriptToHedgeWatch(PortFolioGreeksWatchControl watch, object sender, RoutedEventArgs e)
            {
                AddScript(watch, watch.gridHedgePortfolio);
            }

            private static void AddScript(PortFolioGreeksWatchControl watch, DevExpress.Xpf.Grid.GridControl grid)
            {
                gr = grid;
                Constants.LastFocusedPortfGreeksWatch = watch.ToolWindowKey;
                if (watch.LoadAddScrip != null)
                {
                    watch.LoadAddScrip(watch);
                }
            }
        }
    }

    /// <summary>The expiry list's entry of every expiry (PortFolioGreeksWatchControl.cmbExchange_SelectionChanged).</summary>
    internal static class VarConstants
    {
        internal const string ALLSCRIPS = "All Scrips";
    }

    /// <summary>
    /// The payoff of the watch's positions (PortFolioGreeksWatchControl.btnpayoff_Click): the
    /// positions' payoff over their strikes (CPayoff), its put and call values by strike, the volatility payoff, and the
    /// payoff window (PayOffWatch) that shows it.
    /// </summary>
    internal static class CCommon
    {
        internal static CPayoff GetPayOffData(Dictionary<int, CIndPayoff> payoffs, List<int> strikes)
        {
            CPayoff payoff = new CPayoff(payoffs, strikes);
            payoff.CalcScripwisePayoff();
            payoff.CalPayOff();
            return payoff;
        }

        /// <summary>
        /// The put and call values by strike that PayOffWatch lists: at each strike the payoff of the put positions and
        /// that of the others; a strike is listed once, with the puts' strikes when a put holds it.
        /// </summary>
        internal static void GetPayOffPnFData(CPayoff payoff)
        {
            payoff.HTPutValues = new Dictionary<int, double>();
            payoff.HTCallValues = new Dictionary<int, double>();
            foreach (int strike in payoff.lStrike)
            {
                payoff.HTPutValues[strike] = payoff.kTokenvPayoff.Values.Where(scrip => scrip.OptionType == "PE" && scrip.kStrikevPayoff.ContainsKey(strike)).Sum(scrip => scrip.kStrikevPayoff[strike]);
                payoff.HTCallValues[strike] = payoff.kTokenvPayoff.Values.Where(scrip => scrip.OptionType != "PE" && scrip.kStrikevPayoff.ContainsKey(strike)).Sum(scrip => scrip.kStrikevPayoff[strike]);
            }
            payoff.PutStrikeList = payoff.kTokenvPayoff.Values.Where(scrip => scrip.OptionType == "PE").Select(scrip => scrip.strikeprice).Distinct().ToList();
            payoff.CallStrikeList = payoff.lStrike.Except(payoff.PutStrikeList).ToList();
        }

        internal static void GetPayOffGreeksData(CPayoff payoff)
        {
            payoff.CalcScripwiseVolPayoff();
        }

        internal static PayOffWatch Paycharts()
        {
            return new PayOffWatch("Payoff");
        }

        internal static void PreCalPayOff(PayOffWatch payOffCharts)
        {
            payOffCharts.Show();
        }
    }
}
