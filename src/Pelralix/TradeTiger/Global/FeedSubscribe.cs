/*
 * Keeps a static record of the market watch items each tool window has asked for and turns changes
 * into subscribe or unsubscribe requests raised through the OnScripReq event. Subscribing raises
 * the request and then merges the items into the window's list. Unsubscribing a window sends only
 * the items no other window holds and drops its entry. Removing all sends every recorded item.
 * Failures are caught and written to the user log instead of being thrown.
 */
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public class FeedSubscribe
    {
        /// <summary>
        /// Maps each tool window name to its recorded items; the same item can appear under several
        /// windows, and the unsubscribe path relies on this to keep shared items subscribed.
        /// </summary>
        private static Dictionary<string, List<MarketWatchItem>> dicSubScrips = new Dictionary<string, List<MarketWatchItem>>();

        /// <summary>
        /// Raised with the reduced item list, and with true to subscribe or false to unsubscribe;
        /// with no handler attached nothing is sent, but subscriptions are still recorded.
        /// </summary>
        public static event OnScripReqHandler OnScripReq;

        /// <summary>
        /// This function will subscribe all the Scrip for a tool window and then Send the requests to the Feed. If any only new Scrip will be send to the request.
        /// </summary>
        /// <param name="ToolWndName">ToolWindow Name which has now subscribed</param>
        /// <param name="lstWatchItem">List of MarketWatchItem to be subscribed</param>
        public static void SendFeedSubscripPerformance(string ToolWndName, List<MarketWatchItem> lstWatchItem)
        {
            try
            {
                // The feed request is sent even when the window is already registered; later lists
                // given for a window name are merged into its recorded list.
                if (lstWatchItem.Count > 0)
                    SendFeedReqPerformance(lstWatchItem, true);

                // This runs after the request, so if a handler throws, control jumps to the catch
                // and the items are not recorded for the window.
                if (!dicSubScrips.ContainsKey(ToolWndName))
                {
                    List<MarketWatchItem> lstNew = new List<MarketWatchItem>();
                    lstNew.AddRange(lstWatchItem.Distinct());
                    dicSubScrips.Add(ToolWndName, lstNew);
                }
                else
                    dicSubScrips[ToolWndName].AddRange(lstWatchItem.Distinct());
                
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.UserLog(null, "Error while Subscribing Scrips to the Feed\r\n\r\n" + ex.Message + "\r\n\r\n" + ex.StackTrace);
            }
        }
        private static void SendFeedReqPerformance(List<MarketWatchItem> lst, bool isSubScrips)
        {
            // Grouping on an anonymous key compares TTToken and ExchCode by value and keeps the
            // first item of each group, so (T1,NSE), (T1,NSE), (T2,BSE) gives two items; the query
            // is deferred, and Count and ToList each run it.
            var distincItenList = lst.GroupBy(x => new { x.TTToken, x.ExchCode }).Select(x => x.ElementAt(0));

            if (distincItenList.Count() > 0 && OnScripReq != null)
                OnScripReq(distincItenList.ToList(), isSubScrips);
        }
        /// <summary>
        /// Walks every other window's items and strips each matching TTToken and ExchCode pair from
        /// this window's list, which is the dictionary's own list, so only the items this window
        /// alone uses are unsubscribed.
        /// </summary>
        private static void SendUnSubFeedReq(string ToolWndName)
        {
            List<MarketWatchItem> lstWatchItem = null;

            try
            {
                dicSubScrips.TryGetValue(ToolWndName, out lstWatchItem);

                if (lstWatchItem != null)
                    if (lstWatchItem.Count > 0)
                    {
                        foreach (var tmp in dicSubScrips)
                        {
                            if (tmp.Key != ToolWndName)
                            {
                                foreach (var item in tmp.Value)
                                {
                                    // RemoveAll drops every item with this key, not just the first
                                    // match found here.
                                    MarketWatchItem CurrItem = lstWatchItem.FirstOrDefault(x => x.TTToken == item.TTToken && x.ExchCode == item.ExchCode);
                                    if (CurrItem != null)
                                        lstWatchItem.RemoveAll(x => x.TTToken == item.TTToken && x.ExchCode == item.ExchCode);
                                }
                            }
                        }
                        SendFeedReqPerformance(lstWatchItem, false);
                        dicSubScrips.Remove(ToolWndName);
                    }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.UserLog(null, "Error while Unsubscribing Scrips to the Feed\r\n\r\n" + ex.Message + "\r\n\r\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Unsubscribes everything recorded; an item held by several windows appears once in the
        /// request because SendFeedReqPerformance reduces the list by key.
        /// </summary>
        public static void RemoveAllFeedSubscription()
        {
            try
            {
                List<MarketWatchItem> itemlist = new List<MarketWatchItem>();
                foreach (var tmp in dicSubScrips)
                {
                    itemlist.AddRange(tmp.Value);
                }
                if (itemlist.Count() > 0)
                {
                    SendFeedReqPerformance(itemlist, false);
                    // The record is cleared only when at least one item was collected.
                    dicSubScrips.Clear();
                }
            }
            catch (System.Exception ex)
            {

                GeneralEvents.Reference.UserLog(null, "Error while removeall Scrips to the Feed\r\n\r\n" + ex.Message + "\r\n\r\n" + ex.StackTrace);
            }
        }


    }
}
