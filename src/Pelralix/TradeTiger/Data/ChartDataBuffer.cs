/*
 * Keeps one shared table of chart buffers keyed by GraphKey, plus a parallel table of the
 * subscriber objects (senders) for each key, and feeds DataStore events into those buffers.
 * AddSubscription records the sender first and then reuses or creates the buffer; for a new
 * RealTime buffer it also creates or joins an IntraDay companion. RemoveSubscription undoes this
 * and drops a buffer only once its sender list is empty. The DataStore handlers fan each incoming
 * key out to related buffers through NonPrimaryList; once every key in lstRequestComp has been
 * checked off, they also advance those buffers with SetNextInterval. The reload methods request a
 * restart, then remove and re-add every affected sender.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Data
{
    public partial class ChartDataBuffer
    {
        #region Public Methods

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see and can change the same buffers
        /// the event handlers update.
        /// </summary>
        public System.Collections.Concurrent.ConcurrentDictionary<Pelralix.TradeTiger.Global.GraphKey, Pelralix.TradeTiger.Data.ChartBuffer> Data
        {
            get { return m_DataBag; }
        }

        /// <summary>
        /// Each key maps to the senders subscribed to it; an entry is removed by RemoveSubscription
        /// once its list becomes empty.
        /// </summary>
        public System.Collections.Concurrent.ConcurrentDictionary<Pelralix.TradeTiger.Global.GraphKey, System.Collections.Generic.List<object>> SenderList
        {
            get { return m_SenderList; }
        }

        #endregion

        private System.Collections.Concurrent.ConcurrentDictionary<Pelralix.TradeTiger.Global.GraphKey, Pelralix.TradeTiger.Data.ChartBuffer> m_DataBag;
        private System.Collections.Concurrent.ConcurrentDictionary<Pelralix.TradeTiger.Global.GraphKey, System.Collections.Generic.List<object>> m_SenderList;

        /// <summary>
        /// Keys still waiting to report; when a handler removes the last one, matching buffers get
        /// SetNextInterval. It is a plain List, and this class only removes from it, so entries
        /// must be added by its users.
        /// </summary>
        public System.Collections.Generic.List<Pelralix.TradeTiger.Global.GraphKey> lstRequestComp = new List<GraphKey>();
        public ChartDataBuffer()
        {
            try
            {
                // Both dictionaries are created before the handlers are attached, so an event
                // raised right after subscription finds them in place.
                m_DataBag = new System.Collections.Concurrent.ConcurrentDictionary<Pelralix.TradeTiger.Global.GraphKey, Pelralix.TradeTiger.Data.ChartBuffer>();
                m_SenderList = new System.Collections.Concurrent.ConcurrentDictionary<Pelralix.TradeTiger.Global.GraphKey, System.Collections.Generic.List<object>>();

                // The handlers stay attached to the static DataStore events for the life of the
                // singleton; nothing here detaches them.
                DataStore.DataRequestComplete += ChartDataServer_DataRequestComplete;
                DataStore.DataAdd += ChartDataBuffer_DataAdd;
                DataStore.DataProgress += ChartDataServer_InsertProgress;
                DataStore.DataUpdate += ChartDataServer_DataUpdate;
                DataStore.DataInsertProgress += ChartDataServer_DataInsertProgress;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataBuffer-" + ex);
            }
        }

        /// <summary>
        /// Built during static initialization, so the DataStore handlers are attached the first
        /// time the type is used.
        /// </summary>
        private static readonly Pelralix.TradeTiger.Data.ChartDataBuffer m_Reference = new ChartDataBuffer();
        public static Pelralix.TradeTiger.Data.ChartDataBuffer Reference
        {
            get { return m_Reference; }
        }

        /// <summary>
        /// Checks one request off lstRequestComp; when the list becomes empty, moves every related
        /// buffer of the same data type to its next interval.
        /// </summary>
        private void ChartDataServer_DataInsertProgress(object objData, Pelralix.TradeTiger.Global.GraphKey graphKey, string senderKey)
        {
            try
            {
                if (lstRequestComp.Count > 0)
                {
                    // Matches on exchange, symbol, data type and period only, so a pending key
                    // with other dates still counts as this request.
                    var item = lstRequestComp.FirstOrDefault(a => a.Exchange == graphKey.Exchange && a.Symbol == graphKey.Symbol && a.GraphDataType == graphKey.GraphDataType && a.GraphPeriod == graphKey.GraphPeriod);
                    if (lstRequestComp.Contains(item))
                    {
                        bool isdone = lstRequestComp.Remove(item);
                    }
                    // Runs only when this call (or an earlier one) emptied the list, so
                    // SetNextInterval happens once per batch of pending keys.
                    if (lstRequestComp.Count == 0)
                    {
                        if (Data.Count > 0)
                        {
                            var nonPrimary = NonPrimaryList(graphKey);
                            if (nonPrimary.Count() > 0)
                            {
                                nonPrimary.ForEach(s =>
                                    {
                                        // NonPrimaryList for a non-Historical key also returns
                                        // other non-Historical types, so the type filter limits
                                        // the step to the type of the incoming key.
                                        if (Data.ContainsKey(s) && s.GraphDataType == graphKey.GraphDataType)
                                        {
                                            Data[s].SetNextInterval();
                                        }
                                    });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataServer_DataUpdate-" + ex);
            }
        }

        /// <summary>
        /// Passes a changed item to every buffer with the same exchange, symbol and data type,
        /// whatever its period or dates.
        /// </summary>
        private void ChartDataServer_DataUpdate(object objData, Pelralix.TradeTiger.Global.GraphKey graphKey, Pelralix.TradeTiger.Global.GraphDataItem graphDataItem, Pelralix.TradeTiger.Global.GraphDataItem previousItem)
        {
            try
            {
                if (Data.Count > 0)
                {
                    var symbol = graphKey;
                    // The key list is snapshotted with ToList so the loop does not enumerate the
                    // concurrent dictionary while other threads change it.
                    var envelopeList = Data.Keys.Where(a => a.Exchange == symbol.Exchange && a.GraphDataType == symbol.GraphDataType && a.Symbol == symbol.Symbol).ToList();
                    if (envelopeList.Count > 0)
                    {
                        foreach (var item in envelopeList)
                        {
                            // The indexer throws if another thread removed the key after the
                            // snapshot; the catch below logs it, and buffers after that one miss
                            // this update.
                            Data[item].Update(graphDataItem, previousItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataServer_DataUpdate-" + ex);
            }
        }

        /// <summary>
        /// Sends the progress text to each related buffer as a notification.
        /// </summary>
        private void ChartDataServer_InsertProgress(object objData, Pelralix.TradeTiger.Global.GraphKey graphKey, string progress)
        {
            try
            {
                if (Data.Count > 0)
                {
                    var nonPrimary = NonPrimaryList(graphKey);
                    if (nonPrimary.Count() > 0)
                    {
                        // ContainsKey guards against buffers removed after NonPrimaryList built
                        // its snapshot.
                        nonPrimary.ForEach(s => { if (Data.ContainsKey(s)) { Data[s].RedCircleNotification(progress); } });
                    }
                }
            }
            catch (System.ArgumentNullException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataServer_InsertProgress-" + ex);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataServer_InsertProgress-" + ex);
            }
        }

        /// <summary>
        /// Adds a new item, with its previous item, to every buffer related to the incoming key.
        /// </summary>
        private void ChartDataBuffer_DataAdd(object objData, Pelralix.TradeTiger.Global.GraphKey graphKey, Pelralix.TradeTiger.Global.GraphDataItem graphDataItem, Pelralix.TradeTiger.Global.GraphDataItem previousItem)
        {
            try
            {
                if (Data.Count > 0)
                {
                    var nonPrimary = NonPrimaryList(graphKey);
                    if (nonPrimary.Count() > 0)
                    {
                        // Looked up with TryGetValue, so a buffer removed since the list was built
                        // is skipped and the remaining buffers still get this item.
                        foreach (var item in nonPrimary)
                        {
                            if (Data.TryGetValue(item, out ChartBuffer addBuffer)) { addBuffer.Add(graphDataItem, previousItem); }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataBuffer_DataAdd-" + ex);
            }
        }

        /// <summary>
        /// Tells each related buffer that its request completed, passing the restart flag, then
        /// checks the key off lstRequestComp the same way the insert-progress handler does.
        /// </summary>
        private void ChartDataServer_DataRequestComplete(object objData, Pelralix.TradeTiger.Global.GraphKey graphKey, bool IsRestart)
        {
            try
            {
                if (Data.Count > 0)
                {
                    var nonPrimary = NonPrimaryList(graphKey);
                    if (nonPrimary.Count() > 0)
                    {
                        // Completion is reported to buffers of every related type, while
                        // SetNextInterval below is limited to the incoming type.
                        nonPrimary.ForEach(s => { if (Data.ContainsKey(s)) { Data[s].Request_Completed(IsRestart); } });

                        // This check runs only when related buffers exist, so a completion for a
                        // key with no buffers leaves lstRequestComp unchanged.
                        if (lstRequestComp.Count > 0)
                        {
                            GeneralEvents.Reference.RaiseOnLogger(this, "Before Remove Item");
                            var item = lstRequestComp.FirstOrDefault(a => a.Exchange == graphKey.Exchange && a.Symbol == graphKey.Symbol && a.GraphDataType == graphKey.GraphDataType && a.GraphPeriod == graphKey.GraphPeriod);
                            if (lstRequestComp.Contains(item))
                            {
                                bool isdone = lstRequestComp.Remove(item);
                            }
                            // Reusing nonPrimary from above means any buffer removed since then is
                            // skipped by the ContainsKey check.
                            if (lstRequestComp.Count == 0)
                            {
                                if (Data.Count > 0)
                                {
                                    if (nonPrimary.Count() > 0)
                                    {
                                        nonPrimary.ForEach(s =>
                                        {
                                            if (Data.ContainsKey(s) && s.GraphDataType == graphKey.GraphDataType)
                                            {
                                                Data[s].SetNextInterval();
                                            }
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Collections.Generic.KeyNotFoundException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataBuffer_DataRequestComplete-" + ex);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ChartDataBuffer_DataRequestComplete-" + ex);
            }
        }

        /// <summary>
        /// Finds the buffer keys that one incoming event should reach, ignoring period and dates.
        /// Example: a RealTime key for symbol S on exchange E returns the RealTime and IntraDay
        /// buffers of S on E but no Historical ones; a Historical key returns only the Historical
        /// buffers of S on E.
        /// </summary>
        private System.Collections.Generic.List<Pelralix.TradeTiger.Global.GraphKey> NonPrimaryList(Pelralix.TradeTiger.Global.GraphKey currentKey)
        {
            System.Collections.Generic.List<Pelralix.TradeTiger.Global.GraphKey> lstNPKeys = null;
            try
            {
                // Historical keys stay within their own type, so historical events never reach
                // live buffers.
                if (currentKey.GraphDataType == Constants.GraphDataType.Historical)
                {
                    lstNPKeys = Data.Keys.Where(a => a.Exchange == currentKey.Exchange && a.GraphDataType == currentKey.GraphDataType && a.Symbol == currentKey.Symbol).ToList();
                }
                else
                {
                    // Every non-Historical type shares one group, so a live event reaches both the
                    // RealTime buffer and its IntraDay companion.
                    lstNPKeys = Data.Keys.Where(a => a.Exchange == currentKey.Exchange && a.Symbol == currentKey.Symbol && a.GraphDataType != Constants.GraphDataType.Historical).ToList();
                }

                return lstNPKeys;
            }
            catch (System.InvalidOperationException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NonPrimaryList-" + ex);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NonPrimaryList-" + ex);
            }
            // Reached only after an exception; the result is null if the query failed before
            // assignment, and callers' Count() then throws into their own catch.
            return lstNPKeys;
        }

        /// <summary>
        /// Registers sender for graphKey and returns the buffer it should read, or null if none
        /// ends up stored under the key. Keys are compared by their ToString text, so two GraphKey
        /// objects with equal text share one buffer and one sender list.
        /// </summary>
        public Pelralix.TradeTiger.Data.ChartBuffer AddSubscription(object sender, Pelralix.TradeTiger.Global.GraphKey graphKey)
        {
            // A copy made from the key's text is what gets stored, so later changes to the
            // caller's graphKey do not affect the tables.
            Pelralix.TradeTiger.Global.GraphKey key = Pelralix.TradeTiger.Global.GraphKey.Clone(graphKey.ToString());
            try
            {
                // Both lookups run before anything is added, so they describe the state before
                // this call.
                System.Collections.Generic.List<Pelralix.TradeTiger.Global.GraphKey> lstnew = Data.Keys.Where(a => a.ToString() == graphKey.ToString()).ToList();
                System.Collections.Generic.List<Pelralix.TradeTiger.Global.GraphKey> lstold = m_SenderList.Keys.Where(a => a.ToString() == graphKey.ToString()).ToList();
                // The first sender creates the list under the copied key; later senders go to the
                // existing entry, and no duplicate check is made.
                if (lstold.Count() == 0)
                {
                    m_SenderList.TryAdd(key, new List<object>());
                    m_SenderList[key].Add(sender);
                }
                else
                {
                    // A sender subscribing twice is stored twice, and RemoveSubscription removes
                    // only one occurrence per call.
                    m_SenderList[lstold.ElementAt(0)].Add(sender);
                }


                // An existing buffer is shared: the stored key replaces the copy so the final
                // lookup finds it, and InitialRequest is set again for the new subscriber.
                if (lstnew.Count > 0)
                {
                    key = lstnew.ElementAt(0);
                    Data[key].AddRef(sender);
                    Data[key].InitialRequest = true;
                    GeneralEvents.Reference.RaiseOnLogger(this, "Data Exists in ChartDataBuffer - " + graphKey + " Symbol " + key);
                }
                else
                {
                    // A new buffer is added before its dates and first reference are set, and
                    // Request_Completed(false) is called on it straight away.
                    GeneralEvents.Reference.RaiseOnLogger(this, "NewCharDataBuffer() - Data Doesnt Exist in ChartDataBuffer - " + graphKey + " Symbol " + key);
                    ChartBuffer chartBuffer = new ChartBuffer(key);
                    m_DataBag.TryAdd(key, chartBuffer);
                    Global.Tools.Logging.Write(chartBuffer, "NewCharDataBuffer()");
                    // Dates are copied as text from graphKey, while the key itself keeps them in
                    // numeric form.
                    chartBuffer.FromDate = graphKey.FromDate.ToString();
                    chartBuffer.ToDate = graphKey.ToDate.ToString();
                    Data[key].AddRef(sender);
                    Data[key].Request_Completed(false);
                    // Only a newly created RealTime buffer gets an IntraDay companion; subscribing
                    // to a RealTime buffer that already exists leaves the companion's senders
                    // unchanged.
                    if (graphKey.GraphDataType == Pelralix.TradeTiger.Global.Constants.GraphDataType.RealTime)
                    {
                        // The companion key is a copy of the RealTime key with IntraDay type and
                        // both dates set to 0.
                        var symbol = Pelralix.TradeTiger.Global.GraphKey.Clone(key.ToString());
                        symbol.GraphDataType = Constants.GraphDataType.IntraDay;
                        symbol.FromDate = 0;
                        symbol.ToDate = 0;
                        // Any IntraDay buffer for the same exchange and symbol counts as the
                        // companion, whatever its dates or period.
                        var lstCDB = Data.Keys.Where(a => a.GraphDataType == symbol.GraphDataType && a.Exchange == symbol.Exchange && a.Symbol == symbol.Symbol).ToList();
                        if (lstCDB.Count == 0)
                        {
                            GeneralEvents.Reference.RaiseOnLogger(this, "Historical data doesnt Exist in ChartDataBuffer " + graphKey + " Symbol " + symbol);
                            var cbuffer = new ChartBuffer(symbol);
                            m_DataBag.TryAdd(symbol, cbuffer);
                            Data[symbol].AddRef(sender);
                            Global.Tools.Logging.Write(chartBuffer, "NewCharDataBuffer()");
                            Data[symbol].Request_Completed(false);
                        }
                        else if (!Data[lstCDB.ElementAt(0)].Expressions.Contains(sender))
                        {
                            // Unlike the main key, the companion checks the buffer's Expressions
                            // first, so a sender is referenced only once there.
                            Data[lstCDB.ElementAt(0)].AddRef(sender);
                            GeneralEvents.Reference.RaiseOnLogger(this, "historical data Exists in ChartDataBuffer Adding sender " + graphKey + " Symbol " + lstCDB.ElementAt(0));
                        }

                        // The companion also gets a sender list so RemoveSubscription can find and
                        // release it; here too the sender is added only if absent.
                        var lstSenderLst = m_SenderList.Keys.Where(a => a.GraphDataType == symbol.GraphDataType && a.Exchange == symbol.Exchange && a.Symbol == symbol.Symbol).ToList();
                        if (lstSenderLst.Count == 0)
                        {
                            m_SenderList.TryAdd(symbol, new List<object>());
                            m_SenderList[symbol].Add(sender);
                        }
                        else if (!m_SenderList[lstSenderLst.ElementAt(0)].Contains(sender))
                        {
                            m_SenderList[lstSenderLst.ElementAt(0)].Add(sender);
                        }

                    }
                }
                // Looked up again rather than returning chartBuffer, so the existing-buffer case
                // returns the shared one through its stored key.
                if (Data.TryGetValue(key, out ChartBuffer dbuffer))
                {
                    return dbuffer;
                }
                return null;
            }
            catch (System.Collections.Generic.KeyNotFoundException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddSubscription-" + ex);
                if (Data.TryGetValue(key, out ChartBuffer dbuffer))
                {
                    return dbuffer;
                }
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddSubscription-" + ex);
                if (Data.TryGetValue(key, out ChartBuffer dbuffer))
                {
                    return dbuffer;
                }
                return null;
            }
        }

        /// <summary>
        /// Removes sender, or with isAll a group of senders, from every sender list whose key text
        /// equals graphKey's. A buffer is dropped from Data only when the last sender of its list
        /// goes; until then RemoveRef is called on it per removed sender.
        /// </summary>
        public void RemoveSubscription(object sender, Pelralix.TradeTiger.Global.GraphKey graphKey, bool isAll = false, List<object> ListOfObj = null)
        {
            try
            {
                try
                {
                    // Several stored keys can share the same text, so each one is processed
                    // separately.
                    var seenlst = m_SenderList.Keys.Where(a => a.ToString() == graphKey.ToString()).ToList();

                    if (seenlst.Count > 0)
                    {
                        seenlst.ForEach(s =>
                        {
                            // Buffers are matched by the same text as the sender key, and both
                            // tables are cleaned together.
                            var keytoremove = Data.Keys.Where(a => a.ToString() == s.ToString()).ToList();
                            try
                            {
                                bool isMultiSender = false;
                                if (s.Exchange == "" || s.Exchange == "" || s.Exchange == "" || s.Exchange == "")
                                {
                                    isMultiSender = m_SenderList[s].Count > 1;
                                }

                                // ListOfObj is read only when both flags are true, so a caller
                                // passing isAll must supply a list with at least two senders for
                                // the group path to run.
                                if ((isMultiSender & isAll) && ListOfObj.Count > 1)
                                {
                                    foreach (var obj in ListOfObj)
                                    {
                                        // Find uses object reference equality, so only the exact
                                        // instances in ListOfObj are removed; instances not
                                        // present are skipped.
                                        var found = m_SenderList[s].Find(o => o == obj);
                                        if (found != null)
                                        {
                                            bool isRemoved = m_SenderList[s].Remove(found);
                                            if (keytoremove.Count > 0)
                                            {
                                                keytoremove.ForEach(k => Data[k].RemoveRef(obj));
                                            }
                                        }
                                    }

                                    // The entry and its buffers are removed only when no sender is
                                    // left, so other subscribers keep the buffer.
                                    if (m_SenderList[s].Count == 0)
                                    {
                                        List<object> ignore;
                                        var isdone = m_SenderList.TryRemove(s, out ignore);
                                        if (keytoremove.Count > 0)
                                        {
                                            keytoremove.ForEach(k =>
                                            {
                                                ChartBuffer cdb;
                                                var isdone1 = Data.TryRemove(k, out cdb);
                                            });
                                        }
                                    }
                                }
                                else
                                {
                                    // The single-sender path also runs when isAll is true but the
                                    // group conditions fail, so then only sender is removed.
                                    var foundSender = m_SenderList[s].Find(o => o == sender);
                                    if (foundSender != null)
                                    {
                                        bool isRemoved = m_SenderList[s].Remove(foundSender);
                                        if (keytoremove.Count > 0)
                                        {
                                            keytoremove.ForEach(k =>
                                            {
                                                Data[k].RemoveRef(sender);
                                                GeneralEvents.Reference.RaiseOnLogger(this, "RemoveSubscription-" + k);
                                            });
                                        }
                                    }

                                    // Same cleanup as the group path: the last sender to leave
                                    // takes the sender list and its matching buffers with it.
                                    if (m_SenderList[s].Count == 0)
                                    {
                                        List<object> ignore;
                                        var isdone2 = m_SenderList.TryRemove(s, out ignore);
                                        if (keytoremove.Count > 0)
                                        {
                                            keytoremove.ForEach(k =>
                                            {
                                                ChartBuffer cdb;
                                                var isdone1 = Data.TryRemove(k, out cdb);
                                                GeneralEvents.Reference.RaiseOnLogger(this, "RemoveSubscription-" + k);
                                            });
                                        }
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                GeneralEvents.Reference.RaiseOnLogger(this, "RemoveSubscription-" + ex);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "RemoveSubscription-" + ex);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "RemoveSubscription-" + ex);
            }
        }


        /// <summary>
        /// Returns interval data from IntervalCalculation when a buffer exists for the key;
        /// otherwise, or on an exception, it returns an empty list, never null.
        /// </summary>
        public List<Pelralix.TradeTiger.Global.GraphDataItem> GetFutureData(Pelralix.TradeTiger.Global.GraphKey graphKey, int Date, int timeInSec, int count)
        {
            List<Global.GraphDataItem> graphDataItems = new List<Global.GraphDataItem>();
            try
            {
                Global.GraphKey key = Global.GraphKey.Clone(graphKey.ToString());
                // The copy gets its Date from the helper before the match below, so the caller's
                // graphKey is left unchanged.
                key.Date = Global.Tools.Helper.GetDate(graphKey);
                // Matching is by key text, the same rule AddSubscription uses to store buffers.
                if (Data.Any(a => a.Key.ToString() == key.ToString()))
                {
                    graphDataItems.AddRange(IntervalCalculation.SetIntervalInHistoricalData(key, Date, timeInSec, count));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger("GetFutureData", ex.ToString());
            }
            return graphDataItems;
        }

        /// <summary>
        /// Restarts the buffer whose key text equals graphKey's, then moves every sender of that
        /// instrument and range out and back in. Removing the last sender also drops the buffer, so
        /// the re-adds create a fresh one and call Request_Completed(false) on it.
        /// </summary>
        public void ReloadSubscription(Pelralix.TradeTiger.Global.GraphKey graphKey)
        {
            ChartBuffer dbuffer = null;

            // ToList never returns null, so the count check is the one that decides whether
            // anything happens.
            var lstkeys = Data.Keys.Where(a => a.ToString() == graphKey.ToString()).ToList();
            if (lstkeys != null)
            {
                if (lstkeys.Count > 0)
                {
                    if (Data.ContainsKey(lstkeys.FirstOrDefault()))
                    {
                        Dictionary<GraphKey, List<object>> dicsender = new Dictionary<Global.GraphKey, List<object>>();
                        dbuffer = Data[lstkeys.FirstOrDefault()];
                        if (dbuffer != null)
                        {
                            // The restart is requested on the old buffer's key before the senders
                            // are removed.
                            bool isRestarted = DataStore.Reference.Request_Restart(dbuffer.Key);
                        }
                        if (m_SenderList.Keys.Count > 0)
                        {
                            // Matching here uses exchange, type, symbol and date range, so only
                            // senders of the restarted buffer's instrument and range are reloaded.
                            var lstseen = m_SenderList.Keys.Where(x => x.Exchange == graphKey.Exchange && x.GraphDataType == graphKey.GraphDataType && x.Symbol == graphKey.Symbol && x.FromDate == graphKey.FromDate && x.ToDate == graphKey.ToDate).ToList();
                            if (lstseen.Count > 0)
                            {
                                lstseen.ForEach(s =>
                                {
                                    // The sender list is copied first because RemoveSubscription
                                    // changes it and may delete the entry while it is in use.
                                    dicsender.Add(s, m_SenderList[s].ToList());
                                    if (dicsender[s].Count > 0)
                                    {
                                        // Each sender is removed with isAll false, so only the
                                        // single-sender path runs.
                                        dicsender[s].ForEach(f => RemoveSubscription(f, s, false, null));
                                    }
                                });
                            }
                        }
                        if (dicsender.Count > 0)
                        {
                            dicsender.Keys.ToList().ForEach(s =>
                            {
                                if (dicsender[s].Count > 0)
                                {
                                    // Senders come back under their own stored key s, so each
                                    // keeps its original range.
                                    dicsender[s].ForEach(f => Reference.AddSubscription(f, s));
                                }
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Historical keys go to Reload_HistoricalRealTime; other types follow a reload path that
        /// matches keys by exchange, symbol and type only, ignoring dates and period.
        /// </summary>
        public void ReloadSubscriptionForNextDay(Pelralix.TradeTiger.Global.GraphKey graphKey)
        {
            if (graphKey.GraphDataType == Constants.GraphDataType.Historical)
            {
                Reload_HistoricalRealTime(graphKey);
            }
            else
            {
                ChartBuffer dbuffer = null;

                // Without dates in the match, a buffer with any date range for this instrument can
                // be the one restarted.
                var lstkeys = Data.Keys.Where(a => a.Symbol == graphKey.Symbol && a.Exchange == graphKey.Exchange && a.GraphDataType == graphKey.GraphDataType).ToList();
                if (lstkeys != null)
                {
                    if (lstkeys.Count > 0)
                    {
                        if (Data.ContainsKey(lstkeys.FirstOrDefault()))
                        {
                            Dictionary<GraphKey, List<object>> dicsender = new Dictionary<Global.GraphKey, List<object>>();
                            dbuffer = Data[lstkeys.FirstOrDefault()];
                            if (dbuffer != null)
                            {
                                // Only the first matching buffer is restarted, even if several
                                // share this instrument and type.
                                bool isRestarted = DataStore.Reference.Request_Restart(dbuffer.Key);
                            }
                            if (m_SenderList.Keys.Count > 0)
                            {
                                // Every sender list of this instrument and type is collected,
                                // whatever its dates.
                                var lstseen = Reference.SenderList.Keys.Where(x => x.GraphDataType == graphKey.GraphDataType && x.Symbol == graphKey.Symbol && x.Exchange == graphKey.Exchange).ToList();
                                if (lstseen.Count > 0)
                                {
                                    lstseen.ForEach(s =>
                                    {
                                        // Copied before removal for the same reason as in
                                        // ReloadSubscription: RemoveSubscription mutates and may
                                        // delete the list.
                                        dicsender.Add(s, m_SenderList[s].ToList());
                                        if (dicsender[s].Count > 0)
                                        {
                                            dicsender[s].ForEach(f => RemoveSubscription(f, s, false, null));
                                        }
                                    });
                                }
                            }
                            if (dicsender.Count > 0)
                            {
                                dicsender.Keys.ToList().ForEach(s =>
                                {
                                    if (dicsender[s].Count > 0)
                                    {
                                        // Unlike ReloadSubscription, every sender is re-added
                                        // under the passed graphKey, so senders from keys with
                                        // different dates all end up on the dates and period
                                        // graphKey carries.
                                        dicsender[s].ForEach(f => Reference.AddSubscription(f, graphKey));
                                    }
                                });
                            }
                        }
                    }
                }
            }


        }
    }
}
