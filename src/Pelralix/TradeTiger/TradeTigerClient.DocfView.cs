using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using CustomerInfoControl = Pelralix.TradeTiger.CustomerInfo.CustomerInfoControl;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        internal DOCFView CreateDocfView(string key)
        {
            try
            {
                DOCFView view = new DOCFView();
                // The name uses the shared DOCFView.counter as it stands, so views created while
                // the counter is unchanged get the same name.
                view.Name = "DOCFSettingView-" + DOCFView.counter;
                view.OnRequestEvent += new DOCFView.OnRequestHandler(this.OnDocfRequest);
                view.OnSettingsEditedAndSavedAsNewFileEvent += new DOCFView.OnSettingsEditedAndSavedAsNewFileHandler(this.OnDocfSettingsSavedAsNewFile);
                view.OnSaveEvent += new DOCFView.OnSaveHandler(this.SaveDocf);
                view.OnDOCFMouseDoubleClickEvent += new DOCFView.OnDOCFMouseDoubleClickHanlder(this.OnDocfMouseDoubleClick);
                view.OnDOCFMouseUpEvent += new DOCFView.OnDOCFMouseUpHanlder(this.OnDocfMouseUp);
                view.OnAddScripDOCFEvent += new DOCFView.OnAddScripDOCFHandler(this.OnAddScripDocf);
                view.OnDOCFAddScripEvent += new DOCFView.OnDOCFAddScripHandler(this.OnDocfAddScrip);
                view.OnOptionChainEvent += new DOCFView.OnOptionChainHandler(this.OpenOptionChain);
                view.OnDOCFUpdateEvent += new DOCFView.OnDOCFUpdateHandler(this.IsScripSubscribed);
                view.MarketPriceRequestEvent += new DOCFView.MarketPriceRequesthandler(this.OnMarketPriceRequest);
                // Adding a key that already exists in DOCFCollection throws. The catch then
                // returns null, even though the view was already created and wired.
                FeedServerExchanges.DOCFCollection.Add(key, view);
                return view;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
                return null;
            }
        }
        private void OnMarketPriceRequest(List<MarketWatchItem> items)
        {
            FeedServerExchanges.AddScrip(items, true, Constants.TTModules.MarketSummary);
        }
        private bool IsScripSubscribed(string exchange, string scripCode)
        {
            bool isSubscribed = false;
            try
            {
                // Items already added to any market watch count as subscribed, even when the
                // exchange feed has no record of them. The per-exchange lists are checked only
                // after this.
                foreach (MarketWatchItem item in Constants.TotalMktWatchAddedItems)
                {
                    if (item.ScripCode == scripCode)
                    {
                        if (item.Exchange == exchange)
                        {
                            isSubscribed = true;
                            return isSubscribed;
                        }
                    }
                }
                // An exchange not listed here leaves the result false. "BASECUR" is checked
                // against RMExchange.
                switch (exchange)
                {
                    case "NSECH":
                        isSubscribed = FeedServerExchanges.NCExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "BSECH":
                        isSubscribed = FeedServerExchanges.BCExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "NSEFO":
                        isSubscribed = FeedServerExchanges.NFExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "BSEFO":
                        isSubscribed = FeedServerExchanges.BFExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "MCXFO":
                        isSubscribed = FeedServerExchanges.MXExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "NCDEXFO":
                        isSubscribed = FeedServerExchanges.NXExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "BASECUR":
                        isSubscribed = FeedServerExchanges.RMExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                    case "NASECUR":
                        isSubscribed = FeedServerExchanges.RNExchange.ScripSubscriptionList.Contains(scripCode);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
                isSubscribed = false;
            }
            return isSubscribed;
        }
        private void OnDocfAddScrip(string exchange, List<MarketWatchItem> items)
        {
            if (exchange != null)
            {
                // Only "NSEFO" scrips are subscribed. Any other exchange, or a null exchange, is
                // ignored.
                if (exchange == "NSEFO")
                {
                    FeedServerExchanges.AddScrip(items, true, Constants.TTModules.New);
                }
            }
        }
        private void OnAddScripDocf(string exchange, List<MarketWatchItem> items)
        {
        }

        /// <summary>
        /// A DOCF view's feed request: the request text goes to the feed server.
        /// </summary>
        private void OnDocfRequest(string exchange, string request, string toolWindowName)
        {
            FeedServer.PrimClient.SendRequest(request);
        }

        /// <summary>
        /// A DOCF view's settings saved as a new file: the view keeps them itself; the client
        /// holds nothing more for it.
        /// </summary>
        private void OnDocfSettingsSavedAsNewFile(string filePath, ref DOCFView view)
        {
        }

        /// <summary>
        /// A DOCF view's settings saved: the view keeps them itself; the client holds nothing
        /// more for it.
        /// </summary>
        private void SaveDocf()
        {
        }

        /// <summary>
        /// A double-click on a DOCF view's scrip opens its market depth.
        /// </summary>
        private void OnDocfMouseDoubleClick(object sender, string exchange, string scripCode)
        {
            InvokeMarketDepth(exchange, scripCode, false, null, Constants.TTModules.MarketDepth);
        }

        /// <summary>
        /// A mouse-up on a DOCF view's scrip: the view keeps its own selection.
        /// </summary>
        private void OnDocfMouseUp(object sender, string exchange, string scripCode)
        {
        }

        /// <summary>
        /// Shows a scrip's option chain (from a DOCF or market summary view) in the client's option
        /// chain control, when one is made.
        /// </summary>
        private void OpenOptionChain(OptionChainInfo optInfo)
        {
            if (UcOptionChain != null && optInfo != null)
                UcOptionChain.LoadScrip(optInfo);
        }
    }
}
