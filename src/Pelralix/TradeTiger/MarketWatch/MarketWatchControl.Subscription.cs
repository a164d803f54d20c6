/*
 * Keeps the market-watch grid's live-data subscriptions in step with the rows the user can see,
 * and releases them when the view loses focus or closes. SendSubscription works out the visible
 * row range, builds MarketWatchItem lists from the Tick rows there, and compares them with
 * lstExistingMWItems, the set this control last requested. Items are passed to the gl and gt
 * delegates and to SendMWScroll. The static savedLists dictionary maps each instrument identifier
 * to the MWName values of the windows holding it, so it acts as a shared reference count. An
 * instrument is handed to SendMWScroll for release only once no other window's name remains for
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for MarketWatchControl.xaml
    /// </summary>
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds MarketWatchItem lists from the visible rows and diffs them against
        /// lstExistingMWItems, updating savedLists and calling gl, gt or SendMWScroll.
        /// FromMktWchScroll decides what happens when the visible set is unchanged: true re-sends
        /// it through gl, and false releases this window's hold on it. Any exception is reported
        /// through GeneralEvents rather than thrown to the caller.
        /// </summary>
        private void SendSubscription(bool FromMktWchScroll)
        {
            try
            {
                if (gridControl.VisibleRowCount == 0) return;
                // Also returns when the grid's visible row count equals RowCount, the number of
                // marketWatchItems with a non-empty ScripCode.
                if (Constants.IsLayoutLoading || gridControl.VisibleRowCount == RowCount())
                {
                    return;
                }

                // A control without a name takes ToolWindowKey, because MWName is the value stored
                // in savedLists and stamped on every item built below.
                if (MWName == null)
                {
                    if (string.IsNullOrEmpty(ToolWindowKey))
                    {
                        return;
                    }
                    MWName = ToolWindowKey;
                }

                var itemsToSubscribe = new List<MarketWatchItem>();

                var grid = gridControl.View as TableView;
                if (grid == null) return;
                // Row handle of the first row on screen, taken from the view's top visible index.
                int startIndex = gridControl.GetRowHandleByVisibleIndex(grid.TopRowIndex);
                int endIndex = 0;
                // The last row is found in one of three ways: from the scroll presenter's offset
                // plus viewport height, from the view height in rows, or, before layout gives a
                // height, from the last visible index.
                if (grdView.ScrollInfo is ScrollContentPresenter)
                {
                    endIndex = gridControl.GetRowHandleByListIndex(Convert.ToInt32(GetScrollContentPresenter().VerticalOffset + GetScrollContentPresenter().ViewportHeight));
                }
                else if (grdView.ActualHeight > 0)
                {
                    // Example: ActualHeight 506 and ActualRowHeight 20 give (506 - 46) / 20 = 23,
                    // cut to an int.
                    endIndex = (int)((grdView.ActualHeight - 46) / grdView.ActualRowHeight);
                }
                else
                {
                    endIndex = gridControl.VisibleRowCount - 1;
                }

                // A control with IsMarketWatch set always takes every row, not just the ones on
                // screen.
                if (IsMarketWatch)
                {
                    startIndex = 0;
                    endIndex = gridControl.VisibleRowCount;
                }

                // An end handle that is not valid is replaced by VisibleRowCount. The loops below
                // then switch from an inclusive bound to an exclusive one.
                if (!gridControl.IsValidRowHandle(startIndex))
                    startIndex = grid.TopRowIndex;
                int lastIndex;
                if (gridControl.IsValidRowHandle(endIndex))
                    lastIndex = endIndex;
                else
                    lastIndex = gridControl.VisibleRowCount;

                // First-fill path: with nothing recorded yet, the visible rows go straight into
                // lstExistingMWItems instead of itemsToSubscribe.
                bool noExistingItems = false;
                if (lstExistingMWItems == null || lstExistingMWItems.Count <= 0)
                {
                    noExistingItems = true;
                    // When endIndex is valid and also equals VisibleRowCount, this inclusive
                    // branch is the one taken.
                    if (lastIndex == endIndex)
                    {
                        for (int i = startIndex; i <= lastIndex; i++)
                        {
                            var tick = (Tick)gridControl.GetRow(i);
                            if (tick != null && tick.ScripCode.Length > 0)
                            {
                                lstExistingMWItems.Add(new MarketWatchItem()
                                {
                                    Exchange = tick.ExchangeName,
                                    InstrumentIdentifier = tick.ScripCode,
                                    MarketWatchName = MWName,
                                    Symbol = tick.ScripCode
                                });
                            }
                        }
                    }
                    else if (lastIndex == gridControl.VisibleRowCount)
                    {
                        for (int i = startIndex; i < lastIndex; i++)
                        {
                            var tick = (Tick)gridControl.GetRow(i);
                            if (tick.ScripCode.Length > 0)
                            {
                                lstExistingMWItems.Add(new MarketWatchItem()
                                {
                                    Exchange = tick.ExchangeName,
                                    InstrumentIdentifier = tick.ScripCode,
                                    MarketWatchName = MWName,
                                    Symbol = tick.ScripCode
                                });
                            }
                        }
                    }

                    // Every grid row whose identifier did not make it into the visible list is
                    // collected and handed to gt with this control.
                    var invisibleItems = new List<MarketWatchItem>();
                    for (int i = 0; i < gridControl.VisibleRowCount; i++)
                    {
                        var tick = (Tick)gridControl.GetRow(i);
                        if (tick != null && tick.ScripCode.Length > 0)
                        {
                            if (!lstExistingMWItems.Any(mw => mw.InstrumentIdentifier == tick.ScripCode))
                            {
                                invisibleItems.Add(new MarketWatchItem()
                                {
                                    Exchange = tick.ExchangeName,
                                    InstrumentIdentifier = tick.ScripCode,
                                    MarketWatchName = MWName,
                                    Symbol = tick.ScripCode
                                });
                            }
                        }
                    }
                    if (gt != null)
                    {
                        gt(invisibleItems, this);
                    }
                }
                else if (lastIndex == endIndex)
                {
                    for (int i = startIndex; i <= lastIndex; i++)
                    {
                        var tick = (Tick)gridControl.GetRow(i);
                        if (tick != null && tick.ScripCode.Length > 0)
                        {
                            itemsToSubscribe.Add(new MarketWatchItem()
                            {
                                Exchange = tick.ExchangeName,
                                InstrumentIdentifier = tick.ScripCode,
                                MarketWatchName = MWName,
                                Symbol = tick.ScripCode
                            });
                        }
                    }
                }
                else if (lastIndex == gridControl.VisibleRowCount)
                {
                    for (int i = startIndex; i < lastIndex; i++)
                    {
                        var tick = (Tick)gridControl.GetRow(i);
                        if (tick.ScripCode.Length > 0)
                        {
                            itemsToSubscribe.Add(new MarketWatchItem()
                            {
                                Exchange = tick.ExchangeName,
                                InstrumentIdentifier = tick.ScripCode,
                                MarketWatchName = MWName,
                                Symbol = tick.ScripCode
                            });
                        }
                    }
                }

                if (lstExistingMWItems != null && lstExistingMWItems.Count > 0)
                {
                    if (itemsToSubscribe.Count > 0)
                    {
                        try
                        {
                            // True only when every existing identifier appears among the new items
                            // and the counts match. Example: existing {A,B} against new {B,A}
                            // gives true. Against new {A,B,C} the All test passes, but the counts
                            // differ, so the result is false.
                            bool subScribe = lstExistingMWItems.All(mw => itemsToSubscribe.Any(mwItem => mw.InstrumentIdentifier == mwItem.InstrumentIdentifier));
                            if (subScribe && lstExistingMWItems.Count == itemsToSubscribe.Count)
                                subScribe = true;
                            else if ((subScribe && lstExistingMWItems.Count != itemsToSubscribe.Count) || !subScribe)
                                subScribe = false;

                            // Release path for an unchanged set, used by DeFocusedUnSubscription.
                            // Instruments still held by another window are only unregistered for
                            // this MWName. Instruments held only by this window are removed from
                            // savedLists and sent to SendMWScroll.
                            if (!FromMktWchScroll && subScribe)
                            {
                                var tempItems = new List<MarketWatchItem>();
                                tempItems.AddRange(itemsToSubscribe);
                                // Enumeration runs over a copy of the dictionary because keys are
                                // removed from savedLists inside the loop. Removing from the
                                // dictionary being enumerated would throw.
                                Dictionary<string, List<string>> tempVisibleMWData = new Dictionary<string, List<string>>();
                                foreach (var visibleMwData in savedLists)
                                {
                                    tempVisibleMWData.Add(visibleMwData.Key, visibleMwData.Value);
                                }
                                foreach (KeyValuePair<string, List<string>> visibleData in tempVisibleMWData)
                                {
                                    foreach (var item in tempItems.ToList())
                                    {
                                        if (item.InstrumentIdentifier == visibleData.Key)
                                        {
                                            // An instrument whose saved list lacks this window's
                                            // name ends the whole method here, with nothing sent.
                                            if (!savedLists[item.InstrumentIdentifier].Contains(MWName)) return;
                                            List<string> tempMW = new List<string>();
                                            tempMW.AddRange(visibleData.Value);
                                            // Example: a list holding {"MW1","MW2"} under the name
                                            // MW1 drops only MW1, and the item stays subscribed
                                            // for MW2. A list holding only {"MW1"} loses its key,
                                            // and the item remains in itemsToSubscribe to be sent.
                                            if (tempMW.Count > 1)
                                            {
                                                savedLists[item.InstrumentIdentifier].Remove(MWName);
                                                itemsToSubscribe.Remove(item);
                                            }
                                            else if (tempMW.Count <= 1)
                                            {
                                                if (savedLists.Remove(item.InstrumentIdentifier)) { }
                                            }
                                        }
                                    }
                                }

                                if (itemsToSubscribe != null && itemsToSubscribe.Count > 0)
                                {
                                    SendMWScroll(this, itemsToSubscribe, true);
                                }
                                // Clearing lstExistingMWItems makes the next call take the
                                // first-fill path again.
                                J = false;
                                if (subScribe)
                                    lstExistingMWItems.Clear();
                                return;
                            }
                            // Scroll refresh with an unchanged set: the existing items are re-sent
                            // through gl with false, and this window's name is recorded in
                            // savedLists for each item.
                            if (FromMktWchScroll && subScribe)
                            {
                                J = false;
                                if (lstExistingMWItems != null)
                                {
                                    if (lstExistingMWItems.Count > 0 && gl != null)
                                    {
                                        gl(this, lstExistingMWItems, Caption, FromMktWchScroll, false);
                                    }
                                }
                                foreach (var itm in lstExistingMWItems)
                                {
                                    if (savedLists.Keys.Contains(itm.InstrumentIdentifier))
                                    {
                                        // The first item already registered under this MWName
                                        // stops the loop and the method. Later items are left
                                        // unrecorded.
                                        if (savedLists[itm.InstrumentIdentifier].Contains(MWName)) return;
                                    }

                                    if (savedLists.Keys.Contains(itm.InstrumentIdentifier))
                                    {
                                        savedLists[itm.InstrumentIdentifier].Add(MWName);
                                    }
                                    else
                                    {
                                        savedLists.Add(itm.InstrumentIdentifier, new List<string> { MWName });
                                    }
                                }
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
                        }
                    }
                }

                // Reached when the visible set changed, or when the comparison block above threw.
                // Newly visible items are registered and passed to gl. Items that scrolled out are
                // released.
                if (itemsToSubscribe.Count > 0)
                {
                    try
                    {
                        var finalList = itemsToSubscribe.Where(DoesMarketWatchItemExist).ToList();
                        // Previously requested items that List.Contains does not find among the
                        // new ones, judged by MarketWatchItem equality.
                        var removeList = lstExistingMWItems.Where(i => !itemsToSubscribe.Contains(i)).ToList();
                        if (finalList != null)
                        {
                            if (finalList.Count > 0)
                            {
                                if (gl != null)
                                {
                                    gl(this, finalList, Caption, FromMktWchScroll, true);
                                }

                                // Registration runs inside a loop over the existing keys. MWName
                                // is appended to a matching key, and a new key is created for an
                                // unlisted item, only while savedLists holds at least one entry.
                                Dictionary<string, List<string>> tempVisibleMWData = new Dictionary<string, List<string>>();
                                foreach (var visibleMwData in savedLists)
                                {
                                    tempVisibleMWData.Add(visibleMwData.Key, visibleMwData.Value);
                                }
                                foreach (KeyValuePair<string, List<string>> visibleData in tempVisibleMWData)
                                {
                                    foreach (var listItem in finalList)
                                    {
                                        if (listItem.InstrumentIdentifier == visibleData.Key)
                                        {
                                            savedLists[visibleData.Key].Add(MWName);
                                        }
                                        else if (!savedLists.ContainsKey(listItem.InstrumentIdentifier))
                                        {
                                            savedLists.Add(listItem.InstrumentIdentifier, new List<string> { MWName });
                                        }
                                    }
                                }
                            }
                        }

                        if (removeList != null)
                        {
                            if (removeList.Count > 0)
                            {
                                // Each scrolled-out instrument loses this window's name, or its
                                // whole entry when this window was its only holder.
                                foreach (KeyValuePair<string, List<string>> visibleData in new Dictionary<string, List<string>>(savedLists))
                                {
                                    foreach (var remoItem in removeList)
                                    {
                                        if (remoItem.InstrumentIdentifier == visibleData.Key)
                                        {
                                            List<string> tempMW = new List<string>();
                                            tempMW.AddRange(visibleData.Value);
                                            if (tempMW.Count == 1)
                                            {
                                                if (savedLists.Remove(remoItem.InstrumentIdentifier)) { }
                                            }
                                            else if (tempMW.Count > 1)
                                            {
                                                foreach (var s in tempMW)
                                                {
                                                    if (s == MWName)
                                                    {
                                                        if (savedLists[visibleData.Key].Remove(MWName)) { }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Instruments that still have an entry in savedLists are kept,
                                // because another window holds them. Only fully released ones
                                // reach SendMWScroll.
                                var tempFinalList = new List<MarketWatchItem>();
                                tempFinalList.AddRange(removeList);
                                foreach (var removeItem in tempFinalList)
                                {
                                    if (savedLists.ContainsKey(removeItem.InstrumentIdentifier))
                                    {
                                        if (removeList.Remove(removeItem)) { }
                                    }
                                }

                                if (removeList != null)
                                {
                                    if (removeList.Count > 0)
                                    {
                                        SendMWScroll(this, removeList, true);
                                    }
                                }
                            }
                        }
                        // The new set becomes the recorded one. AddRange copies the elements, so
                        // clearing itemsToSubscribe afterwards leaves lstExistingMWItems intact.
                        lstExistingMWItems.Clear();
                        lstExistingMWItems.AddRange(itemsToSubscribe);
                        itemsToSubscribe.Clear();
                        J = false;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
                    }
                }
                else if (lstExistingMWItems.Count > 0 && noExistingItems)
                {
                    // First fill: each visible instrument gets this MWName in savedLists, a new
                    // list is created when the key is missing, and the whole set goes to gl with
                    // true.
                    J = false;
                    foreach (var remoItem in lstExistingMWItems)
                    {
                        if (savedLists.Keys.Contains(remoItem.InstrumentIdentifier))
                        {
                            savedLists[remoItem.InstrumentIdentifier].Add(MWName);
                        }
                        else
                        {
                            savedLists.Add(remoItem.InstrumentIdentifier, new List<string> { MWName });
                        }
                    }

                    if (lstExistingMWItems != null)
                    {
                        if (lstExistingMWItems.Count > 0 && gl != null)
                        {
                            gl(this, lstExistingMWItems, Caption, FromMktWchScroll, true);
                        }
                    }
                    GeneralEvents.Reference.RaiseLogMessage(this, "Subscription Message Sent Items: " + lstExistingMWItems.Count);
                }
                else if (lstExistingMWItems.Count > 0)
                {
                    // The visible range yielded no items while a set was recorded, so every
                    // recorded instrument is unregistered for this window. lstExistingMWItems is
                    // trimmed to the instruments no window holds any more, and those are sent to
                    // SendMWScroll.
                    foreach (KeyValuePair<string, List<string>> visibleData in new Dictionary<string, List<string>>(savedLists))
                    {
                        foreach (var remoItem in lstExistingMWItems)
                        {
                            if (remoItem.InstrumentIdentifier == visibleData.Key)
                            {
                                List<string> tempMW = new List<string>();
                                tempMW.AddRange(visibleData.Value);
                                if (tempMW.Count == 1)
                                {
                                    if (savedLists.Remove(remoItem.InstrumentIdentifier)) { }
                                }
                                else if (tempMW.Count > 1)
                                {
                                    foreach (var s in tempMW)
                                    {
                                        if (s == MWName)
                                        {
                                            if (savedLists[visibleData.Key].Remove(MWName)) { }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    var tempFinalList = new List<MarketWatchItem>();
                    tempFinalList.AddRange(lstExistingMWItems);
                    foreach (var removeItem in tempFinalList)
                    {
                        if (savedLists.ContainsKey(removeItem.InstrumentIdentifier))
                        {
                            if (lstExistingMWItems.Remove(removeItem)) { }
                        }
                    }

                    if (lstExistingMWItems != null)
                    {
                        if (lstExistingMWItems.Count > 0)
                        {
                            SendMWScroll(this, lstExistingMWItems, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(this, "Requested Exception: " + ex);
            }
        }

        /// <summary>
        /// Detaches this control on close: drops its snapped entry unless IsMarketWatch is set, and
        /// removes its name from every savedLists entry. It then sends the affected instruments to
        /// SendMWScroll, clears CheckedList and cleans up ucScroller.
        /// </summary>
        public void UnSubscribeOnWindowClosed()
        {
            try
            {
                if (SnappedWatchItems.ContainsKey(this))
                {
                    if (!IsMarketWatch)
                    {
                        bool flag = SnappedWatchItems.Remove(this);
                    }
                }

                // The finally block still runs on this early return, so the ListChanged handler is
                // detached even when nothing was subscribed.
                if (savedLists.Count == 0)
                {
                    return;
                }

                var itemsToUnsubscribe = new List<MarketWatchItem>();

                // ToList fixes the key set first, because entries are removed from savedLists
                // inside the loop.
                foreach (var item in savedLists.Where(k => k.Value.Contains(MWName)).Select(i => i.Key).ToList())
                {
                    bool flag = savedLists[item].Remove(MWName);

                    if (savedLists[item].Count == 0)
                    {
                        if (savedLists.Remove(item)) { }
                    }
                    // An instrument is added here whenever this window held it, even if other
                    // windows still list it. Keys with no matching tick in marketWatchItems are
                    // skipped.
                    var tickInstance = marketWatchItems.FirstOrDefault(t => t.ScripCode == item);
                    if (tickInstance != null)
                    {
                        itemsToUnsubscribe.Add(new MarketWatchItem()
                        {
                            Exchange = tickInstance.ExchangeName,
                            InstrumentIdentifier = tickInstance.ScripCode,
                            MarketWatchName = MWName
                        });
                    }
                }

                if (itemsToUnsubscribe.Count > 0)
                {
                    SendMWScroll(this, itemsToUnsubscribe, true);
                }
                if (CheckedList != null)
                {
                    CheckedList.Clear();
                }
                ucScroller.CleanUp();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
            }
            finally
            {
                // Runs on every exit, including exceptions, so a closed control no longer reacts
                // to list changes.
                this.marketWatchItems.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this.marketWatchItems_ListChanged);
            }
        }

        /// <summary>
        /// Counts items whose ScripCode is not the empty string; a null ScripCode is counted.
        /// Returns 0 if the query throws.
        /// </summary>
        private int RowCount()
        {
            int count = 0;
            try
            {
                count = marketWatchItems.Where(i => i.ScripCode != "").Count();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
            }
            return count;
        }

        /// <summary>
        /// Removes from itemsInSnap every item found among this control's SnappedWatchItems. A
        /// match needs a snapped tick with the same ScripCode and the item's MarketWatchName equal
        /// to MWName. Does nothing when the control has no snapped entry.
        /// </summary>
        private void UnsubscribeOnSnap(ref List<MarketWatchItem> itemsInSnap)
        {
            try
            {
                if (SnappedWatchItems.ContainsKey(this))
                {
                    for (int i = 0; i < itemsInSnap.Count; i++)
                    {
                        var key = itemsInSnap[i].InstrumentIdentifier;
                        var marketWatchName = itemsInSnap[i].MarketWatchName;
                        var result = SnappedWatchItems[this].FirstOrDefault(t => t.ScripCode == key
                                && MWName == marketWatchName);
                        var removeItem = itemsInSnap.FirstOrDefault(m => m.InstrumentIdentifier == key && m.MarketWatchName == marketWatchName);
                        if (result != null)
                        {
                            itemsInSnap.Remove(removeItem);
                            // Removal shifts the next item into slot i, so the index steps back to
                            // check that slot again.
                            i--;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
            }
        }

        /// <summary>
        /// Entry point when the control gains focus or scrolls. It skips work while a layout is
        /// loading, and SendSubscription checks that flag again.
        /// </summary>
        public void FocusedSubscription(bool FromMktWchScroll)
        {
            try
            {
                if (!Constants.IsLayoutLoading)
                {
                    SendSubscription(FromMktWchScroll);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
            }
        }

        /// <summary>
        /// Only a control without IsMarketWatch set releases on losing focus. Its snapped entry is
        /// dropped first, then SendSubscription(false) takes the release path when the visible set
        /// is unchanged.
        /// </summary>
        public void DeFocusedUnSubscription()
        {
            try
            {
                if (!IsMarketWatch)
                {
                    bool flag = SnappedWatchItems.Remove(this);
                    SendSubscription(false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(this, ex.ToString());
            }
        }

        private void grdView_PreviewMouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// savedLists is static, so this clears the registrations of every control at once. After
        /// it, no instrument counts as held by any window.
        /// </summary>
        public static void ClearVisibleMktItems()
        {
            try
            {
                savedLists.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorOccurred(null, "MarketwatchControl/ClearTransientData : " + ex.ToString());
            }
        }
    }
}
