using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// A strategy watch's add of a combination (MainWindow.stgymktWatchControl_OnAddInMarketWatch, the session's FillMode):
    /// AddRemoveScripsInStgyMarketWatch, and SubscribeAndAssignLTP.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Maps each item's exchange name to its feed exchange and subscribes its token. It then
        /// adds the items as price pairs to the given strategy watch and focuses one row. Items
        /// whose exchange is null or not listed are skipped in both passes.
        /// </summary>
        public void AddRemoveScripsInStgyMarketWatch(StrategyMarketWatchControl sender, AddStgyScripControl.CScripCombination objcomb, bool isAdded)
        {
            try
            {
                int temp = TradeTigerClient.Reference.StgyMarketWatchScripSubscriptionList.Count;
                StrategyMarketWatchControl objStgyMarketWatch = sender;
                List<StrategyMarketWatchControl.dualScrip> lsDualScrip = new List<StrategyMarketWatchControl.dualScrip>();
                List<MarketWatchItem> lmktitem = objcomb.lmktitem;
                foreach (var item in lmktitem)
                {
                    try
                    {
                        TraderLibrary.FeedExchange objExchange = null;
                        string exchName;
                        exchName = item.Exchange;
                        if (exchName != null)
                        {
                            #region Level 1
                            // The string.Equals test inside each case repeats the case match and
                            // is always true there.
                            switch (exchName)
                            {
                                case Constants.CONST_BSEFO:
                                    {
                                        #region Case bsefo
                                        if (string.Equals(exchName, Constants.CONST_BSEFO))
                                        {
                                            objExchange = BCExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSEFO:
                                    {
                                        #region case nsefo
                                        if (string.Equals(exchName, Constants.CONST_NSEFO))
                                        {
                                            objExchange = NFExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSECD:
                                    {
                                        #region case nsecd
                                        if (string.Equals(exchName, Constants.CONST_NSECD))
                                        {
                                            objExchange = NCExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFO:
                                    {
                                        #region case mcxfo
                                        if (string.Equals(exchName, Constants.CONST_MCXFO))
                                        {
                                            objExchange = MXExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSX:
                                    {
                                        #region case nsefx
                                        if (string.Equals(exchName, Constants.CONST_NSX))
                                        {
                                            objExchange = NXExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_BSEFX:
                                    {
                                        #region case bsefx
                                        if (string.Equals(exchName, Constants.CONST_BSEFX))
                                        {
                                            objExchange = RNExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFX:
                                    {
                                        #region case mcxfx
                                        if (string.Equals(exchName, Constants.CONST_MCXFX))
                                        {
                                            objExchange = RMExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                            }
                            #endregion
                        }
                        if (isAdded && objExchange != null)
                        {
                            // The scrip limit is checked against a running count, not the live
                            // list size. temp starts at the size of the strategy subscription list
                            // and grows by one per item, so a token already held by this exchange
                            // is re-subscribed even once the limit is reached.
                            if (temp < Constants.MaxScripsinSMW || objExchange.ScripSubscriptionList.Contains(item.Token))
                            {
                                SubscribeAndAssignLTP(objExchange, item.Token, sender.ToolWindowKey, isAdded);
                            }
                        }
                        // This increments for every item, including ones whose exchange was not
                        // matched and ones that were not subscribed. A later item in the same call
                        // is therefore measured against the count as if all earlier items had been
                        // added.
                        temp++;

                        #region Level 2
                        // The second pass calls SubscribeAndAssignLTP for every matched exchange
                        // whatever the value of isAdded. When isAdded is true, this runs after the
                        // limited subscribe above, so a token may be passed through twice.
                        exchName = item.Exchange;
                        if (exchName != null)
                        {
                            switch (exchName)
                            {
                                case Constants.CONST_BSEFO:
                                    {
                                        #region Case bsefo
                                        if (string.Equals(exchName, Constants.CONST_BSEFO))
                                        {
                                            SubscribeAndAssignLTP(BCExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSEFO:
                                    {
                                        #region case nsefo
                                        if (string.Equals(exchName, Constants.CONST_NSEFO))
                                        {
                                            SubscribeAndAssignLTP(NFExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSECD:
                                    {
                                        #region case nsecd
                                        if (string.Equals(exchName, Constants.CONST_NSECD))
                                        {
                                            SubscribeAndAssignLTP(NCExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFO:
                                    {
                                        #region case mcxfo
                                        if (string.Equals(exchName, Constants.CONST_MCXFO))
                                        {
                                            SubscribeAndAssignLTP(MXExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSX:
                                    {
                                        #region nsefx
                                        if (string.Equals(exchName, Constants.CONST_NSX))
                                        {
                                            SubscribeAndAssignLTP(NXExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_BSEFX:
                                    {
                                        #region case bsefx
                                        if (string.Equals(exchName, Constants.CONST_BSEFX))
                                        {
                                            SubscribeAndAssignLTP(RNExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFX:
                                    {
                                        #region case mcxfx
                                        if (string.Equals(exchName, Constants.CONST_MCXFX))
                                        {
                                            SubscribeAndAssignLTP(RMExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                            }
                        }
                        #endregion
                    }
                    catch (KeyNotFoundException exp)
                    {
                        Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
                    }
                }

                // Builds one dual-scrip row per consecutive pair of items (0+1, 2+3, ...). The
                // bound Count - 1 keeps i + 1 in range; with an odd count the last item is left
                // unpaired, and with 0 or 1 items no row is built. For example, 5 items give rows
                // from 0+1 and 2+3, and item 4 is not paired.
                for (int i = 0; i < lmktitem.Count - 1; i += 2)
                {
                    StrategyMarketWatchControl.dualScrip objScrip = new StrategyMarketWatchControl.dualScrip();

                    objScrip.Exchange1 = lmktitem[i].Exchange;
                    objScrip.Exchange2 = lmktitem[i + 1].Exchange;
                    objScrip.Series1 = lmktitem[i].InstrumentType;
                    objScrip.ScripCode1 = lmktitem[i].Token;
                    objScrip.Series2 = lmktitem[i + 1].InstrumentType;
                    objScrip.ScripCode2 = lmktitem[i + 1].Token;
                    objScrip.PriceMultiply = false;
                    objScrip.Ratio1 = objcomb.price1ratio;
                    objScrip.Ratio2 = objcomb.price2ratio;
                    objScrip.IsPriceDiff = objcomb.isPr2diff;
                    lsDualScrip.Add(objScrip);
                }

                bool blnVisibility =
                objStgyMarketWatch.SubscribeStgyMarketWatchDualScrips(lsDualScrip);

                // A single item has no pair, so it is focused and subscribed on its own. Any other
                // count, including zero, falls to the else branch, which reads lmktitem[1]. With
                // zero items that read throws, and the outer catch only logs it.
                if (lmktitem.Count == 1)
                {
                    // The lookup and IndexOf run under the same lock on StrategyWatchItems. This
                    // way the index found still matches the tick found if another thread is
                    // changing the list.
                    lock (objStgyMarketWatch.StrategyWatchItems)
                    {
                        Tick tick = objStgyMarketWatch.StrategyWatchItems.FirstOrDefault(x => x.Token == lmktitem[0].Token);
                        if (tick != null)
                        {
                            int rowHandle = objStgyMarketWatch.StrategyWatchItems.IndexOf(tick);
                            // IndexOf gives a position in the list, not a grid row.
                            // GetRowHandleByListIndex converts it, because the grid can sort or
                            // filter its rows.
                            if (rowHandle >= 0)
                            {
                                objStgyMarketWatch.grdView.FocusedRowHandle = objStgyMarketWatch.gridControl.GetRowHandleByListIndex(rowHandle);
                            }
                        }
                    }
                    SubscribeAndAssignLTP(this, lmktitem[0], true, Constants.TTModules.StrategyMarketWatch);
                }
                else
                {
                    lock (objStgyMarketWatch.StrategyWatchItems)
                    {
                        // With two or more items, focus goes to the second scrip of the first
                        // pair, not the first.
                        Tick tick = objStgyMarketWatch.StrategyWatchItems.FirstOrDefault(x => x.Token == lmktitem[1].Token);
                        if (tick != null)
                        {
                            int rowHandle = objStgyMarketWatch.StrategyWatchItems.IndexOf(tick);
                            if (rowHandle >= 0)
                            {
                                objStgyMarketWatch.grdView.FocusedRowHandle = objStgyMarketWatch.gridControl.GetRowHandleByListIndex(rowHandle);
                            }
                        }
                    }
                    SubscribeAndAssignLTP(this, lmktitem, true, Constants.TTModules.StrategyMarketWatch);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
            }
        }

        /// <summary>
        /// A strategy watch's leg on one feed exchange: subscribed (or unsubscribed) on the feed for the strategy watch
        /// and, when added, the leg's held tick handed to the watch of that key, whose row then shows its last price.
        /// </summary>
        private void SubscribeAndAssignLTP(FeedExchange exchange, string token, string stgyWatchKey, bool isAdded)
        {
            SubscribeUnsubscribeScrip(new List<MarketWatchItem> { new MarketWatchItem { Exchange = exchange.ExchangeCode, ScripCode = token, Token = token } }, isAdded, Constants.TTModules.StrategyMarketWatch);
            MarketWatchVO held;
            StrategyMarketWatchControl stgyWatch;
            if (isAdded && exchange.AddedMarketWatch.TryGetValue(token, out held) && DicStgyMarketWatchCollection.TryGetValue(stgyWatchKey, out stgyWatch))
                stgyWatch.UpdateFeed(held);
        }

        /// <summary>The legs subscribed (or unsubscribed) on the feed for the module.</summary>
        private static void SubscribeAndAssignLTP(FeedServerExchanges exchanges, List<MarketWatchItem> items, bool isSubscribe, Constants.TTModules module)
        {
            exchanges.SubscribeUnsubscribeScrip(items, isSubscribe, module);
        }

        private static void SubscribeAndAssignLTP(FeedServerExchanges exchanges, MarketWatchItem item, bool isSubscribe, Constants.TTModules module)
        {
            SubscribeAndAssignLTP(exchanges, new List<MarketWatchItem> { item }, isSubscribe, module);
        }
    }
}
