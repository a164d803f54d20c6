/*
 * Keeps research calls and their live price-feed subscriptions in step for the tool windows that
 * show them. DeserializeResearchData loads every research category from one XML string, turns most
 * of them into ResearchResponse lists and passes the result to the cr callback when one is set.
 * The SendFeedSubscription methods and AddCallsToDic subscribe MarketWatchItems and record them in
 * DicScripItems under a window or research-category key. The Remove methods use those records to
 * unsubscribe items when a window closes or when everything is torn down. Subscribing and
 * unsubscribing both go through ResearchHandler.SubscribeFeed, with a true or false flag.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        #region Public Methods

        /// <summary>
        /// Runs every step inside one try block, so a failure at any step is logged and the method
        /// returns without invoking cr. Each object must be deserialized before it is converted
        /// below, because the conversions read the objects that the DeSerializeData calls have just
        /// filled.
        /// </summary>
        public void DeserializeResearchData()
        {
            try
            {

                // cn is cleared under its own lock, the same lock SendFeedSubscription takes, so a
                // subscription pass cannot read cn while this reload empties it.
                lock (cn)
                {
                    cn.Clear();
                }

                var strXml = string.Empty;
                // The XML source depends only on the local machine name: one fixed machine name
                // selects ck and every other machine selects cj.
                if (Environment.MachineName.Equals("testhost01.example"))
                {
                    strXml = ck;
                }
                else
                {
                    strXml = cj;
                }

                // Every call here reads the same strXml. Some overloads take no third argument and
                // a few take a section name such as "HotChocolates" or "Options", which
                // DeSerializeData receives in place of null.
                Helpers.DeSerializeData(objResIntraday, strXml, null);
                Helpers.DeSerializeData(objResIntradayComm, strXml, null);
                Helpers.DeSerializeData(objResBTST, strXml, null);
                Helpers.DeSerializeData(objResMID, strXml, null);
                Helpers.DeSerializeData(objResPositional, strXml, null);
                Helpers.DeSerializeData(objResPositionalComm, strXml, null);
                Helpers.DeSerializeData(objResMomentum, strXml, null);
                Helpers.DeSerializeData(objResMomentumComm, strXml, null);
                Helpers.DeSerializeData(objResHotChocolates, strXml, null);
                Helpers.DeSerializeData(objResPremiumTechnicalView, strXml, "HotChocolates");
                Helpers.DeSerializeData(objResSmartTradeIdeas, strXml, null);
                Helpers.DeSerializeData(objResStockIdeas, strXml, null);
                Helpers.DeSerializeData(objResDeliverySeries, strXml);
                Helpers.DeSerializeData(objResNiftyDerivatives, strXml, "NiftyDerivatives");
                Helpers.DeSerializeData(objResSmartTrade250, strXml, null);
                Helpers.DeSerializeData(objResSmartTrade500, strXml, null);
                Helpers.DeSerializeData(objResSmartTradeMega, strXml, null);
                Helpers.DeSerializeData(objResNiftyDerivStrategy, strXml);
                Helpers.DeSerializeData(objResInterCommSpread, strXml);
                Helpers.DeSerializeData(objResNiftyPairTrading, strXml);
                Helpers.DeSerializeData(objResDerivativeIdea, strXml, null);
                Helpers.DeSerializeData(objResCommDTC, strXml, null);
                Helpers.DeSerializeData(objCurrPositional, strXml, null);
                Helpers.DeSerializeData(objDirectional, strXml, null);
                Helpers.DeSerializeData(objSpecialResearch, strXml, null);
                Helpers.DeSerializeData(objCrossCurrency, strXml);
                Helpers.DeSerializeData(objOptions, strXml, "Options");
                Helpers.DeSerializeData(objOptionStrategy, strXml);
                Helpers.DeSerializeData(objResAlphaDelivery, strXml, "AlphaDelivery");
                Helpers.DeSerializeData(objCurrIntraday, strXml, null);
                Helpers.DeSerializeData(objCurrMomentum, strXml, null);
                Helpers.DeSerializeData(objCurrSmartChart, strXml, null);
                // Runs after all the DeSerializeData calls and is given the stock instrument list
                // from MemoryHelper together with the same XML.
                XMLHelper.PopulatePayLoadCodeFromCall(MemoryHelper.GetStockInstrument(), strXml);
                // Each entry in this list comes from one research object, which is turned into a
                // list by ConvertObjToList and then into a ResearchResponse by ToMarketWatchItem.
                List<ResearchResponse> lstFinalProCode = new List<ResearchResponse>();

                // This list takes only some of the objects deserialized above.
                // objResDeliverySeries, objResNiftyDerivStrategy, objResInterCommSpread,
                // objResNiftyPairTrading, objCrossCurrency and objOptionStrategy are loaded but
                // not added here.
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResIntraday)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResBTST)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResMID)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResIntradayComm)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResPositional)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResPositionalComm)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResMomentum)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResMomentumComm)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResPremiumTechnicalView)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResHotChocolates)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResSmartTradeIdeas)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResStockIdeas)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResNiftyDerivatives)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResSmartTrade250)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResSmartTrade500)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResSmartTradeMega)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResDerivativeIdea)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResCommDTC)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objResAlphaDelivery)));

                // The currency and derivative categories follow the equity and commodity ones, so
                // consumers of the list see them in this order.
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objCurrPositional)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objDirectional)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objSpecialResearch)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objOptions)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objCurrIntraday)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objCurrMomentum)));
                lstFinalProCode.Add(Helpers.ToMarketWatchItem(Helpers.ConvertObjToList(objCurrSmartChart)));


                // cr is invoked once with the whole list, and only when it has been assigned. When
                // no callback is set, the objects stay loaded but nothing is published.
                if (cr != null)
                    cr(lstFinalProCode);
            }
            catch (Exception ex)
            {
                // The message is prefixed with the method name and carries the stack trace. No
                // exception leaves this method.
                Tracer.Write(GeneralEvents.Reference, null, "DeserializeResearchData : " + ex.Message + " : " + ex.StackTrace);
                return;
            }

            return;
        }

        /// <summary>
        /// Each window is recorded on its first call; a second call for the same window subscribes
        /// the current items and merges them into the recorded list, so they are unsubscribed when
        /// that window closes.
        /// </summary>
        public void SendFeedSubscription(string ToolWndName)
        {
            try
            {
                lock (cn)
                {
                    // Subscribing happens only when cn holds items. The record-keeping below still
                    // runs on an empty cn, so a first call with nothing pending still adds the
                    // window with an empty list.
                    if (cn.Count > 0)
                    {
                        ResearchHandler.SubscribeFeed(this, cn, true);
                    }
                    // Distinct removes duplicates only within this batch, by MarketWatchItem
                    // equality. On a repeat call for the same window, items that were already
                    // recorded earlier can be appended a second time.
                    if (!DicScripItems.ContainsKey(ToolWndName))
                    {
                        List<MarketWatchItem> lstWatchItem1 = new List<MarketWatchItem>();
                        lstWatchItem1.AddRange(cn.Distinct());
                        DicScripItems.Add(ToolWndName, lstWatchItem1);
                    }
                    else
                        DicScripItems[ToolWndName].AddRange(cn.Distinct());
                    // cn is cleared before the lock is released, so each pending item is
                    // subscribed and recorded only once. If SubscribeFeed throws, this line is
                    // skipped and cn keeps its items for the next call.
                    cn.Clear();
                }
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "SendFeedSubscription : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works like SendFeedSubscription but takes the items from the caller's list instead of
        /// cn. It takes no lock and leaves the caller's list unchanged.
        /// </summary>
        public void SendFeedSubscriptionForTodaysCall(string ToolWndName, List<MarketWatchItem> lstWatchItem)
        {
            try
            {
                // An empty list is not subscribed, but the window is still recorded. A null list
                // throws here and is only logged.
                if (lstWatchItem.Count > 0)
                {
                    ResearchHandler.SubscribeFeed(this, lstWatchItem, true);
                }
                // The recorded list is a new copy holding the distinct items, so later changes to
                // the caller's list do not reach DicScripItems. A repeat call for the same window
                // appends that batch's distinct items.
                if (!DicScripItems.ContainsKey(ToolWndName))
                {
                    List<MarketWatchItem> lstWatchItem1 = new List<MarketWatchItem>();
                    lstWatchItem1.AddRange(lstWatchItem.Distinct());
                    DicScripItems.Add(ToolWndName, lstWatchItem1);
                }
                else
                    DicScripItems[ToolWndName].AddRange(lstWatchItem.Distinct());
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "DeserializeResearchData : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Registers one incoming call under a fixed research-category key and subscribes its feed,
        /// but only if the category's Constants flag shows it open. Each product type is tested in
        /// its own if block, so one productType can match at most one block, assuming the constants
        /// differ.
        /// </summary>
        public void AddCallsToDic(string productType, IResearchCallBaseData objnewCall)
        {
            try
            {
                MarketWatchItem dataItem = new MarketWatchItem();
                string strKey = string.Empty;

                List<MarketWatchItem> lstWatchItem = null;
                // A call whose scrip code resolves to no product code is dropped without notice:
                // nothing is recorded or subscribed.
                string productCode = Helpers.GetProductCode(objnewCall.ScripCode);
                if (!string.IsNullOrEmpty(productCode))
                {
                    dataItem.scripCode = objnewCall.ScripCode;
                    dataItem.ProductCode = productCode;
                    // Target and stop-loss come from the call's ProfitValue and StopLossValue
                    // strings through GetDoubleOutOfString.
                    dataItem.TargetPrice = Helpers.GetDoubleOutOfString(objnewCall.ProfitValue);
                    dataItem.StoplossPrice = Helpers.GetDoubleOutOfString(objnewCall.StopLossValue);
                    // Equity example: if the ResEquity list already holds an item with ProductCode
                    // "X" and a new call for "X" arrives, nothing happens. A call for "Y" is
                    // appended and subscribed. With no ResEquity entry yet, a new list holding "Y"
                    // is created and subscribed.
                    if (productType.Equals(Constants.PRODUCT_TYPE_RESEARCH_EQUITY))
                    {
                        if (Constants.IsResCallOpen)
                        {
                            strKey = Constants.ResEquity;
                            // TryGetValue leaves lstWatchItem null when the key is missing. The
                            // null check below therefore does the existence test, and bExist is
                            // not read.
                            bool bExist = DicScripItems.TryGetValue(strKey, out lstWatchItem);
                            if (lstWatchItem != null)
                            {
                                // Duplicates are judged by ProductCode only. A new call with the
                                // same product code but different target or stop-loss values does
                                // not replace the recorded item.
                                if (!lstWatchItem.Any(x => x.ProductCode == productCode))
                                {
                                    lstWatchItem.Add(dataItem);
                                    // lstWatchItem is the list already stored under strKey, so it
                                    // has been changed in place. This assignment stores that same
                                    // list again.
                                    DicScripItems[strKey] = lstWatchItem;
                                    ResearchHandler.SubscribeFeed(this, dataItem, true);
                                }
                            }
                            else
                            {
                                // First call for this category: the key is created with a one-item
                                // list and that item is subscribed at once.
                                lstWatchItem = new List<MarketWatchItem>();
                                lstWatchItem.Add(dataItem);
                                DicScripItems.Add(strKey, lstWatchItem);
                                ResearchHandler.SubscribeFeed(this, dataItem, true);
                            }
                        }
                    }
                    // The commodity, Nifty-derivative, currency, currency-tech and TOD blocks
                    // repeat the equity steps. Each has its own open flag and category key, so a
                    // change to one block must be copied to the others.
                    if (productType.Equals(Constants.PRODUCT_TYPE_RESEARCH_COMMODITY))
                    {
                        if (Constants.IsCommCallOpen)
                        {
                            strKey = Constants.ResCommodity;
                            bool bExist = DicScripItems.TryGetValue(strKey, out lstWatchItem);
                            if (lstWatchItem != null)
                            {
                                if (!lstWatchItem.Any(x => x.ProductCode == productCode))
                                {
                                    lstWatchItem.Add(dataItem);
                                    DicScripItems[strKey] = lstWatchItem;
                                    ResearchHandler.SubscribeFeed(this, dataItem, true);
                                }
                            }
                            else
                            {
                                lstWatchItem = new List<MarketWatchItem>();
                                lstWatchItem.Add(dataItem);
                                DicScripItems.Add(strKey, lstWatchItem);
                                ResearchHandler.SubscribeFeed(this, dataItem, true);
                            }
                        }
                    }
                    if (productType.Equals(Constants.PRODUCT_TYPE_RESEARCH_NIFTYDERIV))
                    {
                        if (Constants.IsStratCallOpen)
                        {
                            strKey = Constants.ResNiftyDeriv;
                            bool bExist = DicScripItems.TryGetValue(strKey, out lstWatchItem);
                            if (lstWatchItem != null)
                            {
                                if (!lstWatchItem.Any(x => x.ProductCode == productCode))
                                {
                                    lstWatchItem.Add(dataItem);
                                    DicScripItems[strKey] = lstWatchItem;
                                    ResearchHandler.SubscribeFeed(this, dataItem, true);
                                }
                            }
                            else
                            {
                                lstWatchItem = new List<MarketWatchItem>();
                                lstWatchItem.Add(dataItem);
                                DicScripItems.Add(strKey, lstWatchItem);
                                ResearchHandler.SubscribeFeed(this, dataItem, true);
                            }
                        }
                    }
                    if (productType.Equals(Constants.PRODUCT_TYPE_RESEARCH_CURRENCY))
                    {
                        if (Constants.IsCurrencyCallOpen)
                        {
                            strKey = Constants.ResCurrency;
                            bool bExist = DicScripItems.TryGetValue(strKey, out lstWatchItem);
                            if (lstWatchItem != null)
                            {
                                if (!lstWatchItem.Any(x => x.ProductCode == productCode))
                                {
                                    lstWatchItem.Add(dataItem);
                                    DicScripItems[strKey] = lstWatchItem;
                                    ResearchHandler.SubscribeFeed(this, dataItem, true);
                                }
                            }
                            else
                            {
                                lstWatchItem = new List<MarketWatchItem>();
                                lstWatchItem.Add(dataItem);
                                DicScripItems.Add(strKey, lstWatchItem);
                                ResearchHandler.SubscribeFeed(this, dataItem, true);
                            }
                        }
                    }
                    if (productType.Equals(Constants.PRODUCT_TYPE_RESEARCH_CURRENCYTECH))
                    {
                        if (Constants.IsCurrencyTechCallOpen)
                        {
                            strKey = Constants.ResCurrencyTech;
                            bool bExist = DicScripItems.TryGetValue(strKey, out lstWatchItem);
                            if (lstWatchItem != null)
                            {
                                if (!lstWatchItem.Any(x => x.ProductCode == productCode))
                                {
                                    lstWatchItem.Add(dataItem);
                                    DicScripItems[strKey] = lstWatchItem;
                                    ResearchHandler.SubscribeFeed(this, dataItem, true);
                                }
                            }
                            else
                            {
                                lstWatchItem = new List<MarketWatchItem>();
                                lstWatchItem.Add(dataItem);
                                DicScripItems.Add(strKey, lstWatchItem);
                                ResearchHandler.SubscribeFeed(this, dataItem, true);
                            }
                        }
                    }
                    // TOD calls are recorded under Constants.ResTOD and only while
                    // Constants.IsTodCallOpen is set.
                    if (productType.Equals(Constants.PRODUCT_TYPE_RESEARCH_TOD))
                    {
                        if (Constants.IsTodCallOpen)
                        {
                            strKey = Constants.ResTOD;
                            bool bExist = DicScripItems.TryGetValue(strKey, out lstWatchItem);
                            if (lstWatchItem != null)
                            {
                                if (!lstWatchItem.Any(x => x.ProductCode == productCode))
                                {
                                    lstWatchItem.Add(dataItem);
                                    DicScripItems[strKey] = lstWatchItem;
                                    ResearchHandler.SubscribeFeed(this, dataItem, true);
                                }
                            }
                            else
                            {
                                lstWatchItem = new List<MarketWatchItem>();
                                lstWatchItem.Add(dataItem);
                                DicScripItems.Add(strKey, lstWatchItem);
                                ResearchHandler.SubscribeFeed(this, dataItem, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "AddCallsToDic : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same steps as the today's-call subscription: subscribe everything now, record the
        /// window the first time it is seen and merge later lists into its record.
        /// </summary>
        public void SendFeedSubscripPerformance(string ToolWndName, List<MarketWatchItem> lstWatchItem)
        {
            try
            {
                if (lstWatchItem.Count > 0)
                {
                    ResearchHandler.SubscribeFeed(this, lstWatchItem, true);
                }
                // Like the today's-call method, this records a fresh distinct copy the first time
                // a window name is seen and appends each later batch's distinct items.
                if (!DicScripItems.ContainsKey(ToolWndName))
                {
                    List<MarketWatchItem> lstWatchItem1 = new List<MarketWatchItem>();
                    lstWatchItem1.AddRange(lstWatchItem.Distinct());
                    DicScripItems.Add(ToolWndName, lstWatchItem1);
                }
                else
                    DicScripItems[ToolWndName].AddRange(lstWatchItem.Distinct());
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "DeserializeResearchData : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unsubscribes a window's items except those that another recorded window or category
        /// still uses, then deletes the window's record. Example: window A holds P1 and P2 and key
        /// ResEquity holds P2, so only P1 is unsubscribed and P2 stays live.
        /// </summary>
        public void RemoveFeedSubscription(string ToolWndName)
        {
            List<MarketWatchItem> lstWatchItem = null;
            try
            {
                bool bExist = DicScripItems.TryGetValue(ToolWndName, out lstWatchItem);
                // An unknown window name gives a null list and nothing happens. A known window
                // with an empty list is neither unsubscribed nor removed, so its key stays in
                // DicScripItems.
                if (lstWatchItem != null)
                {
                    if (lstWatchItem.Count > 0)
                    {
                        // The loop removes entries from lstWatchItem, the list stored for this
                        // window. It changes only that list and never the dictionary being
                        // enumerated.
                        foreach (KeyValuePair<string, List<MarketWatchItem>> item in DicScripItems)
                        {
                            if (item.Key != ToolWndName)
                            {
                                foreach (MarketWatchItem workItem in item.Value)
                                {
                                    // Items are matched by ProductCode, and RemoveAll drops every
                                    // entry with that code, including duplicates appended by
                                    // repeated subscription calls.
                                    MarketWatchItem value = lstWatchItem.FirstOrDefault(x => x.ProductCode == workItem.ProductCode);
                                    if (value != null)
                                        lstWatchItem.RemoveAll(x => x.ProductCode == workItem.ProductCode);
                                }
                            }
                        }

                        // If every item was shared with other keys, the list is now empty and
                        // SubscribeFeed is called with an empty list. The window's record is
                        // removed either way.
                        ResearchHandler.SubscribeFeed(this, lstWatchItem, false);
                        DicScripItems.Remove(ToolWndName);
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "RemoveFeedSubscription : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Collects the items of every key, duplicates and items shared between keys included, and
        /// unsubscribes them in one SubscribeFeed call.
        /// </summary>
        public void RemoveAllFeedSubscription()
        {
            try
            {
                List<MarketWatchItem> lstProCodes = new List<MarketWatchItem>();

                foreach (KeyValuePair<string, List<MarketWatchItem>> item in DicScripItems)
                {
                    lstProCodes.AddRange(item.Value);
                }

                // DicScripItems is cleared only when something was collected. Windows recorded
                // with empty lists therefore stay when every list is empty.
                if (lstProCodes.Count > 0)
                {
                    ResearchHandler.SubscribeFeed(this, lstProCodes, false);
                    DicScripItems.Clear();
                }
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "RemoveFeedSubscription : " + ex.Message + " : " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Deletes every key from DicScripItems but unsubscribes only the items recorded under the
        /// "ResearchEquity" and "ResearchCommodity" keys. Items under any other key stay subscribed
        /// even though their records are removed.
        /// </summary>
        public void RemoveAllDynamicResearchFeedSubscription()
        {
            try
            {
                List<MarketWatchItem> lstProCodes = new List<MarketWatchItem>();
                List<string> _Keys = new List<string>();
                foreach (KeyValuePair<string, List<MarketWatchItem>> item in DicScripItems)
                {
                    // These keys are compared as literal strings, not through the Constants values
                    // that AddCallsToDic uses.
                    if (item.Key.Equals("ResearchEquity") || item.Key.Equals("ResearchCommodity"))
                    {
                        lstProCodes.AddRange(item.Value);
                    }
                    // Key names are copied out during enumeration because removing entries from a
                    // Dictionary while enumerating it throws. The removal runs in a separate loop
                    // below.
                    _Keys.Add(item.Key);

                }

                // Only the removals take this lock. The enumeration above reads DicScripItems
                // without it.
                lock (DicScripItems)
                {
                    foreach (string key in _Keys)
                    {
                        DicScripItems.Remove(key);
                    }
                }

                // The unsubscribe runs after the records are deleted, so a SubscribeFeed failure
                // here leaves the dictionary empty while the feeds are still active.
                if (lstProCodes.Count > 0)
                {
                    ResearchHandler.SubscribeFeed(this, lstProCodes, false);
                }
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "RemoveFeedSubscription : " + ex.Message + " : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Feeds each loaded research object, converted to a list, into AddCallByIDNotificationDic.
        /// The objects must already be filled by DeserializeResearchData. An exception from any one
        /// object is logged and skips every object after it.
        /// </summary>
        public void InitilizePopUpNotificationData()
        {
            try
            {
                // The list passed on here covers more categories than the cr list, including
                // delivery series, option strategy and cross currency.
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResIntraday).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResIntradayComm).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResBTST).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResMID).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResMomentum).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResMomentumComm).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResPremiumTechnicalView).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResPositional).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResPositionalComm).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResHotChocolates).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResSmartTradeIdeas).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResStockIdeas).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResDeliverySeries).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResNiftyDerivatives).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResSmartTrade250).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResSmartTrade500).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResSmartTradeMega).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResNiftyDerivStrategy).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResInterCommSpread).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResNiftyPairTrading).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResDerivativeIdea).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResCommDTC).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objResAlphaDelivery).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objCurrPositional).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objDirectional).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objSpecialResearch).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objCrossCurrency).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objOptions).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objOptionStrategy).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objCurrIntraday).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objCurrMomentum).ToList());
                AddCallByIDNotificationDic(Helpers.ConvertObjToList(this.objCurrSmartChart).ToList());
            }
            catch (Exception ex)
            {
                Tracer.Write(GeneralEvents.Reference, null, "InitilizePopUpNotificationData : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A simple call is passed as the first argument, with null for the advanced slot and true
        /// as the flag.
        /// </summary>
        public void DisplayResearchNotification(SimpleResearchCall objSimpleResCall)
        {
            DisplayNotification(objSimpleResCall, null, true);
        }

        /// <summary>
        /// An advanced call takes the second slot, with null for the simple one and false as the
        /// flag, so DisplayNotification receives exactly one non-null call.
        /// </summary>
        public void DisplayResearchNotification(AdvancedResearchCall objAdvancedResCall)
        {
            DisplayNotification(null, objAdvancedResCall, false);
        }
        #endregion Public Methods 
    }
}
