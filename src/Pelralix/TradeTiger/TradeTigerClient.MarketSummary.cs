using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using CustomerInfoControl = Pelralix.TradeTiger.CustomerInfo.CustomerInfoControl;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The advanced market summary's maker, InitializeAdvanceMarketSummary (the view's events under the view's own
    /// names, its mouse handlers the DOCF view's), and the handlers it hooks up to the view's events.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        internal void InitializeAdvanceMarketSummary()
        {
            try
            {
                AdvanceMarketSummaryView = new AdvanceMarketSummary();
                AdvanceMarketSummaryView.OnRequest += new AdvanceMarketSummary.OnRequestHandler(this.OnMarketSummaryRequest);
                AdvanceMarketSummaryView.OnAdvanceIndexUpdateRequest += new AdvanceMarketSummary.OnAdvanceRequestHandler(this.RequestAdvanceMarketSummary);
                AdvanceMarketSummaryView.OnSendFeedRequest += new AdvanceMarketSummary.OnSendFeedRequestHanlder(this.SendFeedRequest);
                AdvanceMarketSummaryView.OnAddScrip += new AdvanceMarketSummary.OnAddScripHandler(this.AddScripFromSummary);
                AdvanceMarketSummaryView.OnAddScripAdvMktSummary += new AdvanceMarketSummary.OnAddScripAdvMktSummaryHandler(this.AddScripFromAdvMktSummary);
                AdvanceMarketSummaryView.OnConvertToScan += new AdvanceMarketSummary.OnConvertToScanHandler(this.OnMarketPriceRequest);
                AdvanceMarketSummaryView.OnMktSummaryMouseUp += new AdvanceMarketSummary.OnMktSummaryMouseUpHanlder(this.OnDocfMouseUp);
                AdvanceMarketSummaryView.OnMktSummaryMouseDoubleClick += new AdvanceMarketSummary.OnMktSummaryMouseDoubleClickHanlder(this.OnDocfMouseDoubleClick);
                AdvanceMarketSummaryView.OnOptionChain += new AdvanceMarketSummary.OnOptionChainHandler(this.OpenOptionChain);
                AdvanceMarketSummaryView.OnAddScripForHeatMap += new AdvanceMarketSummary.OnAddScripHandlerForHeatMap(this.AddScripFromHeatMap);
                AdvanceMarketSummaryView.OnTickUpdate += new AdvanceMarketSummary.OnTickUpdateHandler(this.OnSummaryTickUpdate);
                // The first summary request depends on the app ID. It is "MCXFO" for
                // TradeTigerFilllInformation and "NSECH" for every other app.
                if (Constants.AppID == Constants.AppIDs.TradeTigerFilllInformation)
                {
                    this.RequestAdvanceMarketSummary("MCXFO");
                }
                else
                {
                    this.RequestAdvanceMarketSummary("NSECH");
                }
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// The market summary of an exchange (NSECH, BSECH, NSEFO, MCXFO, NCDEXFO: the summary's first request and its
        /// exchange switches) asked of the feed server in the layout of the feed link's requests: the view shows the
        /// basic summary (the exchange's scrips with price, turnover, volume and change) that the reply carries.
        /// </summary>
        internal void RequestAdvanceMarketSummary(string exchange)
        {
            if (AdvanceMarketSummaryView != null)
            {
                AdvanceMarketSummaryView.IsBasic = true;
                AdvanceMarketSummaryView.IsAdvance = false;
            }
            StringBuilder buffer = new StringBuilder();
            buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
            buffer.Append((int)Constants.RequestTranCode.MarketSummary).Append(Constants.RequestSplit);
            buffer.Append(exchange).Append(Constants.RequestSplit);
            buffer.Append("T").Append(Constants.RequestSplit);
            buffer.Append(Global.Globals.GetExchange(exchange)).Append(Constants.RequestEnd);
            FeedServer.SendRawRequest(buffer.ToString());
        }

        /// <summary>A query of the summary (its Apply: the advanced request it built) sent on the feed link.</summary>
        private void OnMarketSummaryRequest(string exchange, string request)
        {
            FeedServer.SendRawRequest(request);
        }

        /// <summary>The summary's scrips (those that name their scrip) subscribed to, or given up on, the feed.</summary>
        private void SendFeedRequest(List<MarketWatchItem> marketWatchItems, bool isSubscribe)
        {
            List<MarketWatchItem> scrips = marketWatchItems.Where(item => !string.IsNullOrEmpty(item.ScripCode)).ToList();
            if (scrips.Count > 0)
                GeneralEvents.Reference.RaiseOnFeedSubUnsubscription(scrips, isSubscribe, Constants.TTModules.AdvMarketSummary);
        }

        /// <summary>The summary's scrips added to the focused market watch.</summary>
        private void AddScripFromSummary(string sender, List<MarketWatchItem> items)
        {
            FeedServerExchanges.AddScrip(items, true, Constants.TTModules.AdvMarketSummary);
        }

        /// <summary>The summary's scrips added to the focused market watch (its "all" menu).</summary>
        private void AddScripFromAdvMktSummary(string sender, List<MarketWatchItem> items)
        {
            FeedServerExchanges.AddScrip(items, true, Constants.TTModules.AdvMarketSummary);
        }

        /// <summary>The summary's scrips for a new scan: their market prices asked for.</summary>
        private void OnMarketPriceRequest(string source, List<MarketWatchItem> items)
        {
            OnMarketPriceRequest(items);
        }

        /// <summary>The summary's scrips in a heat map.</summary>
        private void AddScripFromHeatMap(string sender, List<MarketWatchItem> items)
        {
            IgnitHeatMap_OnHeatMapClick(sender, items);
        }
    }
}
