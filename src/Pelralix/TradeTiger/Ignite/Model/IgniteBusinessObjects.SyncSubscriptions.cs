/*
 * Manages market-feed subscriptions and the in-memory call and hit-list data for the Ignite tabs
 * of this partial class. Subscriptions are counted per "exchange plus scrip code" key in
 * igniteTabsByKey, which records which tabs use each scrip. AddRemoveSubscription updates that map
 * and forwards only the items that should change to
 * GeneralEvents.Reference.SubscribeOrUnSubscribe. CompareSubscriptionAndUnsubscription,
 * AddSubsUnsubscForIgniteCalls and AddSubsUnsubForLevels build the new and old item lists that
 * feed it. The two sync methods parse "id|time" entries, prune matching local records in state N
 * and raise a request for the ids that remain, while the other methods reset feed lists,
 * performance keys, slot values and cached collections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using XlCall = Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>
    /// Ignite business objects
    /// </summary>
    public sealed partial class IgniteBusinessObjects:IDisposable
    {
        /// <summary>
        /// Remove Ignite Subscription 
        /// </summary>
        #region[Methods]
        public void RemoveAllFeedSubscription()
        {
            try
            {
                // Flattens every list held in marketWatchItemsById into one list, so a single
                // unsubscribe call covers all keys.
                List<MarketWatchItem> lmw = new List<MarketWatchItem>();
                foreach (KeyValuePair<int, List<MarketWatchItem>> dicItem in marketWatchItemsById)
                {
                    lmw.AddRange(dicItem.Value);
                }

                if (lmw.Count > 0)
                {
                    // Distinct drops items that appear under more than one key, using
                    // MarketWatchItem's own equality. The unsubscribe is sent under the
                    // TradeTigerIgnite module whichever key the items came from. The dictionary is
                    // cleared only when at least one item was found, and igniteTabsByKey is not
                    // touched here.
                    GeneralEvents.Reference.SubscribeOrUnSubscribe(lmw.Distinct().ToList(), false, Constants.TTModules.TradeTigerIgnite);
                    marketWatchItemsById.Clear();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace and is not rethrown. If
                // the unsubscribe call throws, Clear is skipped and marketWatchItemsById keeps its
                // entries.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, null, GlobalConstants.General + GlobalConstants.SPACE + "Exce"+"ption Messagg"+"e : " + ex.Message + GlobalConstants.SPACE + "Ex"+"cption Source" + GlobalConstants.COLON
                    + GlobalConstants.SPACE + ex.StackTrace);
            }
        }


        /// <summary>
        /// clear Hitlist Values
        /// </summary>

        public void ClearHitListValues()
        {
            // Clearing secondPerformanceKey means AddSubsUnsubForLevels builds no removal list,
            // because it tests that key with IsNullOrEmpty.
            firstPerformanceKey = String.Empty;
            secondPerformanceKey = String.Empty;
        }


        /// <summary>
        /// Clear Ignite Call Values
        /// </summary>

        public void ClearCallValues(bool isLogoff)
        {
            // Removes only the entry under key 0 of marketWatchItemsById, and the returned flag is
            // ignored, so a missing key is not an error. No unsubscribe is sent for the items that
            // were under that key.
            bool retStatus = marketWatchItemsById.Remove(0);
            if (isLogoff)
            {
                // On logoff the slot values are replaced with a fresh array of three zeros;
                // otherwise they are kept as they are.
                slotValues = new int[3];
            }
        }


        /// <summary>
        /// Clear Ignite Perf Values
        /// </summary>

        public void ClearPerfValues()
        {
            // Works like ClearCallValues but for key -1, again sending no unsubscribe and ignoring
            // whether the key existed.
            bool retStatus = marketWatchItemsById.Remove(-1);
        }


        /// <summary>
        /// Sync Ignite Call
        /// </summary>
        /// <param name="lstOpenCalls"></param>
        public void SyncIgniteCall(List<string> lstOpenCalls)
        {
            // All the work is done in SyncTTIgniteCallData.
            SyncTTIgniteCallData(lstOpenCalls);
        }


        /// <summary>
        /// Parses each entry as pipe-separated fields: the first is an integer call id and the
        /// second a timestamp parsed with the invariant culture, and any further fields are
        /// ignored. A malformed entry, such as one with too few fields or a non-numeric id, throws.
        /// The catch then logs it and the method returns null rather than a partial list. The
        /// duplicate check uses ==, which for a class compares references unless IgniteSync
        /// overloads the operator.
        /// </summary>
        private List<IgniteSync> CreateIgniteSyncObjectFromReturnedList(List<string> mappedData)
        {
            List<IgniteSync> igniteSyncObjects = new List<IgniteSync>(); // list of ignite sync
            try
            {
                // per entry in mapped data
                foreach (var mappedItem in mappedData)
                {
                    String[] mapArr = null; // each mapped item will be array

                    // Create Ignite Sync object
                    IgniteSync o_IgniteSync = new IgniteSync(); // ignite sync object
                    mapArr = mappedItem.Split('|');// break into array by separator |
                    o_IgniteSync.IgniteCallId = Int32.Parse(mapArr[0]); // first item is call number, integer
                    o_IgniteSync.UpdateDateTime = DateTime.ParseExact(mapArr[1], "", CultureInfo.InvariantCulture); // second item is the call time

                    // append Ignite Sync to main list
                    if (!igniteSyncObjects.Any(x => x == o_IgniteSync))
                        igniteSyncObjects.Add(o_IgniteSync);
                }
                return igniteSyncObjects; // return main list
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, null, GlobalConstants.General + GlobalConstants.SPACE + "Except" + "ion Message : " + ex.Message
                    + System.Environment.NewLine + "Excep"+"tion Sou"+"rce" + GlobalConstants.COLON + GlobalConstants.SPACE + ex.StackTrace);
            }
            // Reached only after an exception, so callers get null here and never an empty list
            // from the failure path.
            return null; // empty
        }


        /// <summary>
        /// Sync TT Ignite Call
        /// </summary>
        /// <param name="lstOpenCalls">Open calls list</param>

        public void SyncTTIgniteCallData(List<String> lstOpenCalls)
        {
            try
            {
                // Create a new IgniteSync List
                List<IgniteSync> igniteSyncList = CreateIgniteSyncObjectFromReturnedList(lstOpenCalls);

                // Looping through grid to delete call if call is missing
                if (igniteSyncList.Count > 0)
                {
                    // Only calls in state N take part, so calls in other states are neither
                    // matched nor deleted, and with an empty sync list nothing is pruned. ToList
                    // makes a working copy, so removing matched calls from lstCalls leaves
                    // igniteCalls intact until the deletion step below.
                    List<IgniteCall> lstCalls = igniteCalls.Where(x => x.sCallState == Constants.eCallState.N.ToString()).ToList();
                    if (lstCalls.Count() > 0)
                    {
                        for (int iCount = 0; iCount < igniteSyncList.Count; iCount++)
                        {
                            // Matches the call number, converted to int, against the parsed id,
                            // and only the first local call with that number is considered.
                            IgniteCall iItem = lstCalls.FirstOrDefault(x => Convert.ToInt32(x.nCallNumber) == igniteSyncList[iCount].IgniteCallId);
                            if (null != iItem)
                            {
                                DateTime callTime = iItem.nTimeOfCall;
                                // A call counts as in sync only when its time equals the entry's
                                // time exactly. A call with the same id but a different time stays
                                // in both lists, so it is deleted locally and requested again.
                                if (DateTime.Compare(callTime, igniteSyncList[iCount].UpdateDateTime) == 0)
                                {
                                    // The matched entry leaves the sync list and iCount steps
                                    // back, so the element that shifts into this index is not
                                    // skipped. Example: sync ids [5,7] with local N calls 5 (same
                                    // time) and 9. At iCount 0 the entry for 5 is removed, iCount
                                    // returns to 0, and 7 is checked next without a match.
                                    igniteSyncList.RemoveAt(iCount);
                                    bool retStatus = lstCalls.Remove(iItem);
                                    iCount--;
                                }
                            }
                        }
                    }
                    // What remains in lstCalls are N-state calls that the sync list does not
                    // confirm, and they are removed from igniteCalls. In the example, call 9 is
                    // removed.
                    if (lstCalls.Count() > 0)
                    {
                        foreach (IgniteCall item in lstCalls)
                        {
                            bool bIsExitTrade = igniteCalls.Remove(item);
                        }

                    }
                }

                // The remaining entries are new or changed calls, and only their ids are sent as
                // strings with the open-calls tran code, false and 0. In the example only 7 is
                // requested, and when every entry matched nothing is raised.
                if (igniteSyncList.Count > 0)
                {
                    GeneralEvents.Reference.RaiseOnSyncIgniteResearch(Constants.TradeRequestTranCode.ignGetNdSyncOpenCalls, igniteSyncList.Select(x => x.IgniteCallId.ToString()).ToList(), false, 0);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and any removals already made from igniteCalls
                // stay in place.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, null, GlobalConstants.General + GlobalConstants.SPACE + "Except" + "ion Messa"+"ge : " + ex.Message +
                    System.Environment.NewLine + "Exce"+"ption Source" + GlobalConstants.COLON + GlobalConstants.SPACE + ex.StackTrace);
            }
        }


        /// <summary>
        /// Sync the Ignite Order data with TT DB on Startup
        /// </summary>
        /// <param name="lstOpenCalls">Open calls list</param>
        public void SyncIgniteHitList(List<String> lstOpenCalls)
        {
            //Create a new IgniteSync List
            try
            {
                // Uses the same matching and pruning as SyncTTIgniteCallData, applied to hitList
                // instead of igniteCalls.
                List<IgniteSync> igniteSyncList = CreateIgniteSyncObjectFromReturnedList(lstOpenCalls);

                //  Looping through grid to delete hitlist if hitlist is missing
                if (igniteSyncList.Count > 0)
                {
                    // Only hit-list entries in state N are candidates, and ToList gives a copy, so
                    // hitList changes only in the deletion step.
                    List<IgniteHitList> lstHitLists = hitList.Where(x => x.sCallState == Constants.eCallState.N.ToString()).ToList();
                    if (lstHitLists.Count() > 0)
                    {
                        for (int iCount = 0; iCount < igniteSyncList.Count; iCount++)
                        {
                            // Compares the call number converted to int with the parsed id, taking
                            // the first matching entry.
                            IgniteHitList iItem = lstHitLists.FirstOrDefault(x => Convert.ToInt32(x.nCallNumber) == igniteSyncList[iCount].IgniteCallId);
                            if (null != iItem)
                            {
                                DateTime callTime = iItem.nTimeOfCall;
                                // A match needs an identical timestamp; an entry with the same id
                                // but a different time is treated as changed.
                                if (DateTime.Compare(callTime, igniteSyncList[iCount].UpdateDateTime) == 0)
                                {
                                    // Stepping iCount back keeps the loop on the element that
                                    // shifted into the removed slot.
                                    igniteSyncList.RemoveAt(iCount);
                                    bool retStatus = lstHitLists.Remove(iItem);
                                    iCount--;
                                }
                            }
                        }
                    }
                    // Entries left here were not confirmed by the sync list and are deleted from
                    // hitList itself.
                    if (lstHitLists.Count() > 0)
                    {
                        foreach (IgniteHitList item in lstHitLists)
                        {
                            bool bIsExitTrade = hitList.Remove(item);
                        }
                    }
                }

                // The ids still unmatched are requested with the hit-list tran code and a final
                // argument of 1, where the call sync passes 0.
                if (igniteSyncList.Count > 0)
                {
                    GeneralEvents.Reference.RaiseOnSyncIgniteResearch(Constants.TradeRequestTranCode.ignGetNdSyncHitlist, igniteSyncList.Select(x => x.IgniteCallId.ToString()).ToList(), false, 1);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the other handlers, so a partial prune is not rolled
                // back.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, null, GlobalConstants.General + GlobalConstants.SPACE + "Except"+"ion Me"+"ss" + "ag"+"e" + GlobalConstants.SPACE + ": " + ex.Message + 
                    System.Environment.NewLine + "Excepti"+"on Source" + GlobalConstants.COLON + GlobalConstants.SPACE + ex.StackTrace);
            }
        }

        /// <summary>
        ///  Return Module type based on constants
        /// </summary>
        /// <param name="eProdType"></param>
        /// <returns></returns>
        private Constants.TTModules GetModuleType(Constants.eAccessModule eProdType)
        {
            try
            {
                // Maps the IgniteHitlist access module to the IgniteHitlist feed module. Every
                // other value, including TradeTiger_Ignite, maps to TradeTigerIgnite.
                switch (eProdType)
                {
                    case Constants.eAccessModule.TradeTiger_Ignite:
                        return Constants.TTModules.TradeTigerIgnite;
                    case Constants.eAccessModule.IgniteHitlist:
                        return Constants.TTModules.IgniteHitlist;
                    default:
                        return Constants.TTModules.TradeTigerIgnite;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, this, ex);
            }

            // Reached only if the switch throws, and it falls back to the same default module.
            return Constants.TTModules.TradeTigerIgnite;
        }


        /// <summary>
        /// Add / Remove Ignite Subscription
        /// </summary>
        /// <param name="lstNewItems"></param>
        /// <param name="eProdType"></param>
        /// <param name="eTab"></param>
        /// <param name="isSubscribe"></param>
        public void AddRemoveSubscription(List<MarketWatchItem> lstNewItems, Constants.eAccessModule eProdType, eIgnitetabs eTab, bool isSubscribe)
        {
            try
            {
                // Null or empty input returns at once, leaving both the tab map and the feed
                // untouched.
                if (lstNewItems == null || lstNewItems.Count == 0)
                {
                    return;
                }
                if (isSubscribe) // if add
                {
                    for (int iCount = 0; iCount < lstNewItems.Count; iCount++)
                    {
                        List<eIgnitetabs> tabList = null;
                        // The key is the exchange text and the scrip code joined by
                        // GlobalConstants.UNDERSCORE. The removal branch builds the key the same
                        // way, so both branches address the same entries.
                        string key = lstNewItems[iCount].Exchange.ToString() + GlobalConstants.UNDERSCORE + lstNewItems[iCount].ScripCode;

                        // Records that eTab uses this scrip and adds the tab at most once per key.
                        // A key not yet present gets a new one-element list.
                        if (igniteTabsByKey.TryGetValue(key, out tabList))
                        {
                            if (tabList.Count > 0)
                            {
                                if (!tabList.Any(x => x == eTab))
                                {
                                    tabList.Add(eTab);
                                    igniteTabsByKey[key] = tabList;
                                }
                            }
                            else
                            {
                                tabList.Add(eTab);
                                igniteTabsByKey[key] = tabList;
                            }
                        }
                        else
                        {
                            tabList = new List<eIgnitetabs>();
                            tabList.Add(eTab);
                            igniteTabsByKey.Add(key, tabList);
                        }
                    }
                    if (lstNewItems != null && lstNewItems.Count > 0)
                    {
                        // Every item passed in is subscribed, including ones whose key already
                        // listed eTab. The module comes from GetModuleType.
                        GeneralEvents.Reference.SubscribeOrUnSubscribe(lstNewItems, true, GetModuleType(eProdType));
                    } 
                }
                else //if Remove
                {
                    for (int iCount = 0; iCount < lstNewItems.Count; iCount++)
                    {
                        List<eIgnitetabs> tabList = null;
                        string key = lstNewItems[iCount].Exchange.ToString() + GlobalConstants.UNDERSCORE + lstNewItems[iCount].ScripCode;
                        if (igniteTabsByKey.TryGetValue(key, out tabList))
                        {
                            if (tabList.Count > 0)
                            {
                                // If any tab other than eTab is still listed, the item is taken
                                // out of lstNewItems so it is not unsubscribed, and iCount steps
                                // back to stay on the shifted element. The tab list is left
                                // unchanged in that case. This edits the caller's list in place.
                                if (tabList.Any(x => x != eTab))
                                {
                                    lstNewItems.RemoveAt(iCount);
                                    iCount--;
                                    continue;
                                }

                                // Reached only when every listed tab is eTab. One occurrence is
                                // removed, and the key is deleted once its list is empty.
                                bool result = tabList.Remove(eTab);
                                if (tabList.Count == 0)
                                {
                                    bool retStatus = igniteTabsByKey.Remove(key);
                                }
                                else
                                {
                                    igniteTabsByKey[key] = tabList;
                                }
                            }
                        }
                    }
                    // Items whose key is missing, or whose tab list is empty, stay in the list and
                    // are unsubscribed along with the rest.
                    if (lstNewItems != null && lstNewItems.Count > 0)
                    {
                        GeneralEvents.Reference.SubscribeOrUnSubscribe(lstNewItems, false, GetModuleType(eProdType));
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged under the business-objects prefix and not rethrown.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, GlobalConstants.IGNITE_BUSINESS_OBJECTS + GlobalConstants.SPACE, ex);
            }
        }


        /// <summary>
        /// Add / Remove Ignite Calls Subscription
        /// </summary>
        /// <param name="newCriteria"></param>
        /// <param name="oldCriteria"></param>
        /// <param name="eProdType"></param>
        /// <param name="eTab"></param>

        public void AddSubsUnsubscForIgniteCalls(Int32[] newCriteria, Int32[] oldCriteria, Constants.eAccessModule eProdType, eIgnitetabs eTab)
        {
            try
            {
                /* For Removing Previous Criteria Subscription */
                List<IgniteCall> lstIgniteCalls = GetIgniteCalls((List<int>)null, oldCriteria, eProdType);
                // Both lists start empty, so a null or empty result from GetIgniteCalls means
                // nothing is subscribed or released for that side.
                List<MarketWatchItem> alstMWItems_Del = new List<MarketWatchItem>();
                List<MarketWatchItem> alstMWItems_Add = new List<MarketWatchItem>();
                if (lstIgniteCalls != null)
                {
                    if (lstIgniteCalls.Count > 0)
                        alstMWItems_Del = ResolvePerformanceData(lstIgniteCalls); // From old criteria Calls generate subscription(Unsubscription here for removed ones) market watch items list
                }
                /* For Adding New Criteria Subscription */
                lstIgniteCalls = GetIgniteCalls((List<int>)null, newCriteria, eProdType);
                if (lstIgniteCalls != null)
                {
                    if (lstIgniteCalls.Count > 0) alstMWItems_Add = ResolvePerformanceData(lstIgniteCalls);// From latest criteria Calls generate subscription market watch items list
                }
                // The new criteria's items go first to be subscribed and the old criteria's items
                // second to be released. The comparison keeps scrips common to both from being
                // subscribed again.
                CompareSubscriptionAndUnsubscription(alstMWItems_Add, alstMWItems_Del, eProdType, eTab);
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, this, ex);
            }
        }

        /// <summary>
        /// Sift Ignite Levels Subscription
        /// </summary>
        /// <param name="eProdType"></param>
        /// <param name="eTab"></param>
        public void AddSubsUnsubForLevels(Constants.eAccessModule eProdType, eIgnitetabs eTab)
        {
            try
            {
                List<MarketWatchItem> lstMarketWatchItemsAdd = new List<MarketWatchItem>();
                List<MarketWatchItem> lstMarketWatchItemsRem = new List<MarketWatchItem>();
                List<MarketWatchItem> lstMWRemTotal = new List<MarketWatchItem>();

                // The first performance key is turned into a price level, and the hit-list entries
                // at that level give the scrips to subscribe.
                var val = this.GetStrikeTagIndex(firstPerformanceKey);

                List<IgniteHitList> lstHitLists = hitList.Where(x => x.sPriceLevel == val).ToList();
                if (lstHitLists == null && lstHitLists.Count <= 0)
                {
                    return;
                }
                lstMarketWatchItemsAdd = CreateScripList(lstHitLists);
                // Clears only the filtered copy made by ToList; hitList itself is untouched.
                lstHitLists.Clear();
                // With no second key the removal list stays empty, so only subscription happens.
                if (!string.IsNullOrEmpty(secondPerformanceKey))
                {
                    var val2 = this.GetStrikeTagIndex(secondPerformanceKey);
                    lstHitLists = hitList.Where(x => x.sPriceLevel == val2).ToList();
                    lstMarketWatchItemsRem = CreateScripList(lstHitLists);
                }
                // Hit-list scrips at the first key's level are passed as new items and those at
                // the second key's level as old items.
                CompareSubscriptionAndUnsubscription(lstMarketWatchItemsAdd, lstMarketWatchItemsRem, eProdType, eTab);
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, this, ex);
            }
        }


        /// <summary>
        /// Compare Subscription And Unsubscription
        /// </summary>
        /// <param name="lstNewItems"></param>
        /// <param name="lstOldItems"></param>
        /// <param name="eProdType"></param>
        /// <param name="eTab"></param>

        public void CompareSubscriptionAndUnsubscription(List<MarketWatchItem> lstNewItems, List<MarketWatchItem> lstOldItems, Constants.eAccessModule eProdType, eIgnitetabs eTab)
        {
            try
            {
                // Both variables alias the caller's lists, so the trimming below changes
                // lstNewItems itself.
                List<MarketWatchItem> lstMWUnsubscribe = lstOldItems;
                List<MarketWatchItem> lstMWToSubscribe = lstNewItems;

                /* For Trimming duplicates */
                if (lstMWToSubscribe != null)
                {
                    if (lstMWToSubscribe.Count > 0 && lstOldItems != null)
                    {
                        if (lstOldItems.Count > 0)
                        {
                            for (int k = 0; k < lstMWToSubscribe.Count; k++)
                            {
                                // An item counts as already present when both exchange and scrip
                                // code match an old item, and it is then removed from the
                                // subscribe list with k stepped back. The old list is not trimmed,
                                // so common items still go to the removal call, where
                                // AddRemoveSubscription keeps them subscribed while another tab
                                // uses them. Example: new [A,B] and old [B,C] subscribe [A] and
                                // release [B,C].
                                if (lstOldItems.Any(x=>x.Exchange == lstMWToSubscribe[k].Exchange
                                && x.ScripCode == lstMWToSubscribe[k].ScripCode))
                                {
                                    int iPos = lstOldItems.FindIndex(x => x.Exchange == lstMWToSubscribe[k].Exchange
                                && x.ScripCode == lstMWToSubscribe[k].ScripCode);
                                    lstMWToSubscribe.RemoveAt(k);
                                    k--;
                                }
                            }
                        }
                    }
                }
                /* For Subscribing to New Ones */
                if (lstMWToSubscribe != null)
                {
                    if (lstMWToSubscribe.Count > 0)
                    {

                        // Subscription runs before unsubscription, so the tab map already lists
                        // eTab for new scrips when the removal pass checks it.
                        AddRemoveSubscription(lstMWToSubscribe, eProdType, eTab, true);
                    }
                }
                if (lstMWUnsubscribe != null)
                {
                    if (lstMWUnsubscribe.Count > 0)
                    {

                        AddRemoveSubscription(lstMWUnsubscribe, eProdType, eTab, false);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, this, ex);
            }
        }


        /// <summary>
        /// Perform Ignite UnSubscription
        /// </summary>
        /// <param name="eTab"></param>

        public void PerformUnSubscription(eIgnitetabs eTab)
        {
            try
            {
                string sEnhancement = "-";
                Constants.TTModules eProdType = Constants.TTModules.TradeTigerIgnite;
                // The three Ignite tabs map to TradeTigerIgnite and the two Xlt tabs to
                // IgniteHitlist; any other tab keeps the TradeTigerIgnite default.
                switch (eTab)
                {
                    case eIgnitetabs.IgniteCallWatch:
                        eProdType = Constants.TTModules.TradeTigerIgnite;
                        break;
                    case eIgnitetabs.IgniteLevelWatch:
                        eProdType = Constants.TTModules.TradeTigerIgnite;
                        break;
                    case eIgnitetabs.IgniteCallPerformance:
                        eProdType = Constants.TTModules.TradeTigerIgnite;
                        break;
                    case eIgnitetabs.XltCallWatch:
                        eProdType = Constants.TTModules.IgniteHitlist;
                        sEnhancement = GlobalConstants._EMPTY_STRING;
                        break;
                    case eIgnitetabs.XltCallPerformance:
                        eProdType = Constants.TTModules.IgniteHitlist;
                        sEnhancement = GlobalConstants._EMPTY_STRING;
                        break;
                }
                // dict collects the keys to release. True means no tab remains and the key will be
                // deleted. False means only IgniteCallWatch entries remain, so the feed is
                // released but the key is kept.
                Dictionary<String, bool> dict = new Dictionary<string, bool>();
                foreach (KeyValuePair<String, List<eIgnitetabs>> fItem in igniteTabsByKey)
                {
                    if (fItem.Value != null)
                    {
                        if (fItem.Value.Count > 0)
                        {
                            // Only the first occurrence of eTab per key is removed, because break
                            // leaves this tab loop and the foreach moves on to the next key. The
                            // inner lists can be edited during the foreach because the dictionary
                            // itself is not changed.
                            for (int iCount = 0; iCount < fItem.Value.Count; iCount++)
                            {
                                if (fItem.Value[iCount] == eTab)
                                {
                                    fItem.Value.RemoveAt(iCount);
                                    if (fItem.Value.Count == 0)
                                    {
                                        dict.Add(fItem.Key, true);
                                        break; // can break now. here breaking outer not inner list
                                    }
                                    else
                                    {
                                        if (fItem.Value.Count(x => x != eIgnitetabs.IgniteCallWatch) == 0) // to also check the list but exclude the fix ignite call subscription
                                        {
                                            dict.Add(fItem.Key, false);
                                        }
                                        break;// here too
                                    }
                                }
                            }
                        }
                    }
                }
                List<MarketWatchItem> lmw = new List<MarketWatchItem>();
                if (dict.Count > 0)
                {
                    // Keys are deleted in this second pass because removing from igniteTabsByKey
                    // while the first foreach enumerates it would throw InvalidOperationException.
                    lock (igniteTabsByKey) // lock the ignite dictionary
                    {
                        foreach (var eMW in dict)
                        {
                            // Each collected key is split on '-' and its parts fill a new
                            // MarketWatchItem. All such items are then unsubscribed in one call
                            // under the module picked above.
                            string[] sSplit = eMW.Key.Split('-');
                            lmw.Add(new MarketWatchItem() { Exchange = sSplit[0], ScripCode = sSplit[0], sEnhancement = sSplit[1] });
                            if (eMW.Value)
                            {
                                bool bStatus = igniteTabsByKey.Remove(eMW.Key);
                            }
                        }
                    }
                    if (lmw.Count > 0)
                        GeneralEvents.Reference.SubscribeOrUnSubscribe(lmw, false, eProdType);
                }


            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, and any tabs already removed from the lists
                // stay removed.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, this, ex);
            }
        }
        #endregion

        /// <summary>
        /// Clear Ignite Files
        /// </summary>
        /// <param name="fileName"></param>
        public void ClearIgniteFiles(string fileName)
        {
            try
            {
                // Chooses which in-memory collections to empty by the file-name constant; a name
                // that matches no case does nothing.
                switch (fileName)
                {
                    case GlobalConstants._IGNITE_ALERT:
                        // Each collection is cleared while locked on itself, so the clear waits
                        // for any current holder of that object's lock.
                        lock (hlAlerts)
                        {
                            //Clearing In-mem data
                            hlAlerts.Clear();
                        }
                        break;
                    case GlobalConstants._IGNITE_HITLIST:
                        lock (hitList)
                        {
                            hitList.Clear();
                        }
                        break;
                    case GlobalConstants._IGNITE_CALLS:
                        lock (igniteCalls)
                        {
                            igniteCalls.Clear();
                        }
                        break;
                    // All four allocation and open-call names clear the same four collections.
                    // Each is cleared under its own lock in turn, not under one shared lock.
                    case GlobalConstants._IGNITE_ALLOCATION:
                    case GlobalConstants._IGNITE_PERF_ALLOCATION:
                    case GlobalConstants._IGNITE_IGNITE_OPEN_CALL:
                    case GlobalConstants._IGNITE_OPEN_CALL_NEW:
                        lock (callTradeTypes)
                        {
                            //Clearing In-mem data
                            callTradeTypes.Clear();
                        }
                        lock (hitListTradeTypes)
                        {
                            //Clearing In-mem data
                            hitListTradeTypes.Clear();
                        }
                        lock (oddEnhancers)
                        {
                            //Clearing In-mem data
                            oddEnhancers.Clear();
                        }
                        lock (otherOddEnhancers)
                        {
                            //Clearing In-mem data
                            otherOddEnhancers.Clear();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, and collections cleared before the failure
                // stay empty.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, this, ex);
            }
        }
    }
}
