/*
 * Queries and small changes over the shared in-memory stores of IgniteBusinessObjects: ignite
 * calls, hit lists, call and hit-list alerts, and the Ignite and XLT call performance lists. Most
 * methods lock the collection they touch and filter it with LINQ. They return either a fresh List
 * snapshot or the live collection itself. On an exception nearly all of them log it through
 * GeneralEvents and return null, 0 or nothing. The single-call lookups build a detached IgniteCall
 * through Clone and CloneDSZone, and the performance setters replace a whole list before raising
 * callPerformanceDownloadCompleted with the module the data belongs to.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        #region Functions
        //Added function to get ignite call by scrip name
        public List<IgniteCall> GetIgniteCallScripNameWise(string scripName, string exchange = "NA", string chartType = "NA", string timeFrame = "NA")
        {
            // Matches all four keys by exact string equality. Omitted arguments default to "NA",
            // so a call with only scripName returns just the calls whose Exchange, ChartType and
            // TimeFrame are stored as "NA". The list is built while igniteCalls is locked, so
            // later changes to the store do not change it. On an exception the error is logged and
            // null is returned instead of an empty list.
            try
            {
                lock (igniteCalls)
                {
                    return igniteCalls.Where(x => x.ScripName == scripName && x.Exchange == exchange && x.ChartType == chartType && x.TimeFrame == timeFrame).ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallScripNameWise() : ", ex);
                return null;
            }
        }

        public List<IgniteHitList> GetIgniteHLScripNameWise(string scripName, string exchange = "NA", string chartType = "NA")
        {
            // Same three-key match as the call lookup above, but over hitList and without a time
            // frame; the omitted arguments again match only entries stored as "NA".
            try
            {
                lock (hitList)
                {
                    return hitList.Where(x => x.ScripName == scripName && x.Exchange == exchange && x.ChartType == chartType).ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteHLScripNameWise() : ", ex);
                return null;
            }
        }

        public List<IgniteCall> GetIgniteCallbyID(int igniteCallID)
        {
            // Returns every call carrying that id as a new list; an id with no match gives an
            // empty list, not null.
            try
            {
                return igniteCalls.Where(x => x.IgniteCallID == igniteCallID).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallbyID() : ", ex);
                return null;
            }
        }

        public List<IgniteHitList> GetIgniteHLbyID(int igniteHLID)
        {
            try
            {
                // Same id filter over hitList, taken under the hitList lock; no match gives an
                // empty list.
                lock (hitList)
                {
                    return hitList.Where(x => x.HitListID == igniteHLID).ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteHLbyID()", ex);
                return null;
            }
        }

        //Added function to get ignite call by ID for Settings 
        public List<IgniteDSZoneDetail> GetIgniteCallDSZoneById(int igniteCallId)
        {
            // When no call has the id, FirstOrDefault yields null and reading LstIgniteDSDetail
            // throws. The catch turns that into a logged error and a null result, so callers must
            // treat null as "not found". The returned list is new, but its zones are not passed
            // through CloneDSZone as they are in the single-call lookups.
            try
            {
                lock (igniteCalls)
                {
                    return igniteCalls.FirstOrDefault(x => x.IgniteCallID == igniteCallId).LstIgniteDSDetail.ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallScripNameWise() : ", ex);
                return null;
            }
        }
        #endregion

        //Added function to get ignite call Trade Type wise
        public IgniteCall GetIgniteCallTradeWise(string scripName, int tradeTypeId, int moduleId, string exchange = "NA")
        {
            // Finds the first call matching scrip, exchange, trade type and module (chart type and
            // time frame are not checked). It returns a detached copy built while igniteCalls is
            // locked: Clone copies the scalar fields, each zone is rebuilt by CloneDSZone, and the
            // trade log entries are appended as they are. Returns null when nothing matches or on
            // an error.
            try
            {
                // This placeholder is replaced by the Clone result whenever a match exists, and it
                // is never returned when there is none.
                IgniteCall callDetail = new IgniteCall();
                IgniteCall call = null;
                lock (igniteCalls)
                {
                    call = igniteCalls.FirstOrDefault(x => x.ScripName == scripName && x.Exchange == exchange 
                                                             && x.TradeID == tradeTypeId && x.ModuleID == moduleId);
                    if (call != null)
                    {
                        callDetail = Clone(call);
                        List<IgniteDSZoneDetail> dsZoneModifyObject = new List<IgniteDSZoneDetail>();

						// The Count check only skips an empty loop; with zero zones the copy
						// simply receives an empty range.
						if (call.LstIgniteDSDetail.Count > 0) 
						{
							foreach(var obj in call.LstIgniteDSDetail)
								dsZoneModifyObject.Add (CloneDSZone (obj));
						}

                        // Clone does not copy the two child lists, so they are filled here.
                        // AddRange needs the lists on the object from Clone to exist; if they do
                        // not, the exception is caught and the method returns null.
                        callDetail.LstIgniteDSDetail.AddRange(dsZoneModifyObject);
                        callDetail.LstTradeLog.AddRange(call.LstTradeLog);
                        return callDetail;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallScripNameWise() : ", ex);
                return null;
            }
        }

        //Added function to get ignite call Trade Type wise
        public List<IgniteCallTemp> GetIgniteCallTradeWise(int tradeTypeId, int moduleId)
        {
            try
            {
                lock (igniteCalls)
                {
                    // Filters by trade type and module, orders by CreatedDate with the newest
                    // first, and projects each call into a flat IgniteCallTemp. ChartType,
                    // TimeFrame, ModuleID and the zone list are not carried over, and LstTradeLog
                    // is assigned from the source rather than rebuilt. The projection and ToList
                    // both run inside the lock, so the result is complete before igniteCalls can
                    // change.
                    return igniteCalls.Where(x => x.TradeID == tradeTypeId && x.ModuleID == moduleId).OrderByDescending(y => y.CreatedDate).Select(x => new IgniteCallTemp()
                        {                           
                            LongShort = x.LongShort,
                            ShortLong = x.ShortLong,
                            EntryPrice = x.EntryPrice,
                            ModifyTargetPrice = x.ModifyTargetPrice,
                            StopLoss = x.StopLoss,
                            DDSLPrice = x.DDSLPrice,
                            IgniteCallID = x.IgniteCallID,
                            ChannelType = x.ChannelType,
                            TransactionType = x.TransactionType,
                            TradeID = x.TradeID,
                            Product = x.Product,
                            ScripName = x.ScripName,
                            Exchange = x.Exchange,
                            ScripType = x.ScripType,
                            CreatedBy = x.CreatedBy,
                            CreatedDate = x.CreatedDate,
                            CallOpenPriceSuggested = x.CallOpenPriceSuggested,
                            TargetOne = x.TargetOne,
                            AlertFlag = x.AlertFlag,
                            BuyingPositionSize = x.BuyingPositionSize,
                            SellingPositionSize = x.SellingPositionSize,
                            ModifiedOn = x.ModifiedOn,
                            ClosedPrice = x.ClosedPrice,
                            Quantity = x.Quantity,
                            PML = x.PML,
                            GraphQty = x.GraphQty,
                            PendingQty = x.PendingQty,
                            ClosedQty = x.ClosedQty,
                            IsDeleted = x.IsDeleted,
                            TerminalId = x.TerminalId,
                            ParentId = x.ParentId,
                            LstTradeLog = x.LstTradeLog
                        }).ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallTradeWise()", ex);
                return null;
            }
        }

        /// <summary>
        /// Copies the scalar properties field by field. LstIgniteDSDetail and LstTradeLog are left
        /// to the caller, which is why both single-call lookups fill them afterwards. A property
        /// added to IgniteCall must also be added here, or it will be missing from every copy. On
        /// an error this logs the stack trace and returns null.
        /// </summary>
        private IgniteCall Clone(IgniteCall obj)
        {
            try
            {
                IgniteCall objectReturn = new IgniteCall();
                objectReturn.AlertFlag = obj.AlertFlag;
                objectReturn.BuyingPositionSize = obj.BuyingPositionSize;
                objectReturn.CallOpenPriceSuggested = obj.CallOpenPriceSuggested;
                objectReturn.ChannelType = obj.ChannelType;
                objectReturn.ChartType = obj.ChartType;
                objectReturn.ClosedPrice = obj.ClosedPrice;
                objectReturn.ClosedQty = obj.ClosedQty;
                objectReturn.CreatedBy = obj.CreatedBy;
                objectReturn.CreatedDate = obj.CreatedDate;
                objectReturn.DDSLPrice = obj.DDSLPrice;
                objectReturn.EntryPrice = obj.EntryPrice;
                objectReturn.Exchange = obj.Exchange;
                objectReturn.GraphQty = obj.GraphQty;
                objectReturn.IgniteCallID = obj.IgniteCallID;
                objectReturn.IsDeleted = obj.IsDeleted;
                objectReturn.LongShort = obj.LongShort;
                objectReturn.ModifiedOn = obj.ModifiedOn;
                objectReturn.ModifyTargetPrice = obj.ModifyTargetPrice;
                objectReturn.ModuleID = obj.ModuleID;
                objectReturn.ParentId = obj.ParentId;
                objectReturn.PendingQty = obj.PendingQty;
                objectReturn.PML = obj.PML;
                objectReturn.Product = obj.Product;
                objectReturn.Quantity = obj.Quantity;
                objectReturn.ScripName = obj.ScripName;
                objectReturn.ScripType = obj.ScripType;
                objectReturn.SellingPositionSize = obj.SellingPositionSize;
                objectReturn.ShortLong = obj.ShortLong;
                objectReturn.StopLoss = obj.StopLoss;
                objectReturn.TargetOne = obj.TargetOne;
                objectReturn.TerminalId = obj.TerminalId;
                objectReturn.TimeFrame = obj.TimeFrame;
                objectReturn.TradeID = obj.TradeID;
                objectReturn.TransactionType = obj.TransactionType;

                return objectReturn;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public List<IgniteCall> GetIgniteCalls()
        {
            try
            {
                // Enumerating under the lock keeps any writer that takes the same lock from
                // changing igniteCalls mid-copy. The list is new, but its items are the stored
                // IgniteCall objects themselves.
                lock (igniteCalls)
                {
                    //returns a copy of the collection rather than the reference
                    return igniteCalls.ToList();

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public int GetIgniteCallsCount()
        {
            try
            {
                lock (igniteCalls)
                {
                    // A result of 0 also comes back on an error, so 0 alone does not tell an empty
                    // store from a failure.
                    return igniteCalls.Count();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return 0;
            }
        }

        public ObservableCollectionEx<IgniteCall> GetIgniteCallslst()
        {
            try
            {
                // The lock is held only while the reference is read, so the caller gets the live
                // collection. Anything the caller enumerates or changes through it happens outside
                // this lock.
                lock (igniteCalls)
                {
                    return igniteCalls;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public ObservableCollectionEx<IgniteHitList> GetIgniteHLlst()
        {
            try
            {
                // Returns the live hitList, not a snapshot; as with the call list, the lock covers
                // only reading the reference.
                lock (hitList)
                {
                    return hitList;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public int GetIgHLlstCount()
        {
            try
            {
                // Counts hitList under its lock; 0 is also the result on an error.
                lock (hitList)
                {
                    return hitList.Count();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return 0;
            }
        }

        public List<IgniteTradeLog> GetIgniteCallTradeLogsById(int igniteCallId)
        {
            try
            {
                lock (igniteCalls)
                {
                    // A missing id makes FirstOrDefault return null, and the property read throws;
                    // the catch logs it and returns null. A found call with no logs gives an empty
                    // list.
                    return igniteCalls.FirstOrDefault(x => x.IgniteCallID == igniteCallId).LstTradeLog.ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallTradeLogsById() : ", ex);
                return null;
            }
        }

        public IgniteCall GetIgniteCallById(int callId)
        {
            try
            {
                // Builds the same detached copy as the trade-wise lookup, but is keyed only by
                // IgniteCallID. Scalar fields go through Clone, zones through CloneDSZone, and
                // trade log entries are appended as they are. Returns null when the id is not
                // found.
                IgniteCall callDetail = new IgniteCall();
                IgniteCall call = null;

                call = igniteCalls.FirstOrDefault(x => x.IgniteCallID == callId);
                if (call != null)
                {
                    callDetail = Clone(call);

                    List<IgniteDSZoneDetail> dsZoneModifyObject = new List<IgniteDSZoneDetail>();
                    if (call.LstIgniteDSDetail.Count > 0)
                    {
                        foreach (var callObj in call.LstIgniteDSDetail)
                            dsZoneModifyObject.Add(CloneDSZone(callObj));
                    }

                    callDetail.LstIgniteDSDetail.AddRange(dsZoneModifyObject);
                    callDetail.LstTradeLog.AddRange(call.LstTradeLog);
                    return callDetail;
                }
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error IgniteBusinessObjects.GetIgniteCallById()", ex);
                return null;
            }
        }

        #region "Ignite Call Alerts"

        public List<CIgniteCallAlert> IgniteCallAlerts()
        {
            try
            {
                // Hands back the live alert list itself; the caller's later reads and writes are
                // not covered by this lock.
                lock (callAlerts)
                {
                    return callAlerts;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public CIgniteCallAlert IgniteCallAlertsbyCallID(int igniteCallID)
        {
            try
            {
                lock (callAlerts)
                {
                    // Returns the first alert whose IgcCallID matches, or null when there is none.
                    return callAlerts.FirstOrDefault(x => x.IgcCallID == igniteCallID);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public CIgniteHLAlert IgniteHLAlertsbyCallID(int igniteHitID)
        {
            try
            {
                lock (hlAlerts)
                {
                    // Looks the hit-list alert up by IgcHitListID; returns null when no alert has
                    // that id.
                    return hlAlerts.FirstOrDefault(x => x.IgcHitListID == igniteHitID);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }       

        public void AddIgniteCallAlert(CIgniteCallAlert igniteCallAlert)
        {
            try
            {
                // Upserts by IgcCallID. An existing alert is replaced at its index, which keeps
                // its position in the list; otherwise the new alert is appended. The lookup locks
                // callAlerts again on the same thread, which Monitor allows because it is
                // re-entrant. If several alerts share the id, only the first is replaced.
                lock (callAlerts)
                {
                    CIgniteCallAlert alert = IgniteCallAlertsbyCallID(igniteCallAlert.IgcCallID);
                    if (alert != null)
                    {
                        int index = callAlerts.IndexOf(alert);
                        callAlerts[index] = igniteCallAlert;
                    }
                    else
                    {
                        callAlerts.Add(igniteCallAlert);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(String.Format("Error IgniteBusinessObjects.AddIgniteCallAlert() : "), ex);
            }
        }

        public void AddIgniteHLAlert(CIgniteHLAlert igniteHLAlert)
        {
            try
            {
                // Same upsert for hit-list alerts, keyed by IgcHitListID, using the re-entrant
                // lock on hlAlerts in the same way.
                lock (hlAlerts)
                {
                    CIgniteHLAlert alert = IgniteHLAlertsbyCallID(igniteHLAlert.IgcHitListID);
                    if (alert != null)
                    {
                        int index = hlAlerts.IndexOf(alert);
                        hlAlerts[index] = igniteHLAlert;
                    }
                    else
                    {
                        hlAlerts.Add(igniteHLAlert);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(String.Format("Error IgniteBusinessObjects.AddIgniteHLAlert() : "), ex);
            }
        }


        public void RemoveIgniteCallAlert(int IgcCallID)
        {
            try
            {
                // Drops every alert with that id, duplicates included; an unknown id leaves the
                // list unchanged.
                lock (callAlerts)
                {
                    callAlerts.RemoveAll(igniA => igniA.IgcCallID == IgcCallID);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(String.Format("Error IgniteBusinessObjects.RemoveIgniteCallAlert() : "), ex);
            }
        }

        public void RemoveIgniteHLAlert(int alertId)
        {
            try
            {
                // Drops every hit-list alert whose IgcHitListID equals alertId; an unknown id
                // changes nothing.
                lock (hlAlerts)
                {
                    hlAlerts.RemoveAll(igniA => igniA.IgcHitListID == alertId);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(String.Format("Error IgniteBusinessObjects.RemoveIgniteCallAlert() : "), ex);
            }
        }

        #endregion

        #region Ignite Call Performance
        public void AddIgniteCallPerformance(List<IgniteCallPerformanceVM> lstData)
        {
            try
            {
                // Clears and refills under the lock, so a reader that takes the same lock never
                // sees a half-built list. An empty lstData leaves the list empty.
                lock (callPerformances)
                {
                    callPerformances.Clear();
                    callPerformances.AddRange(lstData);
                }

                // The event is raised after the lock is released, so a handler that reads the list
                // back can take the lock without waiting. The module value tells handlers which of
                // the two performance lists was replaced.
                if (callPerformanceDownloadCompleted != null)
                    callPerformanceDownloadCompleted(Constants.eAccessModule.Ignite);
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(String.Format("Error Function IgniteBusinessObjects.AddIgniteCallPerformance() : "), ex);
            }
        }

        #endregion Ignite Call Performance

        #region "XLT"

        public void AddXLTCallPerformance(List<IgniteCallPerformanceVM> lstData)
        {
            try
            {
                // Replaces the XLT list wholesale under its own lock, exactly as the Ignite
                // performance setter does.
                lock (otherCallPerformances)
                {
                    otherCallPerformances.Clear();
                    otherCallPerformances.AddRange(lstData);
                }
                // Raises the same event as the Ignite list; handlers tell the two apart by
                // eAccessModule.XLT.
                if (callPerformanceDownloadCompleted != null)
                    callPerformanceDownloadCompleted(Constants.eAccessModule.XLT);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error AddXLTCallPerformance : ", ex);
            }
        }

        public void AddXLTCallLog(List<XltCallLogs> lstData)
        {
            try
            {
                // The logs are forwarded only when at least one has a nonzero XltCallID. The whole
                // list is passed on, including entries with id 0. An empty list raises nothing.
                if (lstData.Any(l => l.XltCallID != 0))
                    RaiseOnXltCallLog(lstData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error Function IgniteBusinessObjects.AddXLTCallLog() : ", ex);
            }
        }
        #endregion

        public ObservableCollection<IgniteCallPerformanceVM> GetIgniteCallPerformanceCalls()
        {
            try
            {
                lock (callPerformances)
                {
                    // Returns the live Ignite performance collection that AddIgniteCallPerformance
                    // clears and refills in place.
                    return callPerformances;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public ObservableCollection<IgniteCallPerformanceVM> GetXltCallPerformanceCalls()
        {
            try
            {
                lock (otherCallPerformances)
                {
                    // Returns the live XLT performance collection that AddXLTCallPerformance
                    // clears and refills in place.
                    return otherCallPerformances;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        /// <summary>
        /// The call performance screen's summary rows, which it looks up by summaryId. Nothing adds any
        /// rows.
        /// </summary>
        public ObservableCollection<IgPerCallSmmry> PerfSummaryList { get; } = new ObservableCollection<IgPerCallSmmry>();

        public string GetScripNameByCallId(int callId)
        {
            // Looks the call up in the XLT performance list, not in igniteCalls. With no matching
            // call, FirstOrDefault gives null and reading ScripName throws, so the result is null
            // rather than the empty string set below.
            try
            {
                string ScripName = string.Empty;
                lock (otherCallPerformances)
                {
                    ScripName = otherCallPerformances.Where(callPerformanceObj => callPerformanceObj.IgniteCallID == callId).FirstOrDefault().ScripName;
                }
                return ScripName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }


        public string GetTradeTypeByCallId(int callId)
        {
            // Uses the same XLT performance lookup, then turns the stored TradeID into its name
            // through GetIgniteTradeTypebyID while the lock is still held. A missing call id gives
            // null, not an empty string.
            try
            {
                string TradeType = string.Empty;
                int tradeTypeId = 0;
                lock (otherCallPerformances)
                {
                    tradeTypeId = otherCallPerformances.Where(callPerformanceObj => callPerformanceObj.IgniteCallID == callId).FirstOrDefault().TradeID;
                    TradeType = GetIgniteTradeTypebyID(tradeTypeId);
                }
                return TradeType;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }

        public List<IgniteHitList> GetIgniteHitList()
        {
            try
            {
                // Returns a new list of the stored hit-list objects, taken under the hitList lock.
                lock (hitList)
                {
                    return hitList.ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, Utility.ExStackTrace(ex));
                return null;
            }
        }
    
        /// <summary>A copy of a zone, through the row form its constructor reads and ToString writes.</summary>
        private IgniteDSZoneDetail CloneDSZone(IgniteDSZoneDetail zone)
        {
            // The copy is rebuilt from text, so it holds only what ToString writes and the
            // constructor reads back. A zone field handled on one side but not the other is lost
            // or misplaced in every copy the single-call lookups make.
            return new IgniteDSZoneDetail(zone.ToString().Split('|'));
        }
    }
}
