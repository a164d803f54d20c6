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
        /// This returns DSCName for the matching ID, or null when nothing matches or the lookup
        /// fails.
        /// </summary>
        public string GetIgniteDetailCallStatusbyID(int callStatusId)
        {
            try
            {
                lock (anf)
                {
                    var objIgDetlCallSts = anf.FirstOrDefault(hthi => hthi.ID == callStatusId);
                    if (objIgDetlCallSts != null)
                        return objIgDetlCallSts.DSCName;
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
        /// This returns CSName for the matching ID, or null when nothing matches or the lookup
        /// fails.
        /// </summary>
        public string GetIgniteCallStatusbyID(int callStatusId)
        {
            try
            {
                lock (ang)
                {
                    var objIgCallStatus = ang.FirstOrDefault(hthi => hthi.ID == callStatusId);
                    if (objIgCallStatus != null)
                        return objIgCallStatus.CSName;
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
        /// This returns the held set itself, not a copy. The lock covers only the return.
        /// </summary>
        public HashSet<IgniteRecoType> GetIgniteRecoType()
        {
            try
            {
                lock (anj)
                {
                    return anj;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog(" GetIgniteRecoType:" + err.Message + '-' + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// This returns the description for the matching TradeTypeId, or null when nothing matches.
        /// </summary>
        public string GetXltTradeStatusbyId(int tradetypeid)
        {
            try
            {
                lock (ank)
                {
                    var objXltTradeStatus = ank.FirstOrDefault(hthi => hthi.TradeTypeId == tradetypeid);
                    if (objXltTradeStatus != null)
                        return objXltTradeStatus.TradeTypeDescription;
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
        /// This returns the latest Created_On in the agreed date format, or an empty string when
        /// there are no calls or on error.
        /// </summary>
        public string GetIgniteCallsMaxCreatedDate()
        {
            try
            {
                lock (anc)
                {
                    if (anc.Count > 0)
                    {
                        var result = anc.Max(x => (DateTime)x.Created_On);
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
        /// This returns the latest Updated_On in the agreed date format, or an empty string when
        /// there are no calls or on error.
        /// </summary>
        public string GetIgniteCallsMaxUpdatedDate()
        {
            try
            {
                lock (anc)
                {
                    if (anc.Count > 0)
                    {
                        var result = anc.Max(x => (DateTime)x.Updated_On);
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
        /// This returns the latest UpdatedOn across ant, or an empty string when it is empty.
        /// </summary>
        public string GetIgniteHitListMaxUpdatedDate()
        {
            try
            {
                lock (ant)
                {
                    if (ant.Count > 0)
                    {
                        var result = ant.Max(x => (DateTime)x.UpdatedOn);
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
        /// This returns the latest CreatedOn across ant, or an empty string when it is empty.
        /// </summary>
        public string GetIgniteHitListMaxCreatedDate()
        {
            try
            {
                lock (ant)
                {
                    if (ant.Count > 0)
                    {
                        var result = ant.Max(x => (DateTime)x.CreatedOn);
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
        /// This returns the latest HLAlertDate across anu, or an empty string when it is empty.
        /// </summary>
        public string GetIgniteHitListAlertMaxDate()
        {
            try
            {
                lock (anu)
                {
                    if (anu.Count > 0)
                    {
                        var result = anu.Max(x => (DateTime)x.HLAlertDate);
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
        /// This returns the latest CAlertDate across ann, or an empty string when it is empty.
        /// </summary>
        public string GetIgniteCallAlertMaxDate()
        {
            try
            {
                lock (ann)
                {
                    if (ann.Count > 0)
                    {
                        var result = ann.Max(x => (DateTime)x.CAlertDate);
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
        /// This returns a pair: the zone-detail maximum first, then the trade-detail maximum.
        /// Either value is an empty string when no rows exist.
        /// </summary>
        public Tuple<string, string> GetIgniteDSMaxDate()
        {
            try
            {
                DateTime? ts = null;
                DateTime? tslog = null;
                lock (anc)
                {
                    if (anc.Count > 0)
                    {
                        for (int i = 0; i < anc.Count; i++)
                        {
                            if (anc[i].DSZoneDetail != null)
                            {
                                if (anc[i].DSZoneDetail.Count > 0)
                                {
                                    // The first call with zone rows seeds ts from Created_DT.
                                    // Later calls compare their Updated_DT maximum against it.
                                    if (ts == null)
                                        ts = anc[i].DSZoneDetail.Max(x => (DateTime)x.Created_DT);
                                    else
                                    {
                                        var max = anc[i].DSZoneDetail.Max(x => (DateTime)x.Updated_DT);
                                        if (max > ts)
                                            ts = max;
                                    }
                                }
                            }
                            if (anc[i].TradeDetail != null)
                            {
                                if (anc[i].TradeDetail.Count > 0)
                                {
                                    // The first call with trade rows seeds tslog from Update_DT.
                                    // Later calls compare their Updated_On maximum against it.
                                    if (tslog == null)
                                        tslog = anc[i].TradeDetail.Max(x => (DateTime)x.Update_DT);
                                    else
                                    {
                                        var max = anc[i].TradeDetail.Max(x => (DateTime)x.Updated_On);
                                        if (max > tslog)
                                            tslog = max;
                                    }
                                }
                            }
                        }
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
        /// The first call with detail rows seeds ts from CreatedOn. Later ones compare their
        /// UpdatedOn maximum. The result is an empty string when no call has detail rows.
        /// </summary>
        public string GetIgniteHitListDetailMaxDate()
        {
            try
            {
                DateTime? ts = null;
                lock (ant)
                {
                    if (ant.Count > 0)
                    {
                        for (int i = 0; i < ant.Count; i++)
                        {
                            if (ant[i].HitListDetail != null)
                            {
                                if (ant[i].HitListDetail.Count > 0)
                                {
                                    if (ts == null)
                                        ts = ant[i].HitListDetail.Max(x => (DateTime)x.CreatedOn);
                                    else
                                    {
                                        var max = ant[i].HitListDetail.Max(x => (DateTime)x.UpdatedOn);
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
        /// Only active entries are returned, each as a shallow copy in a new list. On error,
        /// whatever was collected so far is returned.
        /// </summary>
        public List<IgniteOddEnhancer> GetIgniteOddEnhancer()
        {
            List<IgniteOddEnhancer> lstIOE = new List<IgniteOddEnhancer>();
            try
            {
                lock (anl)
                {
                    for (int i = 0; i < anl.Count; i++)
                    {
                        if (anl[i].IsActive)
                        {
                            lstIOE.Add(anl[i].ShallowCopy());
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
        /// Only active entries are returned, each as a shallow copy. On error, the partial list is
        /// returned.
        /// </summary>
        public List<IgniteOddEnhancer> GetXltOddEnhancer()
        {
            List<IgniteOddEnhancer> lstXOE = new List<IgniteOddEnhancer>();
            try
            {
                lock (anm)
                {
                    for (int i = 0; i < anm.Count; i++)
                    {
                        if (anm[i].IsActive)
                        {
                            lstXOE.Add(anm[i].ShallowCopy());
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
        /// This returns the held collection itself. The lock covers only the return.
        /// </summary>
        public ObservableCollection<IgPerCallSmmry> GetIgnitePerCallSmmry()
        {
            try
            {
                lock (anq)
                {
                    return anq;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("Igbo - GetIgnitePerCallSmmry:" + err.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// This resets aod to keys 1 and 2, both true. Clearing before Add is needed because Add
        /// throws on a key that already exists.
        /// </summary>
        public void AdddToSyncDictionary()
        {
            try
            {
                if (aod == null)
                {
                    aod = new Dictionary<int, bool> { { 1, true }, { 2, true } };
                }
                else
                {
                    aod.Clear();
                    aod.Add(1, true);
                    aod.Add(2, true);
                }
            }
            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("AdddToSyncDictionary:" + err.StackTrace);
            }
        }


        public void AddIgniteCalls(List<IgniteCall> lstIgcNewCall, bool isDeltaDownload)
        {
            try
            {
                int igniteTradeLogId = 0;
                // igniteTradeLogId is set only when the batch holds exactly one distinct Call_Id.
                // For example, ids 5,5 give 5, while ids 5,7 leave it at 0.
                var lstDistCallIds = (from crNew in lstIgcNewCall select (int)crNew.Call_Id).Distinct().ToList();
                if (lstDistCallIds.Count == 1)
                    igniteTradeLogId = lstDistCallIds[0];

                List<int> lstcallid = new List<int>();

                lock (anc)
                {
                    for (int i = 0; i < lstIgcNewCall.Count; i++)
                    {
                        // Each incoming call either replaces the stored call with the same Call_Id
                        // or is inserted as a new one.
                        var igcUpdation = anc.FirstOrDefault(igct => igct.Call_Id == lstIgcNewCall[i].Call_Id);
                        if (igcUpdation == null)
                        {
                            // A new call picks up any zone rows buffered in amy for its Call_Id.
                            // They are removed afterwards so the same rows are never attached to
                            // it twice.
                            lock (amy)
                            {
                                if (amy.Any(x => x.Call_Id == lstIgcNewCall[i].Call_Id))
                                {
                                    lstIgcNewCall[i].DSZoneDetail.AddRange(amy.Where(x => x.Call_Id == lstIgcNewCall[i].Call_Id));
                                    amy.RemoveAll(x => x.Call_Id == lstIgcNewCall[i].Call_Id);
                                }
                            }
                            // The same applies to trade rows buffered in amz for this Call_Id.
                            lock (amz)
                            {
                                if (amz.Any(x => x.Call_Id == lstIgcNewCall[i].Call_Id))
                                {
                                    lstIgcNewCall[i].TradeDetail.AddRange(amz.Where(x => x.Call_Id == lstIgcNewCall[i].Call_Id));
                                    amz.RemoveAll(x => x.Call_Id == lstIgcNewCall[i].Call_Id);
                                }
                            }

                            anc.Insert(lstIgcNewCall[i]);
                            // lstcallid holds each Call_Id once, even when the batch repeats an
                            // id.
                            if (!lstcallid.Contains(lstIgcNewCall[i].Call_Id))
                                lstcallid.Add(lstIgcNewCall[i].Call_Id);
                            continue;
                        }

                        // The incoming object does not arrive with the stored history. The
                        // existing zone and trade rows are appended after its own rows so nothing
                        // downloaded earlier is lost.
                        lstIgcNewCall[i].DSZoneDetail.AddRange(igcUpdation.DSZoneDetail.AsEnumerable());
                        lstIgcNewCall[i].TradeDetail.AddRange(igcUpdation.TradeDetail.AsEnumerable());

                        // The call is replaced at the same index, so its position in the
                        // collection is kept.
                        anc.ReplaceAt(anc.IndexOf(igcUpdation), lstIgcNewCall[i]);

                        // The update listener is raised only for replaced calls, never for newly
                        // inserted ones.
                        if (amt != null)
                            amt.InvokeIgniteCallUpdate(lstIgcNewCall[i].Call_Id, lstIgcNewCall[i].Updated_On, lstIgcNewCall[i].Professional_Call.ToString());

                        if (!lstcallid.Contains(lstIgcNewCall[i].Call_Id))
                            lstcallid.Add(lstIgcNewCall[i].Call_Id);
                    }
                }

                // The listener is told about every inserted or replaced id after the anc lock has
                // been released.
                if (amq != null)
                    amq.InvokeNotifyDownloadCompleted(lstcallid, 1, igniteTradeLogId);

                if (amv != null)
                {
                    Constants.eAccessModule moduleMemo;
                    // This picks the call with the newest Updated_On. Because the comparison is
                    // greater-or-equal, a tie goes to the later item in the list. An empty list
                    // throws here and ends in the catch, after the download notification above has
                    // already run.
                    var maxCall = lstIgcNewCall[0];
                    foreach (var btcall in lstIgcNewCall)
                    {
                        if (DateUtils.DateGreaterThanEqualTo(btcall.Updated_On, maxCall.Updated_On))
                            maxCall = btcall;
                    }
                    // Call_Category must match the name of an eAccessModule member, or Enum.Parse
                    // throws.
                    moduleMemo = (Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), maxCall.Call_Category.ToString());

                    if (IsValidateCall(moduleMemo))
                        amv.InvokeIgniteCallPopupInitiate(maxCall.Scrip_Code, maxCall.Call_Type, maxCall.Call_Id, moduleMemo);
                }

                if (isDeltaDownload)
                {
                    // This relies on aod having been filled by AdddToSyncDictionary before a delta
                    // download.
                    if (aod.ContainsKey(1))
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
        /// An update for a Call_Id that is not held is dropped silently. A held call is replaced in
        /// place and keeps its zone and trade history.
        /// </summary>
        public void AddIgniteCallsAutoUpdation(IgniteCall igcUpdation)
        {
            try
            {
                lock (anc)
                {
                    var igccur = anc.FirstOrDefault(x => x.Call_Id == igcUpdation.Call_Id);

                    if (igccur == null)
                        return;

                    // The stored history is appended to the update so the replacement keeps
                    // earlier rows.
                    igcUpdation.DSZoneDetail.AddRange(igccur.DSZoneDetail.AsEnumerable());
                    igcUpdation.TradeDetail.AddRange(igccur.TradeDetail.AsEnumerable());

                    anc.ReplaceAt(anc.IndexOf(igccur), igcUpdation);
                }
            }

            catch (Exception err)
            {
                GeneralEvents.ObjEventLog.WriteLog("AddIgniteCallsAutoUpdation:" + err.StackTrace);
            }
        }
    }
}
