/*
 * Serves lookups and merges against in-memory collections kept by this partial class: status names
 * by id, latest timestamps across calls, hit lists and alerts, lists of active odd enhancers, and
 * the merging of incoming call records. Each method locks the collection it reads or changes. An
 * exception is written to GeneralEvents.ObjEventLog and turned into a fallback value (null, an
 * empty string, an empty tuple or a partial list) rather than thrown. The max-date getters return
 * an empty string for an empty collection, which lets callers tell "nothing loaded" from a real
 * timestamp. AddIgniteCalls inserts or replaces calls, attaches their zone details and trade logs,
 * then raises the call-watch, pop-up and delta-download notifications in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        /// <summary>
        /// Returns the CallStatus text of the first entry in detailCallStatuses whose CallStatusID
        /// matches, or null when none matches or the lookup fails. The lock is on the collection
        /// object itself, so any code that changes detailCallStatuses must lock the same object for
        /// this read to be consistent.
        /// </summary>
        public string GetIgniteDetailCallStatusbyID(int callStatusId)
        {
            try
            {
                lock (detailCallStatuses)
                {
                    var objIgDetlCallSts = detailCallStatuses.FirstOrDefault(hthi => hthi.CallStatusID == callStatusId);
                    if (objIgDetlCallSts != null)
                        return objIgDetlCallSts.CallStatus;
                }
                return null;
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog(" GetIgniteDetailCallStatusbyID:" + err.Message + '-' + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetIgniteDetailCallStatusbyID but against callStatuses. A null result
        /// means either an unknown id or a logged failure, and callers cannot tell the two apart.
        /// </summary>
        public string GetIgniteCallStatusbyID(int callStatusId)
        {
            try
            {
                lock (callStatuses)
                {
                    var objIgCallStatus = callStatuses.FirstOrDefault(hthi => hthi.CallStatusID == callStatusId);
                    if (objIgCallStatus != null)
                        return objIgCallStatus.CallStatus;
                }
                return null;
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog(" GetIgniteCallStatusbyID:" + err.Message + '-' + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the recoTypes set itself, not a new set, and null only if the lock or return
        /// fails.
        /// </summary>
        public HashSet<IgniteRecoType> GetIgniteRecoType()
        {
            try
            {
                lock (recoTypes)
                {
                    // The lock is released as soon as the reference is returned, so a caller that
                    // enumerates the set later does so without this lock and must take
                    // lock(recoTypes) itself if writers may run.
                    return recoTypes;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog(" GetIgniteRecoType:" + err.Message + '-' + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// The parameter is compared with TradeStatusId, and the matching TradeStatusName is
        /// returned, or null when nothing matches.
        /// </summary>
        public string GetXltTradeStatusbyId(int tradetypeid)
        {
            try
            {
                lock (xltTradeStatuses)
                {
                    var objXltTradeStatus = xltTradeStatuses.FirstOrDefault(hthi => hthi.TradeStatusId == tradetypeid);
                    if (objXltTradeStatus != null)
                        return objXltTradeStatus.TradeStatusName;
                }
                return null;
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog(" GetXltTradeStatusbyId:" + err.Message + '-' + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Gives the latest InitDateTime among all calls, formatted with
        /// Constants.StrDateTimeFormat, or an empty string when there are no calls or the read
        /// fails.
        /// </summary>
        public string GetIgniteCallsMaxCreatedDate()
        {
            try
            {
                lock (igniteCalls)
                {
                    // The Count check is needed because Enumerable.Max over an empty sequence of
                    // DateTime values throws InvalidOperationException instead of returning a
                    // default.
                    if (igniteCalls.Count > 0)
                    {
                        var result = igniteCalls.Max(x => x.InitDateTime);
                        return result.ToString(Constants.StrDateTimeFormat);
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteCallsMaxDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same as GetIgniteCallsMaxCreatedDate but takes the maximum of UpdDateTime, so it
        /// reflects the most recent change rather than the most recent creation.
        /// </summary>
        public string GetIgniteCallsMaxUpdatedDate()
        {
            try
            {
                lock (igniteCalls)
                {
                    if (igniteCalls.Count > 0)
                    {
                        var result = igniteCalls.Max(x => x.UpdDateTime);
                        return result.ToString(Constants.StrDateTimeFormat);
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteCallsMaxDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest UpdDateTime across hitList, formatted; empty when hitList has no entries or the
        /// read fails.
        /// </summary>
        public string GetIgniteHitListMaxUpdatedDate()
        {
            try
            {
                lock (hitList)
                {
                    if (hitList.Count > 0)
                    {
                        var result = hitList.Max(x => x.UpdDateTime);
                        return result.ToString(Constants.StrDateTimeFormat);
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteHitListMaxUpdatedDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest InitDateTime across hitList, formatted; empty when hitList has no entries or the
        /// read fails.
        /// </summary>
        public string GetIgniteHitListMaxCreatedDate()
        {
            try
            {
                lock (hitList)
                {
                    if (hitList.Count > 0)
                    {
                        var result = hitList.Max(x => x.InitDateTime);
                        return result.ToString(Constants.StrDateTimeFormat);
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteHitListMaxCreatedDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest UpdateDateTime across hlAlerts, formatted with Constants.StrDateTimeFormat; empty
        /// for an empty collection.
        /// </summary>
        public string GetIgniteHitListAlertMaxDate()
        {
            try
            {
                lock (hlAlerts)
                {
                    if (hlAlerts.Count > 0)
                    {
                        var result = hlAlerts.Max(x => x.UpdateDateTime);
                        return result.ToString(Constants.StrDateTimeFormat);
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteHitListMaxCreatedDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest UpdateDateTime across callAlerts, formatted; empty for an empty collection or a
        /// failed read.
        /// </summary>
        public string GetIgniteCallAlertMaxDate()
        {
            try
            {
                lock (callAlerts)
                {
                    if (callAlerts.Count > 0)
                    {
                        var result = callAlerts.Max(x => x.UpdateDateTime);
                        return result.ToString(Constants.StrDateTimeFormat);
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteHitListMaxCreatedDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns two formatted timestamps from one pass over igniteCalls: Item1 from the calls'
        /// zone detail lists, Item2 from their trade log lists. Each item is empty independently
        /// when no call has entries of that kind, and both are empty when there are no calls.
        /// </summary>
        public Tuple<string, string> GetIgniteDSMaxDate()
        {
            try
            {
                // Nullable so that "no value seen yet" can be told apart from any real DateTime;
                // each list's own maximum is only compared once a first value exists.
                DateTime? ts = null;
                DateTime? tslog = null;
                lock (igniteCalls)
                {
                    if (igniteCalls.Count > 0)
                    {
                        for (int i = 0; i < igniteCalls.Count; i++)
                        {
                            // Calls with a null or empty detail list are skipped, since Max on an
                            // empty list would throw and abort the whole scan.
                            if (igniteCalls[i].LstIgniteDSDetail != null)
                            {
                                if (igniteCalls[i].LstIgniteDSDetail.Count > 0)
                                {
                                    if (ts == null)
                                        ts = igniteCalls[i].LstIgniteDSDetail.Max(x => x.ZoneStartDate);
                                    else
                                    {
                                        var max = igniteCalls[i].LstIgniteDSDetail.Max(x => x.ZoneUpdateDatetime);
                                        if (max > ts)
                                            ts = max;
                                    }
                                }
                            }
                            // Trade logs are reduced to the greatest LogDateTime across all calls.
                            // For example, call A with logs up to 10:00 and call B with logs up to
                            // 11:00 give tslog 11:00.
                            if (igniteCalls[i].LstTradeLog != null)
                            {
                                if (igniteCalls[i].LstTradeLog.Count > 0)
                                {
                                    if (tslog == null)
                                        tslog = igniteCalls[i].LstTradeLog.Max(x => x.LogDateTime);
                                    else
                                    {
                                        var max = igniteCalls[i].LstTradeLog.Max(x => x.LogDateTime);
                                        if (max > tslog)
                                            tslog = max;
                                    }
                                }
                            }
                        }
                        // The cast to DateTime is needed because the format overload of ToString
                        // exists on DateTime but not on DateTime?.
                        var dszoneMax = ts == null ? string.Empty : ((DateTime)ts).ToString(Constants.StrDateTimeFormat);
                        var tradelogMax = tslog == null ? string.Empty : ((DateTime)tslog).ToString(Constants.StrDateTimeFormat);
                        return Tuple.Create((string)dszoneMax, (string)tradelogMax);
                    }
                    return Tuple.Create(string.Empty, string.Empty);
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteDSMaxDate:" + err.StackTrace);
                return Tuple.Create(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Scans the detail lists of every hit-list entry and returns one formatted timestamp. The
        /// result is empty when hitList is empty, when no entry has details, or when the scan
        /// fails.
        /// </summary>
        public string GetIgniteHitListDetailMaxDate()
        {
            try
            {
                DateTime? ts = null;
                lock (hitList)
                {
                    if (hitList.Count > 0)
                    {
                        for (int i = 0; i < hitList.Count; i++)
                        {
                            // Entries with a null or empty LstHitListDetail are skipped so that
                            // Max is never called on an empty list.
                            if (hitList[i].LstHitListDetail != null)
                            {
                                if (hitList[i].LstHitListDetail.Count > 0)
                                {
                                    if (ts == null)
                                        ts = hitList[i].LstHitListDetail.Max(x => x.StartDate);
                                    else
                                    {
                                        var max = hitList[i].LstHitListDetail.Max(x => x.IghdUpdateDateTime);
                                        if (max > ts)
                                            ts = max;
                                    }
                                }
                            }
                        }
                        var dszoneMax = ts == null ? string.Empty : ((DateTime)ts).ToString(Constants.StrDateTimeFormat);
                        return dszoneMax;
                    }
                    return string.Empty;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteHitListDetailMaxDate:" + err.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a new list containing one IgniteOddEnhancer, constructed from the stored entry,
        /// for each entry in oddEnhancers whose IsActive is true. Inactive entries are left out.
        /// </summary>
        public List<IgniteOddEnhancer> GetIgniteOddEnhancer()
        {
            // Declared outside the try so the catch can return it. After a failure part-way
            // through, the caller gets the entries added before the failure, not null.
            List<IgniteOddEnhancer> lstIOE = new List<IgniteOddEnhancer>();
            try
            {
                lock (oddEnhancers)
                {
                    for (int i = 0; i < oddEnhancers.Count; i++)
                    {
                        if (oddEnhancers[i].IsActive)
                        {
                            lstIOE.Add(new IgniteOddEnhancer(oddEnhancers[i]));
                        }
                    }
                    return lstIOE;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgniteOddEnhancer:" + err.StackTrace);
                return lstIOE;
            }
        }

        /// <summary>
        /// Same as GetIgniteOddEnhancer but reads otherOddEnhancers. On failure it returns whatever
        /// active entries were collected before the exception.
        /// </summary>
        public List<IgniteOddEnhancer> GetXltOddEnhancer()
        {
            List<IgniteOddEnhancer> lstXOE = new List<IgniteOddEnhancer>();
            try
            {
                lock (otherOddEnhancers)
                {
                    for (int i = 0; i < otherOddEnhancers.Count; i++)
                    {
                        if (otherOddEnhancers[i].IsActive)
                        {
                            lstXOE.Add(new IgniteOddEnhancer(otherOddEnhancers[i]));
                        }
                    }
                    return lstXOE;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetXltOddEnhancer:" + err.StackTrace);
                return lstXOE;
            }
        }

        /// <summary>
        /// Returns the callSummaries collection itself, so changes made through it affect the
        /// shared state. It returns null only when the access fails.
        /// </summary>
        public ObservableCollection<IgPerCallSmmry> GetIgnitePerCallSmmry()
        {
            try
            {
                lock (callSummaries)
                {
                    return callSummaries;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgnitePerCallSmmry:" + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Resets enabledStates to exactly two entries, keys 1 and 2, both true, creating the
        /// dictionary on first use. AddIgniteCalls reads key 1 when isDeltaDownload is true, so
        /// this needs to run before delta downloads are merged.
        /// </summary>
        public void AdddToSyncDictionary()
        {
            try
            {
                if (enabledStates == null)
                {
                    enabledStates = new Dictionary<int, bool> { { 1, true }, { 2, true } };
                }
                else
                {
                    // Clear must come before Add because Dictionary.Add throws on an existing key,
                    // which would otherwise happen on every call after the first.
                    enabledStates.Clear();
                    enabledStates.Add(1, true);
                    enabledStates.Add(2, true);
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("AdddToSyncDictionary:" + err.StackTrace);
            }
        }


        /// <summary>
        /// Merges a batch of calls into igniteCalls. Unknown ids are appended, and known ids have
        /// their stored object replaced by the incoming one, which inherits the old one's zone
        /// details and trade logs. Afterwards it notifies call-watch listeners with the touched
        /// ids, may start a pop-up for the most recently updated call, and, for delta downloads,
        /// raises the delta-download-completed event.
        /// </summary>
        public void AddIgniteCalls(List<IgniteCall> lstIgcNewCall, bool isDeltaDownload)
        {
            try
            {
                // Stays 0 unless every call in the batch has the same IgniteCallID. For example,
                // ids [5, 5] give 5, while [5, 7] or an empty batch give 0.
                int igniteTradeLogId = 0;
                var lstDistCallIds = (from crNew in lstIgcNewCall select crNew.IgniteCallID).Distinct().ToList();
                if (lstDistCallIds.Count == 1)
                    igniteTradeLogId = lstDistCallIds[0];

                // Collects each touched call id once, in first-seen order, for the
                // callWatchDownloadCompleted notification.
                List<int> lstcallid = new List<int>();

                lock (igniteCalls)
                {
                    for (int i = 0; i < lstIgcNewCall.Count; i++)
                    {
                        var igcUpdation = igniteCalls.FirstOrDefault(igct => igct.IgniteCallID == lstIgcNewCall[i].IgniteCallID);
                        if (igcUpdation == null)
                        {
                            // dsZoneDetails and tradeLogs are locked while igniteCalls is already
                            // held. Any other code that takes these locks together must use the
                            // same order, igniteCalls first, or the two can deadlock.
                            lock (dsZoneDetails)
                            {
                                if (dsZoneDetails.Any(x => x.IgniteCallID == lstIgcNewCall[i].IgniteCallID))
                                {
                                    // AddRange runs before RemoveAll because Where is lazy.
                                    // Reversing them would leave nothing matching to add, and the
                                    // details would be lost. Together the two steps move each
                                    // matching entry out of dsZoneDetails so it is attached to
                                    // exactly one call.
                                    lstIgcNewCall[i].LstIgniteDSDetail.AddRange(dsZoneDetails.Where(x => x.IgniteCallID == lstIgcNewCall[i].IgniteCallID));
                                    dsZoneDetails.RemoveAll(x => x.IgniteCallID == lstIgcNewCall[i].IgniteCallID);
                                }
                            }
                            lock (tradeLogs)
                            {
                                if (tradeLogs.Any(x => x.IgniteCallID == lstIgcNewCall[i].IgniteCallID))
                                {
                                    // Same move as for zone details: matching trade logs are
                                    // attached to the new call and taken out of tradeLogs.
                                    lstIgcNewCall[i].LstTradeLog.AddRange(tradeLogs.Where(x => x.IgniteCallID == lstIgcNewCall[i].IgniteCallID));
                                    tradeLogs.RemoveAll(x => x.IgniteCallID == lstIgcNewCall[i].IgniteCallID);
                                }
                            }

                            igniteCalls.Add(lstIgcNewCall[i]);
                            if (!lstcallid.Contains(lstIgcNewCall[i].IgniteCallID))
                                lstcallid.Add(lstIgcNewCall[i].IgniteCallID);
                            // Newly added calls skip the replacement steps below, so
                            // igniteCallUpdate is raised only for calls that already existed.
                            continue;
                        }

                        // The incoming object replaces the stored one, so the stored zone details
                        // and trade logs are appended to it to avoid dropping them. The incoming
                        // record's own entries come first in each list.
                        lstIgcNewCall[i].LstIgniteDSDetail.AddRange(igcUpdation.LstIgniteDSDetail.AsEnumerable());
                        lstIgcNewCall[i].LstTradeLog.AddRange(igcUpdation.LstTradeLog.AsEnumerable());

                        // Replacing at the same index keeps the call's position in igniteCalls,
                        // which an append would not.
                        igniteCalls[igniteCalls.IndexOf(igcUpdation)] = lstIgcNewCall[i];

                        if (igniteCallUpdate != null)
                            igniteCallUpdate.Invoke(lstIgcNewCall[i].IgniteCallID, lstIgcNewCall[i].UpdDateTime, lstIgcNewCall[i].EntryType.ToString());

                        if (!lstcallid.Contains(lstIgcNewCall[i].IgniteCallID))
                            lstcallid.Add(lstIgcNewCall[i].IgniteCallID);
                    }
                }

                // Raised after the igniteCalls lock is released, with the distinct ids, the
                // constant 1 and the single-id value computed above.
                if (callWatchDownloadCompleted != null)
                    callWatchDownloadCompleted.Invoke(lstcallid, 1, igniteTradeLogId);

                if (igniteCallPopUpInitiate != null)
                {
                    Constants.eAccessModule moduleMemo;
                    var maxCall = lstIgcNewCall[0];
                    // Picks the call with the latest UpdDateTime. Because the test is >=, the last
                    // of several equal times wins: for times 10:00, 10:05, 10:05, the third call
                    // is chosen.
                    foreach (var btcall in lstIgcNewCall)
                    {
                        if (btcall.UpdDateTime >= maxCall.UpdDateTime)
                            maxCall = btcall;
                    }
                    // ModuleID is turned into text and parsed as an eAccessModule name or number.
                    // If the text matches neither, Enum.Parse throws, the catch logs it, and the
                    // remaining steps, including the delta-download event, do not run.
                    moduleMemo = (Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), maxCall.ModuleID.ToString());

                    // The pop-up starts only when IsPopupRestricted returns false for the chosen
                    // call's module.
                    if (!IsPopupRestricted(moduleMemo))
                        igniteCallPopUpInitiate.Invoke(maxCall.Exchange, maxCall.ScripName, maxCall.IgniteCallID, moduleMemo);
                }

                // The delta-download-completed event is raised only for delta downloads and only
                // while enabledStates contains key 1.
                if (isDeltaDownload)
                {
                    if (enabledStates.ContainsKey(1))
                    {
                        GeneralEvents.RaiseDeltaDownloadCompletedEvent(GeneralEvents.Reference, Constants.TradeRequestTranCode.CallWatchRequest, null, true);
                    }
                }
            }

            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("AddIgniteCalls:" + err.StackTrace);
            }
        }

        /// <summary>
        /// Replaces a stored call with a newer version of the same id, carrying over its zone
        /// details and trade logs as AddIgniteCalls does. An id that is not present is ignored, and
        /// no callbacks are raised here.
        /// </summary>
        public void AddIgniteCallsAutoUpdation(IgniteCall igcUpdation)
        {
            try
            {
                lock (igniteCalls)
                {
                    var igccur = igniteCalls.FirstOrDefault(x => x.IgniteCallID == igcUpdation.IgniteCallID);

                    if (igccur == null)
                        return;

                    // Appending the stored lists before the swap keeps existing zone details and
                    // trade logs attached to the call after the replacement.
                    igcUpdation.LstIgniteDSDetail.AddRange(igccur.LstIgniteDSDetail.AsEnumerable());
                    igcUpdation.LstTradeLog.AddRange(igccur.LstTradeLog.AsEnumerable());

                    igniteCalls[igniteCalls.IndexOf(igccur)] = igcUpdation;
                }
            }

            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("AddIgniteCallsAutoUpdation:" + err.StackTrace);
            }
        }
    }
}
