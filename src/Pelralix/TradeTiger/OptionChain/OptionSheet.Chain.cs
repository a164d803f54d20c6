using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of OptionSheet that the client (TradeTigerClient.InitOptionSheet, its UAT record) and the main window's
    /// opener (MainWindow.CreateOptionSheetToolWindow) read.
    /// </summary>
    public partial class OptionSheet
    {
        /// <summary>The exchange of the scrip whose chain is shown.</summary>
        public string Segment { get { return segment; } }

        /// <summary>The scrip whose chain is shown.</summary>
        public string ScripName { get { return headSecurityName; } }

        /// <summary>The expiry of the contracts shown.</summary>
        public string ExpiryDate { get { return selectedExpiryDate; } }

        /// <summary>The strike range of the request (0: every strike).</summary>
        public int Range { get { return selectedRange; } }

        /// <summary>
        /// Shows the chain of the request's scrip: its calls and puts from the scrip master (OptionChainInfo.GetOptionContracts),
        /// one row a strike (PopulateDerivativeOptionChainCollection) in both grids. The host is asked to drop the feed of
        /// the contracts shown before and to subscribe the new ones (OnLtpRequest).
        /// </summary>
        public void AddOptionSheet_UIScriptsToMarketWatch(OptionChainInfo optChainInfo)
        {
            try
            {
                WatchCompletelist(false, LegItems());
                List<DerScripMaster> contracts = optChainInfo.GetOptionContracts();
                segment = optChainInfo.Exchange;
                gh = headSecurityName = optChainInfo.ScripName;
                selectedExpiryDate = contracts.Count > 0 ? contracts[0].ExpiryDate : optChainInfo.Expiry;
                selectedRange = optChainInfo.Range;
                fe = new OptionChainFilterCriteria { Exchange = segment, ScripName = headSecurityName, Expiry = selectedExpiryDate, Range = selectedRange, LTP = optChainInfo.LTP };
                fg = new MarketWatchItem { Exchange = segment, ScripCode = optChainInfo.ScripCode, Token = optChainInfo.ScripCode, ScripName = headSecurityName };
                es = new List<DerivativeOptionChain>();
                PopulateDerivativeOptionChainCollection(contracts);
                es.ForEach(row => row.Exchange = optChainInfo.DerivativeExchange);
                grdOptionChain.ItemsSource = es;
                grdOptionChainPuts.ItemsSource = es;
                cmbScripName.Text = headSecurityName;
                txtXpireDate.Text = selectedExpiryDate;
                WatchCompletelist(true, LegItems());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.AddOptionSheet_UIScriptsToMarketWatch", ex);
            }
        }

        /// <summary>The calls and puts of the rows shown, as the feed requests name them (exchange, scrip code, token).</summary>
        private List<MarketWatchItem> LegItems()
        {
            return es.SelectMany(row => new[] { row.Calls, row.Puts }.Where(leg => leg != null)
                .Select(leg => new MarketWatchItem { Exchange = row.Exchange, ScripCode = leg.ScripCode, Token = leg.Token.ToString(), ScripName = leg.Name })).ToList();
        }

        /// <summary>
        /// A tick of the feed (OnTickUpdateOptionChain): a call's or put's touchline goes to its leg; the underlying's price
        /// to the header.
        /// </summary>
        private void UpdateTouchline(Tick tick)
        {
            if (tick == null)
                return;
            foreach (CallsNPuts leg in es.SelectMany(row => new[] { row.Calls, row.Puts }).Where(leg => leg != null && leg.ScripCode == tick.ScripCode))
            {
                leg.LTP = tick.LTP;
                leg.BidPrice = tick.BidPrice1;
                leg.AskPrice = tick.OfferPrice1;
                leg.NetChange = tick.PriceChange;
                leg.OpenInterest = (long)tick.OpenInterest;
            }
            if (fg != null && fg.ScripCode == tick.ScripCode)
                Dispatcher.BeginInvoke(new Action(() => txtLtp.Text = tick.LTP.ToString("0.00")));
        }

        /// <summary>
        /// The refresh timer Show restarts (btnShow_Click): one second on, the chain of the scrip chosen in the header is
        /// shown and Show is enabled again.
        /// </summary>
        private DispatcherTimer CreateOptionChainTimer()
        {
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                bool sameScrip = cmbScripName.Text == headSecurityName;
                AddOptionSheet_UIScriptsToMarketWatch(new OptionChainInfo { Exchange = segment, ScripName = cmbScripName.Text, ScripCode = sameScrip && fg != null ? fg.ScripCode : null, Expiry = sameScrip ? selectedExpiryDate : null, Range = selectedRange });
                btnShow.IsEnabled = true;
            };
            return timer;
        }
    }
}
