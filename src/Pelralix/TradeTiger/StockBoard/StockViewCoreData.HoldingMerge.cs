/*
 * Keeps two in-memory stores current: fundamental quote views with their graph entries, and one
 * customer's holdings. Fundamental updates arrive as delimited text entries. Each entry is parsed,
 * applied to _fundamentalViews or _fundamentalViewsGraph under that list's own lock, written to
 * disk through Serializer, and followed by RefreshFundamentalView. Holdings live in
 * customerHoldings, keyed in practice by ScripCode. ReloadHoldings rebuilds the list,
 * MergeHoldings and the Apply methods update or add entries in place, and most of these methods
 * reset HoldingsCount after changing the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        #region fundamental updates

        /// <summary>
        /// Each entry is parsed in one of two shapes: a caret-separated pair, whose first part is a
        /// timestamp and second part a token, or a bare token.
        /// </summary>
        private void ClearFundamentalAlerts(List<string> entries)
        {
            // Declared outside the loop, so a timestamp set by one entry is still held when later
            // entries are parsed as bare tokens.
            long timestamp = 0;
            foreach (string entry in entries)
            {
                long token;
                if (entry.Contains(""))
                {
                    // long.Parse throws on non-numeric text, which stops the remaining entries and
                    // skips the refresh and both saves.
                    string[] parts = entry.Split('^');
                    timestamp = long.Parse(parts[0]);
                    token = long.Parse(parts[1]);
                }
                else
                {
                    token = long.Parse(entry);
                }

                // The graph lock is released before the views lock is taken, so this method never
                // holds both at once.
                lock (_fundamentalViewsGraph)
                {
                    // RemoveAll drops every graph entry with this token, not only the first.
                    if (_fundamentalViewsGraph.Any(g => g.Token == token))
                        _fundamentalViewsGraph.RemoveAll(g => g.Token == token);
                }

                lock (_fundamentalViews)
                {
                    FundamentalView view = _fundamentalViews.FirstOrDefault(v => v.Token == token);
                    // The alert count is reset only for scrips in the watch list, and the stored
                    // timestamp is overwritten only by a positive value.
                    if (view != null && IsInWatchList(view.ScripCode, ""))
                    {
                        view.AlertCount = 0;
                        if (timestamp > 0)
                            view.TimeStamp = timestamp;
                    }
                }
            }

            // Runs once after all entries, before either list is saved.
            RefreshFundamentalView();

            lock (_fundamentalViews)
            {
                // Each list is serialized under its own lock, so other code using that lock cannot
                // change it during the write.
                Serializer.Serialize<FundamentalViews>(_fundamentalViews, Path.Combine(Global.Constants.AllUsersPath, ""));
            }

            lock (_fundamentalViewsGraph)
            {
                Serializer.Serialize<List<FundamentalViewGraph>>(_fundamentalViewsGraph, Path.Combine(Global.Constants.AllUsersPath, ""));
            }
        }

        /// <summary>
        /// Each entry is a pipe-separated record, and only the text before the first dollar
        /// separator is used. Fields 0 to 13 map to token, scrip code, exchange, open, last,
        /// change, high, low, market status, volume, year high, year low, timestamp and alert
        /// count.
        /// </summary>
        private void AddFundamentalViews(List<string> entries)
        {
            bool selectedChanged = false;
            if (entries == null) return;

            List<FundamentalView> added = new List<FundamentalView>();

            lock (_fundamentalViews)
            {
                for (int i = 0; i < entries.Count; i++)
                {
                    // RemoveEmptyEntries skips a leading separator. An entry holding only
                    // separators leaves no element, and indexing [0] then throws.
                    string[] fields = entries[i].Split(new string[] { Constants.DollarSeperator }, StringSplitOptions.RemoveEmptyEntries)[0].Split('|');
                    int scripCode = int.Parse(fields[1]);

                    // Records for scrips outside the watch list are dropped without being parsed
                    // further.
                    if (IsInWatchList(scripCode, ""))
                    {
                        decimal last = Convert.ToDecimal(fields[4]);

                        FundamentalView view = new FundamentalView();
                        view.Token = long.Parse(fields[0]);
                        view.ScripCode = scripCode;
                        view.Exchange = fields[2];
                        view.OpenPrice = Utility.ToDecimal(fields[3]);

                        // A zero last price blanks both LastPrice and MarketStatus. fields[8] is
                        // read only when the price is non-zero.
                        if (last == decimal.Zero)
                        {
                            view.LastPrice = "";
                            view.MarketStatus = "";
                        }
                        else
                        {
                            view.LastPrice = last.ToString();
                            view.MarketStatus = fields[8];
                        }

                        view.ChangePrice = Utility.ToDecimal(fields[5]);
                        view.High = fields[6];
                        view.Low = fields[7];
                        view.Volume = Convert.ToInt64(fields[9]);
                        view.YearHigh = fields[10];
                        view.YearLow = fields[11];
                        view.TimeStamp = long.Parse(fields[12]);
                        view.AlertCount = Utility.SafeParse(fields[13]);

                        // No lookup by token is made first, so an entry repeated across calls adds
                        // another view.
                        _fundamentalViews.Add(view);
                        added.Add(view);

                        // Records whether any added view is the selected scrip. The refresh itself
                        // waits until the lock is released.
                        if (!selectedChanged && scripCode == SelectedScripCode)
                            selectedChanged = true;

                        // Each view updates its graph one at a time, and the whole batch is passed
                        // again below once the loop ends.
                        UpdateFundamentalViewGraph(view);
                    }
                }

                if (added.Count > 0)
                {
                    UpdateFundamentalViewGraphs(added);

                    // Monitor locks are re-entrant, so taking _fundamentalViews again on the same
                    // thread does not block.
                    lock (_fundamentalViews)
                    {
                        Serializer.Serialize<FundamentalViews>(_fundamentalViews, Path.Combine(Global.Constants.AllUsersPath, ""));
                    }
                }
            }

            if (Initialization.Reference.IsLog)
            {
                // Logs the number of entries received, not the number added.
                GeneralEvents.Reference.MyLogger(null, "" + entries.Count.ToString());
            }

            if (selectedChanged)
                RefreshFundamentalView();
        }

        /// <summary>
        /// Null ticks are ignored, and only ticks that pass the exchange test reach ProcessTick.
        /// </summary>
        private void OnTickReceived(Tick tick)
        {
            if (tick == null) return;

            if (tick.Exchange == "" || tick.Exchange == "")
                ProcessTick(tick);
        }

        #endregion

        #region holdings

        /// <summary>
        /// Returns true only when at least one holding was loaded. A null or empty result returns
        /// false and leaves all five holding collections empty.
        /// </summary>
        private bool ReloadHoldings(int clientId)
        {
            customerHoldings.Clear();
            holdingTrades.Clear();
            holdingOrders.Clear();
            holdingPositions.Clear();
            holdingDetails.Clear();
            // Set to zero straight after clearing, so bound views show the empty state even when
            // nothing loads.
            HoldingsCount = customerHoldings.Count;

            List<CustomerHolding> holdings = GetCustomerHoldings(clientId);
            if (holdings != null && holdings.Count > 0)
            {
                foreach (CustomerHolding holding in holdings)
                {
                    customerHoldings.Add(holding);
                    HoldingsCount = customerHoldings.Count;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// An incoming holding whose ScripCode is already present overwrites that entry's fields in
        /// place; any other holding is appended. For an existing entry, HoldingValue is recomputed
        /// from the new quantity.
        /// </summary>
        private void MergeHoldings(List<CustomerHolding> holdings, int clientId)
        {
            var current = customerHoldings;
            lock (current)
            {
                foreach (CustomerHolding holding in holdings)
                {
                    // Only the first match is updated if two entries share a ScripCode.
                    CustomerHolding existing = customerHoldings.FirstOrDefault(h => h.ScripCode == holding.ScripCode);
                    if (existing == null)
                    {
                        customerHoldings.Add(holding);
                    }
                    else
                    {
                        existing.ClientId = clientId;
                        existing.ScripCode = holding.ScripCode;
                        existing.ScripName = holding.ScripName;
                        existing.Quantity = holding.Quantity;
                        existing.AveragePrice = holding.AveragePrice;
                        existing.HoldingValue = GetHoldingValue(existing.Quantity);
                    }
                }
                HoldingsCount = customerHoldings.Count;
            }
            // Totals are recalculated after the collection lock is released.
            RefreshHoldingTotals();
        }

        /// <summary>
        /// Sets ClosePrice and FreeQuantity from each row. A scrip not yet held gets a new holding
        /// carrying the client id, client code and scrip name.
        /// </summary>
        private void ApplyHoldingPrices(int clientId, DataRow[] rows)
        {
            foreach (DataRow row in rows)
            {
                // Convert.ToString turns DBNull into an empty string, which int.Parse rejects with
                // a FormatException.
                int scripCode = int.Parse(Convert.ToString(row[""]));
                CustomerHolding holding = customerHoldings.FirstOrDefault(h => h.ScripCode == scripCode);
                if (holding == null)
                {
                    holding = new CustomerHolding();
                    holding.ClientId = clientId;
                    holding.ClientCode = clientCode;
                    holding.Exchange = "";
                    holding.ScripCode = scripCode;
                    if (string.IsNullOrEmpty(holding.ScripName))
                        holding.ScripName = Convert.ToString(row[""]);
                    holding.ClosePrice = Convert.ToDecimal(row[""]);
                    holding.FreeQuantity = Convert.ToInt32(row[""]);
                    customerHoldings.Add(holding);
                }
                else
                {
                    holding.ClosePrice = Convert.ToDecimal(row[""]);
                    holding.FreeQuantity = Convert.ToInt32(row[""]);
                }
            }
            HoldingsCount = customerHoldings.Count;
        }

        /// <summary>
        /// Every row uses the same lastPrice. For example, lastPrice 105, average 100.25 and net
        /// quantity 10 give ProfitLoss (105 − 100.25) × 10 = 47.5.
        /// </summary>
        private void ApplyHoldingPositions(int clientId, float lastPrice, DataRow[] rows)
        {
            foreach (DataRow row in rows)
            {
                int scripCode = int.Parse(Convert.ToString(row[""]));
                CustomerHolding holding = customerHoldings.FirstOrDefault(h => h.ScripCode == scripCode);
                if (holding == null)
                {
                    holding = new CustomerHolding();
                    holding.ClientId = clientId;
                    holding.ClientCode = clientCode;
                    holding.Exchange = "";
                    holding.ScripCode = scripCode;
                    if (string.IsNullOrEmpty(holding.ScripName))
                        holding.ScripName = Convert.ToString(row[""]);
                    holding.NetQuantity = Convert.ToInt32(row[""]);
                    // AveragePrice is rounded to two places before the profit and loss is computed
                    // from it.
                    holding.AveragePrice = Utility.Round(Convert.ToString(row[""]), 2);
                    holding.ProfitLoss = Math.Round((lastPrice - holding.AveragePrice) * holding.NetQuantity, 2);
                    customerHoldings.Add(holding);
                }
                else
                {
                    holding.NetQuantity = Convert.ToInt32(row[""]);
                    holding.AveragePrice = Utility.Round(Convert.ToString(row[""]), 2);
                    holding.ProfitLoss = Math.Round((lastPrice - holding.AveragePrice) * holding.NetQuantity, 2);
                }
            }
            HoldingsCount = customerHoldings.Count;
        }

        /// <summary>
        /// Pending buy and sell quantities are replaced by the row values, not added to what is
        /// already held.
        /// </summary>
        private void ApplyHoldingOrders(int clientId, DataRow[] rows)
        {
            foreach (DataRow row in rows)
            {
                int scripCode = int.Parse(Convert.ToString(row[""]));
                CustomerHolding holding = customerHoldings.FirstOrDefault(h => h.ScripCode == scripCode);
                if (holding == null)
                {
                    holding = new CustomerHolding();
                    holding.ClientId = clientId;
                    holding.ClientCode = clientCode;
                    holding.Exchange = "";
                    holding.ScripCode = scripCode;
                    if (string.IsNullOrEmpty(holding.ScripName))
                        holding.ScripName = Convert.ToString(row[""]);
                    holding.PendingBuyQuantity = Convert.ToInt32(row[""]);
                    holding.PendingSellQuantity = Convert.ToInt32(row[""]);
                    customerHoldings.Add(holding);
                }
                else
                {
                    holding.PendingBuyQuantity = Convert.ToInt32(row[""]);
                    holding.PendingSellQuantity = Convert.ToInt32(row[""]);
                }
            }
            HoldingsCount = customerHoldings.Count;
        }

        /// <summary>
        /// Keeps the same customerHoldings collection instance, so existing bindings stay attached.
        /// </summary>
        private void ReplaceHoldings(List<CustomerHolding> holdings)
        {
            // The order of items in holdings is kept. A null list makes foreach throw after the
            // clear has already emptied customerHoldings.
            customerHoldings.Clear();
            foreach (CustomerHolding holding in holdings)
            {
                customerHoldings.Add(holding);
            }
        }

        #endregion
    }
}
