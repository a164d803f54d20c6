/*
 * Keeps feed subscriptions for the Ignite tabs in the shared marketWatchItemsById dictionary,
 * which maps a key to the MarketWatchItem list registered under it. Key -1 holds the call
 * performance set, key 0 is read for call watch, and positive ids from OTQ.B over the performance
 * keys of FKN.A() hold the others. Source rows (IgniteHitList, IgniteCallPerformanceVM,
 * IgniteCall) become MarketWatchItem lists de-duplicated by Token and are compared with what is
 * already registered. Lists of items that only the new input holds go to TVO.A with true, lists of
 * registered items the input dropped go with false, and an item still held under another key is
 * kept out of the false list. Each method catches its own exceptions and passes the message and
 * stack trace through TZM.A to XUM.A, so a failure ends the method instead of reaching the caller.
 */
namespace Pelralix.TradeTiger.Ignite.Model
{
    #region using directives
    using global::A;
    using Pelralix.TradeTiger.Ignite.ViewModel;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Input;
    using Pelralix.TradeTiger.Global;

    using DevExpress.Xpf.Printing;
    using System.Data;
    using DevExpress.XtraPrinting;
    #endregion

    /// <summary>
    /// Class IgniteBusinessObjects.
    /// </summary>
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        /// <summary>
        /// Appends the subscribed feed subscription.
        /// </summary>
        /// <param name="lstNew">The lst new.</param>
        /// <param name="enumtab"></param>
        /// <returns>List{MarketWatchItem}.</returns>
        private List<MarketWatchItem> AppendSubscribedFeedSubscription(List<MarketWatchItem> lstNew, eIgnitetabs enumtab)
        {
            try
            {
                // registeredFeeds stays null for any tab without a case below, and then nothing
                // reaches TVO.A.
                Tuple<List<MarketWatchItem>, List<MarketWatchItem>> registeredFeeds = null;
                List<MarketWatchItem> registeredFeedsccMain = null;
                List<MarketWatchItem> registeredFeedsccFeatures = null;
                List<MarketWatchItem> registeredFeedsUserLevel = null;
                // Pools the lists of the keys other than the comparison base and goes to
                // CompareWatchItems as the third argument; it is a fresh list on every call, so
                // AddRange never changes the dictionary's own lists.
                List<MarketWatchItem> commonsubscriptions = new List<MarketWatchItem>();
                int userActionId = 0;
                // Key -1 is looked up on every call, and TryGetValue leaves
                // registeredFeedsUserLevel null when the key is absent, which the null and Count
                // checks below rely on.
                bool isGlobalUserSubscribed = marketWatchItemsById.TryGetValue(-1, out registeredFeedsUserLevel);
                // Key 0 is read only while IsIgniteCallsWatchOpen is set; otherwise
                // registeredFeedsccMain stays null for every tab.
                if (Constants.IsIgniteCallsWatchOpen)
                {
                    bool isCallWatchUserSubscribed = marketWatchItemsById.TryGetValue(0, out registeredFeedsccMain);
                }

                // Each tab compares lstNew against one key's list and pools the other two: both
                // call watch tabs compare against key 0 and pool the feature list with key -1,
                // level watch compares against the feature list and pools keys 0 and -1, and call
                // performance compares against key -1 and pools the feature list with key 0.
                switch (enumtab)
                {
                    case eIgnitetabs.IgniteCallWatch:
                        if (Constants.IsIgniteHitListOpen)
                        {
                            // OTQ.B is called only for a non-empty firstPerformanceKey, so
                            // otherwise userActionId stays 0 and no feature list is read.
                            if (!string.IsNullOrEmpty(FKN.A().firstPerformanceKey))
                            {
                                userActionId = OTQ.B(this, FKN.A().firstPerformanceKey);
                            }

                            // Only a positive id is looked up, so the 0 and -1 entries are never
                            // picked up as the feature list.
                            if (userActionId > 0)
                            {
                                bool isWatchListUserSubscribed = marketWatchItemsById.TryGetValue(userActionId, out registeredFeedsccFeatures);
                            }
                        }

                        if ((registeredFeedsccFeatures != null) && (registeredFeedsccFeatures.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsccFeatures);
                        }

                        if ((registeredFeedsUserLevel != null) && (registeredFeedsUserLevel.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsUserLevel);
                        }

                        // Key 0's list is the base here; it is null when the call watch flag is
                        // off or the key is absent.
                        registeredFeeds = this.CompareWatchItems(lstNew, registeredFeedsccMain, commonsubscriptions);
                        break;
                    case eIgnitetabs.IgniteLevelWatch:
                        if (registeredFeedsccMain != null)
                        {
                            if (registeredFeedsccMain.Count > 0)
                            {
                                commonsubscriptions.AddRange(registeredFeedsccMain);
                            }
                        }

                        if ((registeredFeedsUserLevel != null) && (registeredFeedsUserLevel.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsUserLevel);
                        }

                        // Unlike the call watch cases, the feature lookup here uses
                        // secondPerformanceKey and runs without any open-tab flag.
                        if (!string.IsNullOrEmpty(FKN.A().secondPerformanceKey))
                        {
                            userActionId = OTQ.B(this, FKN.A().secondPerformanceKey);
                        }

                        if (userActionId > 0)
                        {
                            bool isWatchListUserSubscribed = marketWatchItemsById.TryGetValue(userActionId, out registeredFeedsccFeatures);
                        }

                        // The feature list itself is the base, so only keys 0 and -1 are pooled
                        // for level watch.
                        registeredFeeds = this.CompareWatchItems(lstNew, registeredFeedsccFeatures, commonsubscriptions);
                        break;
                    case eIgnitetabs.IgniteCallPerformance:
                        if (Constants.IsIgniteHitListOpen)
                        {
                            if (!string.IsNullOrEmpty(FKN.A().firstPerformanceKey))
                            {
                                userActionId = OTQ.B(this, FKN.A().firstPerformanceKey);
                            }

                            if (userActionId > 0)
                            {
                                bool isWatchListUserSubscribed = marketWatchItemsById.TryGetValue(userActionId, out registeredFeedsccFeatures);
                            }
                        }

                        if ((registeredFeedsccFeatures != null) && (registeredFeedsccFeatures.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsccFeatures);
                        }

                        if ((registeredFeedsccMain != null) && (registeredFeedsccMain.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsccMain);
                        }

                        // Key -1 is the base; SendIgniteCallPerformanceSubscription calls this
                        // before it replaces key -1, so the base is the previous performance set.
                        registeredFeeds = this.CompareWatchItems(lstNew, registeredFeedsUserLevel, commonsubscriptions);
                        break;
                    // Gated on IsXltCallWatchOpen rather than IsIgniteHitListOpen, but otherwise
                    // pools and compares the same way as IgniteCallWatch.
                    case eIgnitetabs.XltCallWatch:
                        if (Constants.IsXltCallWatchOpen)
                        {
                            if (!string.IsNullOrEmpty(FKN.A().firstPerformanceKey))
                            {
                                userActionId = OTQ.B(this, FKN.A().firstPerformanceKey);
                            }

                            if (userActionId > 0)
                            {
                                bool isWatchListUserSubscribed = marketWatchItemsById.TryGetValue(userActionId, out registeredFeedsccFeatures);
                            }
                        }

                        if ((registeredFeedsccFeatures != null) && (registeredFeedsccFeatures.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsccFeatures);
                        }

                        if ((registeredFeedsUserLevel != null) && (registeredFeedsUserLevel.Count > 0))
                        {
                            commonsubscriptions.AddRange(registeredFeedsUserLevel);
                        }

                        registeredFeeds = this.CompareWatchItems(lstNew, registeredFeedsccMain, commonsubscriptions);
                        break;
                }

                // VDR.A and UDR.A are each applied to the tuple; a non-null, non-empty result of
                // VDR.A goes to TVO.A with true and one of UDR.A with false.
                if (registeredFeeds != null)
                {
                    if (VDR.A(registeredFeeds) != null)
                    {
                        if (VDR.A(registeredFeeds).Count > 0)
                        {
                            TVO.A(GeneralEvents.Reference, VDR.A(registeredFeeds), true, Constants.TTModules.Ignite);
                        }
                    }

                    if (UDR.A(registeredFeeds) != null)
                    {
                        if (UDR.A(registeredFeeds).Count > 0)
                        {
                            TVO.A(GeneralEvents.Reference, UDR.A(registeredFeeds), false, Constants.TTModules.Ignite);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the method here, before either list reaches TVO.A.
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return null;
        }


        /// <summary>
        /// Sends the registered level watch scrips that are missing from the new list.
        /// </summary>
        /// <param name="lstNew">The List of scrip.</param>
        /// <returns></returns>
        private List<MarketWatchItem> CompareScripts(List<MarketWatchItem> lstNew)
        {
            try
            {
                List<MarketWatchItem> registeredFeeds = new List<MarketWatchItem>();
                List<MarketWatchItem> feedstosubscribe = new List<MarketWatchItem>();
                // The registered list comes from the id OTQ.B gives for secondPerformanceKey, the
                // same key the level watch case of AppendSubscribedFeedSubscription uses as its
                // base.
                int userActionId = OTQ.B(this, FKN.A().secondPerformanceKey);
                // TryGetValue replaces the empty list made above with the stored list, or with
                // null on a miss, so the null check is what guards a missing key; the list is the
                // dictionary's own, so removals below change the stored entry.
                bool isWatchListUserSubscribed = marketWatchItemsById.TryGetValue(userActionId, out registeredFeeds);

                if (registeredFeeds != null)
                {
                    switch (registeredFeeds.Count)
                    {
                        case 0:
                            break;
                        default:
                            if (lstNew.Count > 0)
                            {
                                int index = 0;
                                // An item that lstNew lacks (by Token and Exchange) has a copy
                                // gathered and is removed, and index steps back so the element
                                // that shifts into its slot is not skipped; an item that lstNew
                                // holds is removed from lstNew instead. Example: registered [A, B,
                                // C] and lstNew [B, D] leave feedstosubscribe [A, C], registered
                                // [B] and lstNew [D].
                                while (index < registeredFeeds.Count)
                                {
                                    // FirstOrDefault takes only the first match, so if lstNew
                                    // holds a duplicate, that duplicate stays in it after the
                                    // match is removed.
                                    MarketWatchItem existingFeed = lstNew.FirstOrDefault(m => m.Token == registeredFeeds[index].Token && m.Exchange == registeredFeeds[index].Exchange);
                                    switch (existingFeed)
                                    {
                                        case null:
                                            // The copy carries only Token and Exchange; Symbol,
                                            // Segment and Series stay at their defaults.
                                            var item = new MarketWatchItem
                                            {
                                                Token = registeredFeeds[index].Token,
                                                Exchange = registeredFeeds[index].Exchange
                                            };
                                            feedstosubscribe.Add(item);
                                            registeredFeeds.RemoveAt(index);
                                            index--;
                                            break;
                                        default:
                                            // This changes the caller's list, leaving in it only
                                            // items that were not registered.
                                            lstNew.Remove(existingFeed);
                                            break;
                                    }
                                    index++;
                                }

                                if (feedstosubscribe.Count > 0)
                                {
                                    // Gathered copies go to TVO.A with false.
                                    TVO.A(GeneralEvents.Reference, feedstosubscribe, false, Constants.TTModules.Ignite);
                                }
                            }
                            else if (registeredFeeds.Count > 0)
                            {
                                TVO.A(GeneralEvents.Reference, feedstosubscribe, false, Constants.TTModules.Ignite);
                            }

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return null;
        }

        /// <summary>
        /// Takes the portfolio symbol list.
        /// </summary>
        /// <param name="userActionId">The user action identifier.</param>
        /// <returns>List{MarketWatchItem} containing list of scrips.</returns>
        /// <remarks>
        /// 1: Initially take scrip list from localcache from the global Ignite hitlist
        /// 2.Then form a list scrip in which data optimisation is possible
        /// 3.Return list of scrip 
        /// </remarks>
        private List<MarketWatchItem> TakePortfolioSymbolList(int userActionId)
        {
            try
            {
                // Uses the user action id as the feed token, so the result is null when no hit
                // list row carries that token or the load fails.
                return this.SubscribeByFeedToken(userActionId);
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return null;
        }

        /// <summary>
        /// Updates the feed subscription of the registered level watch scrips against the given list.
        /// </summary>
        /// <param name="lstNew">The List of scrip.</param>
        public void RemoveFeedSubscription(List<MarketWatchItem> lstNew)
        {
            // Gathers copies of registered items that lstNew no longer holds.
            List<MarketWatchItem> finaltosubscribe = new List<MarketWatchItem>();
            List<MarketWatchItem> registeredFeeds = new List<MarketWatchItem>();
            try
            {
                int userActionId = OTQ.B(this, FKN.A().secondPerformanceKey);
                // As in CompareScripts, a miss sets registeredFeeds to null, and a hit yields the
                // stored list, which the walk below edits in place.
                bool isWatchListUserSubscribed = marketWatchItemsById.TryGetValue(userActionId, out registeredFeeds);

                if (registeredFeeds != null)
                {
                    switch (registeredFeeds.Count)
                    {
                        case 0:
                            break;
                        default:
                            if (lstNew.Count > 0)
                            {
                                int index = 0;
                                // Same walk as CompareScripts: afterwards lstNew holds only
                                // unregistered items and the stored list only the items both sides
                                // share.
                                while (index < registeredFeeds.Count)
                                {
                                    MarketWatchItem existingFeed = lstNew.FirstOrDefault(m => m.Token == registeredFeeds[index].Token && m.Exchange == registeredFeeds[index].Exchange);
                                    switch (existingFeed)
                                    {
                                        case null:
                                            MarketWatchItem item = new MarketWatchItem
                                            {
                                                Token = registeredFeeds[index].Token,
                                                Exchange = registeredFeeds[index].Exchange
                                            };
                                            finaltosubscribe.Add(item);
                                            registeredFeeds.RemoveAt(index);
                                            index--;
                                            break;
                                        default:
                                            lstNew.Remove(existingFeed);
                                            break;
                                    }
                                    index++;
                                }

                                if (finaltosubscribe.Count > 0)
                                {
                                    TVO.A(GeneralEvents.Reference, finaltosubscribe, false, Constants.TTModules.Ignite);
                                }
                            }
                            else if (registeredFeeds.Count > 0)
                            {
                                TVO.A(GeneralEvents.Reference, finaltosubscribe, false, Constants.TTModules.Ignite);
                            }

                            break;
                    }
                }

                // What remains in lstNew goes to TVO.A with true; when the key had no entry,
                // lstNew is untouched and all of it is passed.
                if (lstNew.Count > 0)
                {
                    TVO.A(GeneralEvents.Reference, lstNew, true, Constants.TTModules.Ignite);
                }

                // The key is dropped at the end, so the next lookup for this id misses even though
                // the walk above edited its list.
                bool isPerformanceUserSubscribed = marketWatchItemsById.Remove(userActionId);
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }
        }


        /// <summary>
        /// Creates the scrip list.
        /// </summary>
        /// <param name="igHitList">The ig hit list.</param>
        /// <returns>List{MarketWatchItem}.</returns>
        private List<MarketWatchItem> CreateScripList(List<IgniteHitList> igHitList)
        {
            // Created before the try, so a failure part way still returns the items built so far
            // instead of null.
            List<MarketWatchItem> oIgCallWatchScript = new List<MarketWatchItem>();
            try
            {
                MarketWatchItem feedItem = null;
                foreach (IgniteHitList fetchData in igHitList)
                {
                    // Rows whose ExchangeSegment fails FPQ.A are skipped.
                    switch (FPQ.A(fetchData.ExchangeSegment))
                    {
                        case false:
                            break;
                        default:
                            // De-duplication is by Token alone: two rows with the same Token in
                            // different segments yield one item, built from the first row seen.
                            bool doesInstrumentExist = oIgCallWatchScript.Any(m => m.Token == fetchData.Token);

                            switch (doesInstrumentExist)
                            {
                                case false:
                                    feedItem = new MarketWatchItem();
                                    // Segment and Exchange are both derived from ExchangeSegment,
                                    // through EPQ.A and DON.A.
                                    feedItem.Segment = EPQ.A(fetchData.ExchangeSegment);
                                    feedItem.Exchange = DON.A(fetchData.ExchangeSegment);
                                    feedItem.Symbol = fetchData.Symbol;
                                    feedItem.Token = fetchData.Token;

                                    oIgCallWatchScript.Add(feedItem);
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return oIgCallWatchScript;
        }

        /// <summary>
        /// Loads the scrips.
        /// </summary>
        /// <param name="feedtoken">The feedtoken.</param>
        /// <returns>List{IgniteHitList}.</returns>
        private List<IgniteHitList> LoadScrips(int feedtoken)
        {
            try
            {
                ObservableCollectionEx<IgniteHitList> oListCollection = this.hitList;
                // Filtering and ToList run inside a lock on the hitList collection, so they read
                // it as one snapshot with respect to other code that locks the same object; the
                // returned list is a separate copy that can be iterated after the lock ends.
                lock (oListCollection)
                {
                    return Enumerable.ToList(Enumerable.Where(hitList, element => element.FeedToken == feedtoken));
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            // Reached only after an exception, so null is the failure result.
            return null;
        }

        /// <summary>
        /// Subscribes the by feed token.
        /// </summary>
        /// <param name="feedtoken">The feedtoken.</param>
        /// <returns>List{MarketWatchItem}.</returns>
        private List<MarketWatchItem> SubscribeByFeedToken(int feedtoken)
        {
            try
            {
                List<IgniteHitList> scrips = LoadScrips(feedtoken);
                // No matching rows gives null, not an empty list; a null from LoadScrips makes
                // Count throw, and the catch turns that into the same null.
                switch (scrips.Count)
                {
                    case 0:
                        break;
                    default:
                        return this.CreateScripList(scrips);
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return null;
        }

        /// <summary>
        /// Remove Feed Subscription
        /// </summary>
        /// <param name="lstHitList"></param>
        public void RemoveFeedSubscription(List<IgniteHitList> lstHitList)
        {
            try
            {
                // Each distinct FeedToken forms one group, and that token also serves as the
                // dictionary key to edit.
                foreach (byte feedToken in lstHitList.Select(m => m.FeedToken).Distinct().ToList())
                {
                    List<IgniteHitList> dataByFeedToken = lstHitList.Where(m => m.FeedToken == feedToken).ToList();
                    // Rows are built into Token-de-duplicated items in the same way as for
                    // subscription, so they can be matched against registered items.
                    List<MarketWatchItem> feedItems = this.CreateScripList(dataByFeedToken);
                    if (feedItems != null)
                    {
                        switch (feedItems.Count)
                        {
                            case 0:
                                break;
                            default:
                                // Iterates a ToList snapshot of the dictionary because the
                                // matching key's entry is assigned back inside the loop.
                                foreach (KeyValuePair<int, List<MarketWatchItem>> existingToken in this.marketWatchItemsById.ToList())
                                {
                                    // The entry under the group's own token has its matching items
                                    // taken out; every other entry instead removes from feedItems
                                    // what it still holds, so a scrip shared with another key does
                                    // not reach TVO.A.
                                    if (existingToken.Key == feedToken)
                                    {
                                        List<MarketWatchItem> registeredItems = null;
                                        bool isRegisteredUser = marketWatchItemsById.TryGetValue(feedToken, out registeredItems);
                                        if (isRegisteredUser)
                                        {
                                            int index = 0;
                                            while (index < registeredItems.Count)
                                            {
                                                MarketWatchItem item = feedItems.FirstOrDefault(m => m.Token == registeredItems[index].Token && m.Exchange == registeredItems[index].Exchange);
                                                if (item != null)
                                                {
                                                    bool isRemoved = registeredItems.Remove(item);
                                                }

                                                index++;
                                            }

                                            // Writes the edited list back under the same key it
                                            // was read from.
                                            marketWatchItemsById[feedToken] = registeredItems;
                                        }
                                    }
                                    else
                                    {
                                        List<MarketWatchItem> otherItems = existingToken.Value;
                                        int index = 0;
                                        while (index < otherItems.Count)
                                        {
                                            MarketWatchItem item = feedItems.FirstOrDefault(m => m.Token == otherItems[index].Token && m.Exchange == otherItems[index].Exchange);
                                            if (item != null)
                                            {
                                                bool isRemoved = feedItems.Remove(item);
                                            }

                                            index++;
                                        }
                                    }
                                }

                                // What survives the cross-key check goes to TVO.A with false, once
                                // for each feed token group.
                                TVO.A(GeneralEvents.Reference, feedItems, false, Constants.TTModules.Ignite);
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }
        }

        /// <summary>
        /// Generate the feed sbuscription for ignite performance tab
        /// </summary>
        /// <param name="lstCallPerf"></param>
        public void SendIgniteCallPerformanceSubscription(ObservableCollection<Pelralix.TradeTiger.Ignite.ViewModel.IgniteCallPerformanceVM> lstCallPerf)
        {
            try
            {
                // Does nothing unless at least one of the two performance tabs is open.
                if (Constants.IsIgPerformanceOpen || Constants.IsXltPerformanceOpen)
                {
                    if ((lstCallPerf != null) && (lstCallPerf.Count > 0))
                    {
                        // A null result is turned into an empty list so that key -1 never stores
                        // null.
                        List<MarketWatchItem> performancedatatosubscribe = this.ResolvePerformanceData(lstCallPerf);
                        switch (performancedatatosubscribe)
                        {
                            case null:
                                performancedatatosubscribe = new List<MarketWatchItem>();
                                break;
                        }

                        // A ToList copy goes to the comparison, keeping it apart from the list
                        // stored under -1 below; the comparison runs first, so key -1 still holds
                        // the previous set while it is compared.
                        List<MarketWatchItem> appendedFeeds = this.AppendSubscribedFeedSubscription(Enumerable.ToList(performancedatatosubscribe), eIgnitetabs.IgniteCallPerformance);
                        // Stores the new set under -1 whether or not the key already exists,
                        // replacing the previous list.
                        switch (marketWatchItemsById.ContainsKey(-1))
                        {
                            case true:
                                marketWatchItemsById[-1] = performancedatatosubscribe;
                                break;
                            default:
                                marketWatchItemsById.Add(-1, performancedatatosubscribe);
                                break;
                        }
                    }
                    else
                    {
                        // A null or empty collection compares an empty list against the previous
                        // -1 set and then removes key -1.
                        List<MarketWatchItem> appendedFeeds = this.AppendSubscribedFeedSubscription(new List<MarketWatchItem>(), eIgnitetabs.IgniteCallPerformance);
                        bool isRemoved = marketWatchItemsById.Remove(-1);
                    }
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }
        }

        /// <summary>
        /// Resolves the performance data.
        /// </summary>
        /// <param name="CallPerformanceList">The call performance list.</param>
        /// <returns>List{MarketWatchItem}.</returns>
        internal List<MarketWatchItem> ResolvePerformanceData(ObservableCollection<Pelralix.TradeTiger.Ignite.ViewModel.IgniteCallPerformanceVM> CallPerformanceList)
        {
            // Declared before the try, so a failure returns the items built so far.
            List<MarketWatchItem> scriptsToSubscribe = new List<MarketWatchItem>();
            try
            {
                MarketWatchItem feedItem = null;

                foreach (IgniteCallPerformanceVM callPerformance in CallPerformanceList)
                {
                    // Rows whose Exchange fails FPQ.A are skipped.
                    switch (FPQ.A(callPerformance.Exchange))
                    {
                        case false:
                            break;
                        default:
                            // De-duplicates by ScripCode as a string, so the first row's ScripName
                            // is kept for a repeated code.
                            bool doesInstrumentExist = scriptsToSubscribe.Any(m => m.Token == callPerformance.ScripCode.ToString());

                            switch (doesInstrumentExist)
                            {
                                case false:
                                    feedItem = new MarketWatchItem();
                                    // Segment and Exchange both come from the row's Exchange, and
                                    // Token is ScripCode in string form so it compares with the
                                    // string Tokens used elsewhere.
                                    feedItem.Segment = EPQ.A(callPerformance.Exchange);
                                    feedItem.Exchange = DON.A(callPerformance.Exchange);
                                    feedItem.Symbol = callPerformance.ScripName;
                                    feedItem.Token = callPerformance.ScripCode.ToString();

                                    scriptsToSubscribe.Add(feedItem);
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return scriptsToSubscribe;
        }


        /// <summary>
        /// Resolves the performance data.
        /// </summary>
        /// <param name="originalIgCalls">The original ig calls.</param>
        /// <returns>List{MarketWatchItem}.</returns>
        internal List<MarketWatchItem> ResolvePerformanceData(List<IgniteCall> originalIgCalls)
        {
            List<MarketWatchItem> scriptsToSubscribe = new List<MarketWatchItem>();
            try
            {
                MarketWatchItem feedItem = null;

                foreach (IgniteCall call in originalIgCalls)
                {
                    // FPQ.A, EPQ.A and DON.A are applied to call.Symbol here, and the item's
                    // Symbol takes call.ExchangeSegment.
                    switch (FPQ.A(call.Symbol))
                    {
                        case false:
                            break;
                        default:
                            // Token is the integer value of FeedToken in string form and items are
                            // de-duplicated on it, so calls that share a FeedToken collapse into
                            // the first one.
                            bool doesInstrumentExist = scriptsToSubscribe.Any(m => m.Token == ((int)call.FeedToken).ToString());

                            switch (doesInstrumentExist)
                            {
                                case false:
                                    feedItem = new MarketWatchItem();

                                    feedItem.Segment = EPQ.A(call.Symbol);
                                    feedItem.Exchange = DON.A(call.Symbol);
                                    feedItem.Symbol = call.ExchangeSegment;

                                    feedItem.Token = ((int)call.FeedToken).ToString();

                                    scriptsToSubscribe.Add(feedItem);
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }

            return scriptsToSubscribe;
        }

        /// <summary>
        /// Unsubsribe data feed
        /// </summary>
        /// <param name="etabs"> </param>
        public void FeedUnsubscription(eIgnitetabs etabs)
        {
            try
            {
                // -2 is the key for any tab not listed below; unless an entry exists under -2, the
                // lookup misses and nothing happens.
                int subscriptionType = -2;
                switch (etabs)
                {
                    case eIgnitetabs.IgniteCallWatch:
                        subscriptionType = 0;
                        break;
                    case eIgnitetabs.IgniteLevelWatch:
                        // Level watch unregisters the id that OTQ.B gives for firstPerformanceKey.
                        subscriptionType = OTQ.B(this, FKN.A().firstPerformanceKey);
                        break;
                    case eIgnitetabs.IgniteCallPerformance:
                        subscriptionType = -1;
                        break;
                }

                List<MarketWatchItem> feedItems = null;
                try
                {
                    // feedItems is the stored list itself, so the removals below edit it in place
                    // before the key is dropped.
                    bool isRegisteredUser = marketWatchItemsById.TryGetValue(subscriptionType, out feedItems);
                    switch (feedItems)
                    {
                        case null:
                            break;
                        default:
                            switch (feedItems.Count)
                            {
                                case 0:
                                    break;
                                default:
                                    // For each other key, the items it still holds are taken out
                                    // of feedItems, matched by Symbol and Series ignoring case
                                    // under the current culture rather than by Token and Exchange
                                    // as elsewhere.
                                    foreach (KeyValuePair<int, List<MarketWatchItem>> existingToken2 in marketWatchItemsById)
                                    {
                                        if (existingToken2.Key != subscriptionType)
                                        {
                                            List<MarketWatchItem> otherFeeds = existingToken2.Value;
                                            int index = 0;
                                            while (index < otherFeeds.Count)
                                            {
                                                MarketWatchItem item2 = feedItems.FirstOrDefault(m => String.Equals(m.Symbol, otherFeeds[index].Symbol, StringComparison.CurrentCultureIgnoreCase) && m.Series.Equals(otherFeeds[index].Series, StringComparison.CurrentCultureIgnoreCase));

                                                switch (item2)
                                                {
                                                    case null:
                                                        break;
                                                    default:
                                                        bool isRemoved = feedItems.Remove(item2);
                                                        break;
                                                }

                                                index++;
                                            }
                                        }
                                    }

                                    // The remainder goes to TVO.A with false, and the key is
                                    // removed only after the foreach ends, since changing the
                                    // dictionary while enumerating it would throw.
                                    TVO.A(GeneralEvents.Reference, feedItems, false, Constants.TTModules.Ignite);
                                    bool isRemovedFromList = marketWatchItemsById.Remove(subscriptionType);
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // This catch handles failures in the dictionary work, so the outer one is
                    // reached only from the tab mapping, such as a throw from OTQ.B.
                    XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
                }
            }
            catch (Exception e)
            {
                XUM.A(GeneralEvents.Reference, null, TZM.A("Error:", e.Message, ", StackTrace", e.StackTrace));
            }
        }
    }
}
