using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects
    {
        /// <summary>
        /// Returns 0 when the tag is missing or the lookup throws, so 0 means either the first
        /// index or not found.
        /// </summary>
        internal int GetStrikeTagIndex(string SelectedTag)
        {
            try
            {
                int x = 0;
                keyIndexMap.TryGetValue(SelectedTag, out x);
                return x;
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, null, string.Concat("GetStrikeTagIndex : ", ex.Message, " StackTrace : ", ex.StackTrace));

            }
            return 0;
        }
        /// <summary>
        /// Returns calls for the tab numbered by the module value. Null indices return every call
        /// of that tab. With indices, one entry is returned per matching index, so a repeated index
        /// repeats the call. A failure returns null rather than an empty list.
        /// </summary>
        internal List<IgniteCall> GetIgniteCalls(List<int> indices, int[] tabid, Global.Constants.eAccessModule type)
        {
            try
            {
                var selectedTab = 0;
                selectedTab = (int)type;

                // This lock is shared with ClearIgniteCallData, so a read never overlaps a clear.
                lock (igniteCalls)
                {
                    if (indices == null)
                    {
                        return igniteCalls.Where(x => x.Tab == selectedTab).ToList();
                    }
                    else
                    {
                        return igniteCalls.Join(indices, m => m.StrikeIndex, v => v, (m, v) => new
                        {
                            ignitecall = m,
                            index = v
                        })
                    .Where(x => x.ignitecall.Tab == selectedTab)
                    .Select(x => x.ignitecall)
                    .ToList();
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, null, string.Concat("GetIgniteCalls : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
            return null;
        }
        /// <summary>
        /// Returns a pair. The first list holds watch items with no price match, and the second
        /// holds previous items whose price is absent from the current list. Items are matched only
        /// by CurrentMktPrice. The caller's previousItems list is modified as matches are found.
        /// When previous is null and current is empty, the caller's own watchItems list comes back
        /// as the first element. A failure yields (null, null).
        /// </summary>
        private Tuple<List<MarketWatchItem>, List<MarketWatchItem>> CompareWatchItems(List<MarketWatchItem> watchItems, List<MarketWatchItem> previousItems, List<MarketWatchItem> currentItems)
        {
            try
            {
                List<MarketWatchItem> Nothingtodo = new List<MarketWatchItem>();
                List<MarketWatchItem> previousLS = new List<MarketWatchItem>();


                if (previousItems == null)
                {
                    if (currentItems.Count <= 0)
                    {
                        return Tuple.Create(watchItems, previousLS);
                    }
                }

                if (watchItems.Count > 0)
                {
                    // loop all watch 
                    for (int i = 0; i < watchItems.Count; i++)
                    {
                        if (previousItems != null && previousItems.Count > 0)
                        {
                            var dd = previousItems.FirstOrDefault(x => x.Token == watchItems[i].Token);
                            if (dd == null)
                            {
                                if ((currentItems != null) && (currentItems.Count > 0))
                                {
                                    var ff = currentItems.Any(x => x.Token == previousItems[i].Token);
                                    if (ff)
                                        continue;
                                }
                                Nothingtodo.Add(watchItems[i]);
                                continue;
                            }

                            // Removing the matched entry keeps one previous item from matching two
                            // watch items. For example, with two watch items at 100 and one
                            // previous item at 100, the second watch item no longer finds a match.
                            previousItems.Remove(dd);
                            continue;
                        }

                        if (currentItems != null && currentItems.Count > 0)
                        {
                            if (!currentItems.Any(x => x.Token == watchItems[i].Token))
                            {
                                Nothingtodo.Add(watchItems[i]);
                            }
                        }
                    }

                    if (currentItems != null && currentItems.Count > 0)
                    {
                        if (previousItems != null && previousItems.Count > 0)
                        {
                            for (int i = 0; i < previousItems.Count; i++)
                            {

                                if (currentItems.FirstOrDefault(x => x.Token == previousItems[i].Token) == null)
                                    previousLS.Add(previousItems[i]);
                            }
                        }
                    }
                    else
                        previousLS.AddRange(previousItems);
                }
                else
                {
                    if (currentItems != null && currentItems.Count > 0)
                    {
                        if (previousItems != null && previousItems.Count > 0)
                        {
                            for (int i = 0; i < previousItems.Count; i++)
                            {

                                if (currentItems.FirstOrDefault(x => x.Token == previousItems[i].Token) == null)
                                    previousLS.Add(previousItems[i]);
                            }
                        }
                    }
                    else
                        previousLS.AddRange(previousItems);
                }

                return Tuple.Create(Nothingtodo, previousLS);
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, null, string.Concat("CompareWatchItems : ", ex.Message, " StackTrace : ", ex.StackTrace));

            }
            return Tuple.Create<List<MarketWatchItem>, List<MarketWatchItem>>(null, null);
        }
    }
}
