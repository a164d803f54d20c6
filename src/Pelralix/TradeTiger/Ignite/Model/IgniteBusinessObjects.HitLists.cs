/*
 * Keeps the in-memory hit lists, their detail rows and the call and alert lists in step with
 * server download batches, and answers lookups against them. Each collection is guarded by locking
 * the list object itself. Where locks are nested, hitList is taken first, then hitListDetails or
 * hlAlerts. Detail rows that arrive before their parent are parked in hitListDetails, and
 * AddIgniteHitList copies them into the parent's LstHitListDetail when the parent is inserted.
 * After a batch, the writers raise hitListDownloadCompleted with an IgnHitListAction code and may
 * raise the popup and level-update callbacks; most methods log any exception and return false or
 * null.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        #region Public Methods


        #region IgniteAlert public methods

        /// <summary>
        /// Reports whether any call alert has IgcCallID equal to the given id. The scan runs under
        /// the callAlerts lock, so writers that also lock it cannot change the list mid-scan. An
        /// exception is logged and reported as false, so a caller cannot tell a failure from "no
        /// alert set".
        /// </summary>
        public bool IsIgniteCallAlertSet(int igAlertId)
        {
            try
            {
                lock (this.callAlerts)
                {
                    return this.callAlerts.Any(alert => alert.IgcCallID == igAlertId);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Ignite Alert List Init Error", ex);
                return false;
            }
        }

        /// <summary>
        /// Same check as IsIgniteCallAlertSet, but against hlAlerts, matching IgcHitListID under
        /// that list's lock; errors also come back as false.
        /// </summary>
        public bool IsIgniteHitListAlertSet(int igAlertId)
        {
            try
            {
                lock (this.hlAlerts)
                {
                    return this.hlAlerts.Any(alert => alert.IgcHitListID == igAlertId);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Ignite HL Alert List Init Error", ex);
                return false;
            }
        }

        #endregion

        #region Call methods


        /// <summary>
        /// Works in two steps: it collects the TradeIDs of calls on this exchange and scrip that
        /// the given module should see, then joins those ids to callTradeTypes by TradeTypeID. The
        /// two locks are taken one after the other, not nested, so the two lists are read at
        /// slightly different moments. When no call matches, or on error, it returns null rather
        /// than an empty list, so callers must check for null.
        /// </summary>
        public List<IgniteCallTradeType> GetAllTradeTypeIgniteCall(string exchange, string scripName, int moduleId)
        {
            try
            {
                byte[] tradeTypeIds = null;

                lock (this.igniteCalls)
                {
                    // A call qualifies when exchange and scrip match and any one of these holds:
                    // ShowInHotCall is set; it belongs to the asking module, that module is not
                    // HotCall, and it is not a Pop alert whose ModuleID equals
                    // Popup_Flag_Unsigned; HotCall is asking and the call is a non-Pop Cockpit
                    // call; or it is a Pop alert with ModuleID equal to Popup_Flag_Unsigned. For
                    // example, a non-Pop Cockpit call with ShowInHotCall false is still returned
                    // when moduleId is HotCall.
                    tradeTypeIds = this.igniteCalls
                                         .Where(call => call.Exchange == exchange && call.ScripName == scripName
                                                        && (call.ShowInHotCall || (call.ModuleID == moduleId && call.ModuleID != (int)eAccessModule.HotCall
                                                            && !(call.AlertStatusTypeCode == (byte)IgniteAlertType.Pop && (call.ModuleID == (byte)IgniteAlertType.Popup_Flag_Unsigned))) || (moduleId == (int)eAccessModule.HotCall && call.ModuleID == (int)eAccessModule.Cockpit && call.AlertStatusTypeCode != (byte)IgniteAlertType.Pop)
                                                            || (call.AlertStatusTypeCode == (byte)IgniteAlertType.Pop && call.ModuleID == (byte)IgniteAlertType.Popup_Flag_Unsigned)))
                                         .Select(call => call.TradeID).ToArray();
                }

                if (tradeTypeIds.Length > 0)
                {
                    lock (this.callTradeTypes)
                    {
                        // Join yields one pair per match, so a trade type whose id appears in
                        // several calls is returned once for each of them; for example, ids [3, 3]
                        // and one type with TradeTypeID 3 give two entries. Pairs are dropped when
                        // the id is 0, when the alert type is PostSignal, or when the type is
                        // ReSignal with a PreAlert alert type.
                        return this.callTradeTypes.Join(tradeTypeIds, call => call.TradeTypeID, tradeId => (int)tradeId, (call, tradeTypeId) => new { CIgniteCallTrade = call, TradeTypeId = tradeTypeId })
                                                     .Where(result => result.TradeTypeId != 0 && result.CIgniteCallTrade.AlertTypeId != (byte)IgniteHitListAlertType.PostSignal && !(result.CIgniteCallTrade.TradeTypeID == (int)eTradeType.ReSignal && result.CIgniteCallTrade.AlertTypeId == (byte)IgniteHitListAlertType.PreAlert))
                                                     .Select(result => result.CIgniteCallTrade).ToList();
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get all trade type ignite call error", ex);
                return null;
            }
        }

        #endregion

        #region HL Methods

        /// <summary>
        /// Hit-list version of GetAllTradeTypeIgniteCall. Any hit list on the exchange and scrip
        /// counts, with no module rule. It returns null when nothing matches or on error.
        /// </summary>
        public List<IgniteHitListTradeType> GetAllTradeTypeIgniteHitList(string exchange, string scripName)
        {
            try
            {
                byte[] tradeTypeIds = null;
                lock (this.hitList)
                {
                    tradeTypeIds = this.hitList.Where(hitList => hitList.Exchange == exchange && hitList.ScripName == scripName).Select(hitList => hitList.TradeID).ToArray();
                }

                if (tradeTypeIds.Length > 0)
                {
                    lock (this.hitListTradeTypes)
                    {
                        // The filter drops id 0 and ReSignal pre-alerts. Unlike the call version,
                        // it keeps PostSignal types. As with any Join, a trade type is repeated
                        // once per matching hit list.
                        return this.hitListTradeTypes.Join(tradeTypeIds, hitList => hitList.TradeTypeID, tradeId => (int)tradeId, (hitList, tradeTypeId) => new { IgniteHitListTradeType = hitList, TradeTypeId = tradeTypeId })
                                                   .Where(result => result.TradeTypeId != 0 && !(result.IgniteHitListTradeType.TradeTypeID == (int)eTradeType.ReSignal && result.IgniteHitListTradeType.AlertTypeId == (byte)IgniteHitListAlertType.PreAlert)).Select(result => result.IgniteHitListTradeType).ToList();
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get all trade type ignite hit list error", ex);
                return null;
            }
        }

        #endregion
        #endregion

        #region public methods

        /// <summary>
        /// Parses with the invariant culture, so the result does not depend on the machine's
        /// regional settings. A null string gives DateTime.MinValue. An unparseable string throws
        /// FormatException, which is not caught here.
        /// </summary>
        public DateTime GetDateTime(string actualData)
        {
            return Convert.ToDateTime(actualData, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Applies one download batch under the hitList lock. A row flagged Inserted is added, or
        /// it replaces the entry with the same HitListID. A row with any other flag removes the
        /// matching entry. The completion event, the popup and, for delta downloads, a subscription
        /// refresh follow after the lock is released.
        /// </summary>
        public void AddIgniteHitList(List<IgniteHitList> lstNewHL, bool isDeltaDownload)
        {
            try
            {
                lock (this.hitList)
                {
                    for (int count = 0; count < lstNewHL.Count; count++)
                    {
                        // Only Inserted rows take this branch; Updated and Deleted rows both go to
                        // the removal branch below.
                        if (lstNewHL[count].UpdateFlag == (byte)DataItemAction.Inserted)
                        {
                            IgniteHitList igniteHitList = this.hitList.FirstOrDefault(hitList => hitList.HitListID == lstNewHL[count].HitListID);

                            // For a new id, detail rows parked earlier in hitListDetails under
                            // this id are copied into the incoming row's LstHitListDetail before
                            // it is stored. hitListDetails is locked inside the hitList lock,
                            // keeping the hitList-first order.
                            if (igniteHitList == null)
                            {
                                lock (this.hitListDetails)
                                {
                                    if (this.hitListDetails.Any(details => details.IhlHitListID == lstNewHL[count].HitListID))
                                    {
                                        lstNewHL[count].LstHitListDetail.AddRange(this.hitListDetails.Where(hitList => hitList.IhlHitListID == lstNewHL[count].HitListID));
                                        int index = this.hitListDetails.FindIndex(hitList => hitList.IhlHitListID == lstNewHL[count].HitListID);
                                    }
                                }
                                this.hitList.Add(lstNewHL[count]);
                            }
                            else
                            {
                                // For a known id, the incoming row takes over the stored row's
                                // detail rows and its position in the list, so neither is lost by
                                // the replacement. Only this replace path raises
                                // igniteLevelUpdate, with the TradeID, the InitDateTime and the
                                // flag as text.
                                lstNewHL[count].LstHitListDetail.AddRange(igniteHitList.LstHitListDetail);
                                this.hitList[this.hitList.IndexOf(igniteHitList)] = lstNewHL[count];
                                if (igniteLevelUpdate != null)
                                {
                                    igniteLevelUpdate(lstNewHL[count].TradeID, lstNewHL[count].InitDateTime, lstNewHL[count].UpdateFlag.ToString());
                                }
                            }
                        }
                        else
                        {
                            // Removes the first entry with the row's HitListID; a row whose id is
                            // not loaded is ignored.
                            IgniteHitList delHitList = this.hitList.FirstOrDefault(call => call.HitListID == lstNewHL[count].HitListID);

                            if (delHitList != null)
                            {
                                bool isRemove = this.hitList.Remove(delHitList);

                                int ind = this.hlAlerts.FindIndex(alerts => alerts.IgcHitListID == delHitList.HitListID);

                                int detailIndex = this.hitListDetails.FindIndex(IgnDetail => IgnDetail.IhlHitListID == delHitList.HitListID);
                            }
                        }
                    }
                }
                // Raised outside the lock with the whole batch, including removed rows, and action
                // UpdateHitList (1).
                if (hitListDownloadCompleted != null)
                {
                    hitListDownloadCompleted(lstNewHL, null, (int)IgnHitListAction.UpdateHitList);
                }
                if (igniteHLPopupInitiate != null)
                {
                    // Only the batch's last row can start a popup. It does so only while its id is
                    // still in the list after the batch, so a last row that was removed starts
                    // nothing, and only when the user has Ignite access.
                    var lastIndex = lstNewHL.Count - 1;
                    if (this.hitList.Any(hl => hl.HitListID == lstNewHL[lastIndex].HitListID))
                    {
                        if (UserInfo.HasModuleAccess(eAccessModule.Ignite))
                        {
                            igniteHLPopupInitiate(lstNewHL[lastIndex].Exchange, lstNewHL[lastIndex].ScripName, lstNewHL[lastIndex].HitListID);
                        }
                    }
                }

                // On a delta download, key 2 is cleared from enabledStates and one exchange
                // subscription status refresh is broadcast. Later delta batches find the key gone
                // and skip this.
                if (isDeltaDownload && enabledStates.ContainsKey(2))
                {
                    bool isRemoved = enabledStates.Remove(2);
                    GeneralEvents.OnExchangeData(GeneralEvents.Reference, TradeRequestTranCode.ExchangeSubscriptionStatusRefresh, null, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Add Ignite Hit List Error", ex);
            }
        }

        /// <summary>
        /// Merges detail rows under the hitList lock. A row whose parent hit list is not loaded yet
        /// is parked in hitListDetails, where AddIgniteHitList picks it up. Otherwise the row is
        /// added to the parent's LstHitListDetail, or it replaces the parent's row with the same
        /// DetailID. The parent ids seen are gathered for the completion event.
        /// </summary>
        public void AddIgniteHLDetail(List<IgniteHitListDetail> lstHLDetail)
        {
            try
            {
                var _lstHitListId = new List<int>();
                lock (this.hitList)
                {
                    for (int count = 0; count < lstHLDetail.Count; count++)
                    {
                        IgniteHitList ignHitList = this.hitList.FirstOrDefault(hitList => hitList.HitListID == lstHLDetail[count].IhlHitListID);

                        if (ignHitList == null)
                        {
                            lock (this.hitListDetails)
                            {
                                this.hitListDetails.Add(lstHLDetail[count]);
                            }
                        }
                        else
                        {
                            // A replaced detail keeps its position in the parent's list. Only
                            // replacement raises igniteLevelUpdate, passing the hit list id, the
                            // detail's update time and the parent's UpdateFlag as text.
                            IgniteHitListDetail details = ignHitList.LstHitListDetail.FirstOrDefault(hitList => hitList.DetailID == lstHLDetail[count].DetailID);
                            if (details == null)
                            {
                                ignHitList.LstHitListDetail.Add(lstHLDetail[count]);
                            }
                            else
                            {
                                ignHitList.LstHitListDetail[ignHitList.LstHitListDetail.IndexOf(details)] = lstHLDetail[count];
                                if (igniteLevelUpdate != null)
                                {
                                    igniteLevelUpdate(lstHLDetail[count].IhlHitListID, lstHLDetail[count].IghdUpdateDateTime, ignHitList.UpdateFlag.ToString());
                                }
                            }
                        }

                        // Each parent id is recorded once, in first-seen order, including ids of
                        // rows that were only parked. For example, rows for ids 7, 7 and 9 give
                        // [7, 9].
                        if (!_lstHitListId.Contains(lstHLDetail[count].IhlHitListID))
                        {
                            _lstHitListId.Add(lstHLDetail[count].IhlHitListID);
                        }
                    }
                }
                if (hitListDownloadCompleted != null)
                {
                    // Raised with no hit list rows, only the id list, and action
                    // UpdateHitListDetail (2).
                    hitListDownloadCompleted(null, _lstHitListId, (int)IgnHitListAction.UpdateHitListDetail);
                }
                if (igniteHLPopupInitiate != null)
                {
                    var lastIndex = lstHLDetail.Count - 1;
                    // The popup follows the batch's last detail row. If that row's parent hit list
                    // is not loaded, the method returns here and no popup is raised.
                    var hitList = this.hitList.FirstOrDefault(hl => hl.HitListID == lstHLDetail[lastIndex].IhlHitListID);
                    if (hitList == null)
                    {
                        return;
                    }
                    if (UserInfo.HasModuleAccess(eAccessModule.Ignite))
                    {
                        igniteHLPopupInitiate(null, null, lstHLDetail[lastIndex].IhlHitListID);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Add Ignite Hit List Detail Error", ex);
            }
        }

        /// <summary>
        /// Finds the first entry with this scrip and TradeID and returns a copy. The copy holds
        /// only the fields PopulateIgHitList copies, plus copies of each detail row, so the caller
        /// can change it without touching the stored entry. The lookup and copy run under the
        /// hitList lock; null means no match or an error.
        /// </summary>
        public IgniteHitList GetIgniteHitListTradeWise(string scripName, int tradeTypeId, string exchange = "NA")
        {
            try
            {
                // This default instance is replaced by the copy on a match; on no match, null is
                // returned instead.
                var ignHitList = new IgniteHitList();

                IgniteHitList relevantHitList = null;

                lock (this.hitList)
                {
                    relevantHitList = this.hitList.Where(hitList => hitList.ScripName == scripName
                                                                                && hitList.TradeID == tradeTypeId).FirstOrDefault();

                    if (relevantHitList != null)
                    {
                        ignHitList = this.PopulateIgHitList(relevantHitList);
                        List<IgniteHitListDetail> lstIgnHitListDetails = new List<IgniteHitListDetail>();

                        if (relevantHitList.LstHitListDetail.Count > 0)
                        {
                            foreach (IgniteHitListDetail element in relevantHitList.LstHitListDetail)
                            {
                                var hitListDetails = this.PopulatePopulateIgnHitListDetail(element);
                                lstIgnHitListDetails.Add(hitListDetails);
                            }
                        }
                        // If PopulateIgHitList returned null, this line throws; the outer catch
                        // then logs the error and returns null.
                        ignHitList.LstHitListDetail.AddRange(lstIgnHitListDetails);
                        return ignHitList;
                    }
                    else
                        return null;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get Ignite Hit List Trade wise Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Builds a new IgniteHitList from selected fields of the source. The copied fields are
        /// ids, update flag, serial number, times, scrip and exchange fields, status, and the five
        /// user-depth values. Values that have Update methods are set through them. Any exception
        /// is logged and gives null.
        /// </summary>
        private IgniteHitList PopulateIgHitList(IgniteHitList igHitListData)
        {
            try
            {
                IgniteHitList hitList = new IgniteHitList();
                hitList.TradeID = igHitListData.TradeID;
                hitList.UpdateFlag = igHitListData.UpdateFlag;
                hitList.UpdateSerialNo(igHitListData.SerialNo);
                hitList.InitDateTime = igHitListData.InitDateTime;
                hitList.UpdDateTime = igHitListData.UpdDateTime;
                hitList.HitListID = igHitListData.HitListID;
                hitList.ScripCode = igHitListData.ScripCode;
                hitList.ExchangeSegment = igHitListData.ExchangeSegment;
                hitList.ScripName = igHitListData.ScripName;
                hitList.ExchangeCode = igHitListData.ExchangeCode;
                hitList.Exchange = igHitListData.Exchange;
                hitList.StatusID = igHitListData.StatusID;
                hitList.UpdateUserDepthInitial(igHitListData.UserDepthInitial);
                hitList.UpdateUserDepthTarget(igHitListData.UserDepthTarget);
                hitList.UpdateUserDepthPost(igHitListData.UserDepthPost);
                hitList.UpdateUserDepthStopLoss(igHitListData.UserDepthStopLoss);
                hitList.UpdateUserDepthExit(igHitListData.UserDepthExit);
                return hitList;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Populating Ignite Hit List ", ex);
                return null;
            }
        }

        /// <summary>
        /// Builds a new IgniteHitListDetail from the source's ids, scrip and exchange fields,
        /// remark, trade type, status, user-depth values and update time. Most values are set
        /// through the detail's Update methods, and an error gives null.
        /// </summary>
        private IgniteHitListDetail PopulatePopulateIgnHitListDetail(IgniteHitListDetail igHitListDetailData)
        {
            try
            {
                IgniteHitListDetail hitListDetail = new IgniteHitListDetail();
                hitListDetail.DetailID = igHitListDetailData.DetailID;
                hitListDetail.IhlHitListID = igHitListDetailData.IhlHitListID;
                hitListDetail.UpdateScripCode(igHitListDetailData.ScripCode);
                hitListDetail.UpdateLatestRemark(igHitListDetailData.LatestRemark);
                hitListDetail.UpdateExchangeCode(igHitListDetailData.ExchangeCode);
                hitListDetail.UpdateExchange(igHitListDetailData.Exchange);
                hitListDetail.UpdateScripName(igHitListDetailData.ScripName);
                hitListDetail.UpdateExchangeSegmentCode(igHitListDetailData.ExchangeSegmentCode);
                hitListDetail.UpdateTradeTypeId(igHitListDetailData.TradeTypeId);
                hitListDetail.UpdateStatus(igHitListDetailData.Status);
                hitListDetail.UpdateUserDepthInitial(igHitListDetailData.UserDepthInitial);
                hitListDetail.UpdateUserDepthTarget(igHitListDetailData.UserDepthTarget);
                hitListDetail.UpdateUserDepthStopLoss(igHitListDetailData.UserDepthStopLoss);
                hitListDetail.UpdateUserDepthExit(igHitListDetailData.UserDepthExit);
                hitListDetail.IghdUpdateDateTime = igHitListDetailData.IghdUpdateDateTime;
                hitListDetail.UpdateUserDepthPost(igHitListDetailData.UserDepthPost);
                return hitListDetail;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Populating Ignite Hit List Detail", ex);
                return null;
            }
        }

        /// <summary>
        /// Copies a DS zone detail's id, call id, scrip and market, remark, flag, creation and
        /// update times, and status into a new instance. An error is logged and gives null.
        /// </summary>
        private IgniteDSZoneDetail PopulateIgniteDSZoneDetail(IgniteDSZoneDetail igHitListDetailData)
        {
            try
            {
                IgniteDSZoneDetail igniteDSZoneDetail = new IgniteDSZoneDetail();

                igniteDSZoneDetail.ZoneDetailId = igHitListDetailData.ZoneDetailId;
                igniteDSZoneDetail.IgniteCallID = igHitListDetailData.IgniteCallID;
                igniteDSZoneDetail.UpdateScripCode(igHitListDetailData.ScripCode);
                igniteDSZoneDetail.UpdateExchangeMarket(igHitListDetailData.ExchangeMarket);
                igniteDSZoneDetail.UpdateRemark(igHitListDetailData.Remark);
                igniteDSZoneDetail.UpdateFlag = igHitListDetailData.UpdateFlag;
                igniteDSZoneDetail.UpdateCreationDateTime(igHitListDetailData.CreationDateTime);
                igniteDSZoneDetail.ZoneUpdateDatetime = igHitListDetailData.ZoneUpdateDatetime;
                igniteDSZoneDetail.UpdateStatus(igHitListDetailData.Status);

                return igniteDSZoneDetail;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Populating Ignite Hit List Detail", ex);
                return null;
            }
        }

        /// <summary>
        /// Matches on HitListID and builds the same copy as GetIgniteHitListTradeWise. It returns
        /// null when no entry has that id.
        /// </summary>
        public IgniteHitList GetIgniteHitListById(int hitListId)
        {
            try
            {
                var ignHitList = new IgniteHitList();

                IgniteHitList relevantHitList = null;

                relevantHitList = this.hitList.Where(hitList => hitList.HitListID == hitListId).FirstOrDefault();

                if (relevantHitList != null)
                {
                    ignHitList = this.PopulateIgHitList(relevantHitList);
                    List<IgniteHitListDetail> lstIgnHitListDetails = new List<IgniteHitListDetail>();

                    if (relevantHitList.LstHitListDetail.Count > 0)
                    {
                        foreach (IgniteHitListDetail element in relevantHitList.LstHitListDetail)
                        {
                            var hitListDetails = this.PopulatePopulateIgnHitListDetail(element);
                            lstIgnHitListDetails.Add(hitListDetails);
                        }
                    }
                    ignHitList.LstHitListDetail.AddRange(lstIgnHitListDetails);
                    return ignHitList;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get Ignite Hit List Id wise Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the stored entry itself, not a copy, so any change the caller makes is seen by
        /// every other reader of the list. It returns null when the id is not loaded.
        /// </summary>
        public IgniteHitList GetIgniteDSZoneById(int hitListId)
        {
            try
            {
                IgniteHitList relevantHitList = null;

                relevantHitList = this.hitList.Where(hitList => hitList.HitListID == hitListId).FirstOrDefault();

                if (relevantHitList != null)
                {
                    return relevantHitList;
                }
                else
                    return null;

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get Ignite Hit List Id wise Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns a new list holding the stored detail objects. When no entry has the id,
        /// FirstOrDefault gives null and the member access throws; that exception is logged and
        /// null is returned.
        /// </summary>
        public List<IgniteHitListDetail> GetIgniteHitListDetailById(int hitListId)
        {
            try
            {
                lock (this.hitList)
                {
                    return this.hitList.Where(hitList => hitList.HitListID == hitListId).FirstOrDefault().LstHitListDetail.ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get Ignite Hit List Detail Id wise Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Projects every entry with this TradeID into an IgniteCallTemp, newest InitDateTime
        /// first. Some fields are renamed: ResSupplyLevel becomes Level, Remarks becomes
        /// LatestRemark, CMP becomes Ltp, TradeType becomes TradeLevel, and AlertTypeId becomes
        /// HitListListAlertTypeId. The result is an empty list when nothing matches.
        /// </summary>
        public List<IgniteCallTemp> GetIgniteHtiListTradeWise(int tradeTypeId)
        {
            try
            {
                lock (this.hitList)
                {
                    return this.hitList.Where(hitList => hitList.TradeID == tradeTypeId).OrderByDescending(igCall => igCall.InitDateTime).Select(tmp => new IgniteCallTemp
                    {
                        HitListID = tmp.HitListID,
                        Level = tmp.ResSupplyLevel,
                        StopLoss = tmp.StopLoss,
                        UserDepthLossValueRS = tmp.UserDepthLossValueRS,
                        UserDepthLossValuePT = tmp.UserDepthLossValuePT,
                        LatestRemark = tmp.Remarks,
                        ShowInHotCall = tmp.ShowInHotCall,
                        ScripName = tmp.ScripName,
                        Exchange = tmp.Exchange,
                        ExchangeCode = tmp.ExchangeCode,
                        ExchangeSegment = tmp.ExchangeSegment,
                        Ltp = tmp.CMP,
                        TradeID = tmp.TradeID,
                        TradeLevel = tmp.TradeType,
                        Stock_ETFValue = tmp.Stock_ETFValue,
                        DSBuyRange_H = tmp.DSBuyRange_H,
                        DSBuyRange_L = tmp.DSBuyRange_L,
                        DSSellRange_L = tmp.DSSellRange_L,
                        DSSellRange_H = tmp.DSSellRange_H,
                        HitListListAlertTypeId = tmp.AlertTypeId
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Get Ignite Hit List Detail Id wise Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Removes each loaded entry whose incoming row is flagged Deleted; rows with other flags,
        /// or with ids not loaded, change nothing. It locks hitList, then hlAlerts. Afterwards,
        /// hitListDownloadCompleted gets the whole batch with action Remove (3).
        /// </summary>
        public void UpdateHitList(List<IgniteHitList> lstNewHL)
        {
            try
            {
                lock (this.hitList)
                {
                    lock (this.hlAlerts)
                    {
                        for (int count = 0; count < lstNewHL.Count; count++)
                        {
                            IgniteHitList igniteHitList = this.hitList.FirstOrDefault(hitList => hitList.HitListID == lstNewHL[count].HitListID);
                            if (igniteHitList != null)
                            {
                                if (lstNewHL[count].UpdateFlag == (byte)DataItemAction.Deleted)
                                {
                                    // IndexOf finds the exact object located above, so only the
                                    // first entry with this id is removed.
                                    this.hitList.RemoveAt(this.hitList.IndexOf(igniteHitList));

                                    int alertIndex = this.hlAlerts.FindIndex(puAlert => puAlert.IgcHitListID == lstNewHL[count].HitListID);
                                }
                            }
                        }
                    }
                }
                if (hitListDownloadCompleted != null)
                {
                    hitListDownloadCompleted(lstNewHL, null, (int)IgnHitListAction.Remove);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Ignite UpdateHitList Error", ex);
            }
        }

        #endregion
    }


    /// <summary>A row's update flag as the server sends it: inserted, updated or deleted.</summary>
    public enum DataItemAction : byte { Inserted = 1, Updated = 2, Deleted = 3 }

    /// <summary>What a hit list download asks IgniteHitsVM.LoadHLData to do (its update flag: 0 reload, 1 upsert the rows, 2 upsert the ids, 3 remove the rows).</summary>
    public enum IgnHitListAction { Load = 0, UpdateHitList = 1, UpdateHitListDetail = 2, Remove = 3 }
}
