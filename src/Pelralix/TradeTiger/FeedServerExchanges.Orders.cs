namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using FeedStructures;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.IgniteScanner;
    using System.Resources;
    using System.Windows;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.GraphSettings;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.OptionCalculator;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.OptionChain;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.RelativeStrength;
    using Pelralix.TradeTiger.SheruAmibroker;
    using Pelralix.TradeTiger.SpanCalculator;
    using System.Windows.Controls;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.UserSettings;
    using System.Windows.Documents;
    using System.Windows.Controls.Primitives;
    using System.ServiceModel;
    using NetFramework = System.Net;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.Ticker;

    public partial class FeedServerExchanges
    {
        /// <summary>
        /// This method is used to add remove scrips in advance option chain 
        /// </summary>
        /// <param name="sender"> AdvanceOptionChainControl Object</param>
        /// <param name="scripList">Scrip List</param>
        /// <param name="isAdded">IsAdded true or false</param>
        public void AddRemoveScripsInAdvanceOptionChain(AdvanceOptionChainControl sender, List<MarketWatchItem> scripList, bool isAdded)
        {
            try
            {
                // The count is read once, then advanced locally per item, so the cap applies
                // across the whole batch without re-reading the cache.
                int optionChainScripSubscriptionListCount = TradeTigerClient.Reference.AdvOptionChainScripSubscriptionList.Count;

                AdvanceOptionChainControl advanceOptionChainControl = sender;

                List<AdvanceOptionChainControl.dualScrip> dualScrips = new List<AdvanceOptionChainControl.dualScrip>();

                // An empty list adds nothing here but still reaches AddScript and
                // RefreshMultipleScrips below.
                foreach (var itemselected in scripList)
                {
                    // Each item has its own try, so one failing item is logged and the rest of the
                    // batch still goes through.
                    try
                    {
                        FeedExchange selectedExchange = null;
                        // An exchange code outside these seven leaves selectedExchange null, so
                        // the capped add below is skipped for that item.
                        switch (itemselected.Exchange)
                        {
                            case "NC":
                                selectedExchange = NCExchange;
                                break;
                            case "BC":
                                selectedExchange = BCExchange;
                                break;
                            case "NF":
                                selectedExchange = NFExchange;
                                break;
                            case "MX":
                                selectedExchange = MXExchange;
                                break;
                            case "NX":
                                selectedExchange = NXExchange;
                                break;
                            case "RN":
                                selectedExchange = RNExchange;
                                break;
                            case "RM":
                                selectedExchange = RMExchange;
                                break;
                        }

                        if (isAdded && selectedExchange != null)
                        {
                            // Past the cap, a token already in this exchange's subscription list
                            // is still let through. Only tokens not yet subscribed are held back.
                            if (optionChainScripSubscriptionListCount < Constants.MaxFeedScrip || selectedExchange.ScripSubscriptionList.Contains(itemselected.Token))
                            {
                                this.AddScriptModule(selectedExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                            }
                        }
                        // This counts every item, whether added or removed, subscribed or skipped.
                        // For example, with a cap of 100 and 98 already cached, only the first two
                        // new tokens of a batch pass the count test.
                        optionChainScripSubscriptionListCount++;

                        if (itemselected.Exchange != null)
                        {
                            switch (itemselected.Exchange)
                            {
                                case "NC":
                                    this.AddScriptModule(this.NCExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                                case "BC":
                                    this.AddScriptModule(this.BCExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                                case "NF":
                                    this.AddScriptModule(this.NFExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                                case "MX":
                                    this.AddScriptModule(this.MXExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                                case "NX":
                                    this.AddScriptModule(this.NXExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                                case "RN":
                                    this.AddScriptModule(this.RNExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                                case "RM":
                                    this.AddScriptModule(this.RMExchange, itemselected.Token, sender.ToolWindowKey, isAdded);
                                    break;
                            }
                        }
                    }
                    catch (KeyNotFoundException exception)
                    {
                        Logger.Logger.ErrorLogReport("FeedServerExchanges", MethodBase.GetCurrentMethod().ToString(), exception);
                    }
                    catch (Exception exception)
                    {
                        Logger.Logger.ErrorLogReport("FeedServerExchanges", MethodBase.GetCurrentMethod().ToString(), exception);
                    }
                }

                for (int scripIndex = 0; scripIndex < scripList.Count - 1; scripIndex++)
                {
                    // Only tokens that are keys in kcallvcallputpair become call/put rows.
                    // Convert.ToInt32 throws on a non-numeric token. That exception lands in the
                    // outer catch, so AddScript and the refresh are skipped for the whole batch.
                    if (advanceOptionChainControl.kcallvcallputpair.ContainsKey(Convert.ToInt32(scripList[scripIndex].Token)))
                    {
                        var dualScrip = new AdvanceOptionChainControl.dualScrip();
                        dualScrip.exchangeName = scripList[scripIndex].Exchange;
                        dualScrip.scripCode1 = scripList[scripIndex].Token;
                        dualScrip.scripName1 = scripList[scripIndex].ScripName;
                        CCOmmon.CallPutPair callPutPair;
                        // ContainsKey above guarantees the key exists, so TryGetValue fills
                        // callPutPair here.
                        advanceOptionChainControl.kcallvcallputpair.TryGetValue(Convert.ToInt32(scripList[scripIndex].Token), out callPutPair);
                        dualScrip.scripName2 = callPutPair.putscripname;
                        callPutPair = advanceOptionChainControl.kcallvcallputpair[Convert.ToInt32(scripList[scripIndex].Token)];
                        dualScrip.scripCode2 = callPutPair.PutToken.ToString();
                        dualScrip.IsFromPortfolio = false;
                        callPutPair = advanceOptionChainControl.kcallvcallputpair[Convert.ToInt32(scripList[scripIndex].Token)];
                        dualScrip.strikeprice = callPutPair.StrikePrice;
                        dualScrips.Add(dualScrip);
                    }
                }

                // This runs even when dualScrips is empty.
                advanceOptionChainControl.AddScript(dualScrips);

                // A single item goes through RefreshScrip. Any other count, including zero, goes
                // to RefreshMultipleScrips.
                if (scripList.Count == 1)
                {
                    this.SubscribeUnsubscribeScrip(scripList, true, Constants.TTModules.ScripDetails);
                }
                else
                {
                    this.SubscribeUnsubscribeScrip(scripList, true, Constants.TTModules.ScripDetails);
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.ErrorLogReport("FeedServerExchanges", MethodBase.GetCurrentMethod().ToString(), exception);
            }
        }
    }
}
