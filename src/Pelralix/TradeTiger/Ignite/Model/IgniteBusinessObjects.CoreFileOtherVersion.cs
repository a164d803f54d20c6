/*
 * Merges incoming Ignite call data into the in-memory collections of IgniteBusinessObjects, and
 * saves those collections to per-client core files and loads them back. Zone details and trade
 * logs are matched to their parent IgniteCall by IgniteCallID and either inserted or replaced by
 * their own id; items whose call is not loaded yet are parked in dsZoneDetails or tradeLogs.
 * Alerts are upserted the same way, and a popup may be raised for the affected call afterwards.
 * DeserializeFile loads every collection and sets Constants.IgniteSceDown; SerializeFile writes
 * only while that flag is set and then clears it, so each load allows one save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using Pelralix.TradeTiger.Ignite.ViewModel;
using System.Collections.Specialized;


namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        #region "Functions"

        /// <summary>
        /// Holds the igniteCalls lock for the whole merge. For each detail, finds its call; if
        /// found, replaces the entry with the same ZoneDetailId or appends a new one. The popup
        /// step runs after the lock is released.
        /// </summary>
        public void AddIgniteZone(List<IgniteDSZoneDetail> lstIgcZoneDetail)
        { 
            try
            {
                lock (igniteCalls)
                {
                    for (int i = 0; i < lstIgcZoneDetail.Count; i++)
                    {
                        var igcCall = igniteCalls.FirstOrDefault(x => x.IgniteCallID == lstIgcZoneDetail[i].IgniteCallID);

                        if (igcCall == null)
                        {
                            // Locks are always taken in the order igniteCalls then dsZoneDetails.
                            // Any other path that takes both must use the same order.
                            lock (dsZoneDetails)
                            {
                                 dsZoneDetails.Add(lstIgcZoneDetail[i]);
                                // Leaves only the inner lock, not the outer one, and moves on to
                                // the next detail.
                                continue;
                            }
                        }

                        var lstIgcZone = igcCall.LstIgniteDSDetail.FirstOrDefault(y => y.ZoneDetailId == lstIgcZoneDetail[i].ZoneDetailId);

                        if (lstIgcZone == null)
                        {
                            igcCall.LstIgniteDSDetail.Add(lstIgcZoneDetail[i]);
                        }
                        else
                        {
                            // Replaces the existing entry at its own index, so its position in the
                            // list is kept.
                            igcCall.LstIgniteDSDetail.UpdateObj(igcCall.LstIgniteDSDetail.Obj(lstIgcZone), lstIgcZoneDetail[i]);

                            // Fires only on a replacement, passing the call id, the zone's update
                            // time and the call's module id as a string.
                            if (igniteCallUpdate != null)
                                igniteCallUpdate(lstIgcZoneDetail[i].IgniteCallID, lstIgcZoneDetail[i].ZoneUpdateDatetime, igcCall.ModuleID.ToString());

                        }
                    }
                }

                // With no popup handler, the merge is all the method does.
                if (igniteCallPopUpInitiate == null) return;
                // An empty list throws here once a handler is set, and the catch below logs it.
                // The loop keeps the detail with the latest ZoneUpdateDatetime. Because the
                // comparison is strict, ties keep the earlier one: for times 10:00, 10:05, 10:05
                // the second entry wins.
                var igcDSZoneDetail = lstIgcZoneDetail[0];

                foreach (IgniteDSZoneDetail temIgcDSZoneDetail in lstIgcZoneDetail)
                {
                    if (temIgcDSZoneDetail.ZoneUpdateDatetime > igcDSZoneDetail.ZoneUpdateDatetime)
                        igcDSZoneDetail = temIgcDSZoneDetail;
                }

                var igniteCall = igniteCalls.FirstOrDefault(x => x.IgniteCallID == igcDSZoneDetail.IgniteCallID);
                if (igniteCall == null) return;

                // Converts the numeric call id to text and parses it back as an eAccessModule.
                // Enum.Parse accepts a number string, so id 3 yields the enum value whose number
                // is 3.
                var eAccModule = (Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), igniteCall.IgniteCallID.ToString());

                if (!IsPopupRestricted(eAccModule))
                {
                    igniteCallPopUpInitiate(null, null, igcDSZoneDetail.IgniteCallID, eAccModule);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Binding Zone Data : ", ex);
            }

        }

        /// <summary>
        /// Appends without a lock and without matching ids, so duplicate ids can pile up in
        /// dsZoneDetails.
        /// </summary>
        public void AddIgniteZoneToTemp(List<IgniteDSZoneDetail> lstIgcZoneDetail)
        {
            try
            {
                dsZoneDetails.AddRange(lstIgcZoneDetail);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Collecting Zone Data : ", ex);
            }

        }

        /// <summary>
        /// Upsert keyed on IgcCallID. A new id is appended; a known id has its stored alert
        /// replaced in place.
        /// </summary>
        public void AddIgniteCallAlert(List<CIgniteCallAlert> lstNew)
        {
            try
            {
                lock (callAlerts)
                {
                    for (int i = 0; i < lstNew.Count; i++)
                    {
                        var ITAlert = callAlerts.FirstOrDefault(x => x.IgcCallID == lstNew[i].IgcCallID);

                        if (ITAlert == null)
                        {
                            callAlerts.Add(lstNew[i]);
                            continue;
                        }

                        // Obj returns the index of the instance just found in callAlerts. That
                        // index stays valid because the lock keeps the list unchanged in between.
                        callAlerts.UpdateObj(callAlerts.Obj(ITAlert), lstNew[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Binding Alert Data : ", ex);
            }
        }

        /// <summary>
        /// Same upsert as the call alerts, keyed on IgcHitListID and guarded by the hlAlerts lock.
        /// </summary>
        public void AddIgniteHitListAlert(List<CIgniteHLAlert> lstNew)
        {
            try
            {
                lock (hlAlerts)
                {
                    for (int i = 0; i < lstNew.Count; i++)
                    {
                        var ITAlert = hlAlerts.FirstOrDefault(x => x.IgcHitListID == lstNew[i].IgcHitListID);

                        if (ITAlert == null)
                        {
                            hlAlerts.Add(lstNew[i]);
                            continue;
                        }

                        hlAlerts.UpdateObj(hlAlerts.Obj(ITAlert), lstNew[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Binding Alert Data : ", ex);
            }
        }


        /// <summary>
        /// Same merge as AddIgniteZone, keyed on LogDetailId, with one difference: replacing an
        /// existing log raises no update event.
        /// </summary>
        public void AddIgniteTradeLog(List<IgniteTradeLog> lstIgcTradeLog)
        {
            try
            {
                lock (igniteCalls)
                {
                    for (int i = 0; i < lstIgcTradeLog.Count; i++)
                    {
                        IgniteCall igcCall = igniteCalls.FirstOrDefault(x => x.IgniteCallID == lstIgcTradeLog[i].IgniteCallID);

                        if (igcCall == null)
                        {
                            // Lock order is igniteCalls then tradeLogs, as for zone details.
                            lock (tradeLogs)
                            {
                                tradeLogs.Add(lstIgcTradeLog[i]);
                                continue;
                            }
                        }

                        IgniteTradeLog IgnieTradelog = igcCall.LstTradeLog.FirstOrDefault(x => (x.LogDetailId == lstIgcTradeLog[i].LogDetailId) );

                        if (IgnieTradelog == null)
                        {
                            igcCall.LstTradeLog.Add(lstIgcTradeLog[i]);
                        }
                        else
                        {
                            igcCall.LstTradeLog.UpdateObj(igcCall.LstTradeLog.Obj(IgnieTradelog), lstIgcTradeLog[i]);
                        }
                    }

                }

                if (igniteCallPopUpInitiate == null) return;
                // The popup is driven by the last log in the batch, not the latest by time. For
                // ids [4, 9] it checks call 9. An empty list throws here and is logged.
                IgniteTradeLog igcLastTradeLog = lstIgcTradeLog[lstIgcTradeLog.Count - 1];

                IgniteCall igniteCall = igniteCalls.FirstOrDefault(x => x.IgniteCallID == igcLastTradeLog.IgniteCallID);
                if (igniteCall == null) return;
                var eAccModule = (Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), igniteCall.IgniteCallID.ToString());

                if (!IsPopupRestricted(eAccModule))
                {
                    igniteCallPopUpInitiate(null, null, igcLastTradeLog.IgniteCallID, eAccModule);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("AddIgniteTradeLog : ", ex);
            }

        }

        public void AddIgniteTradeLogToTemp(List<IgniteTradeLog> lstIgcTradeLog)
        {
            try
            {
                tradeLogs.AddRange(lstIgcTradeLog);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("AddIgniteTradeLog : ", ex);
            }

        }

        /// <summary>
        /// Builds &lt;current dir&gt;\&lt;ClientId&gt;\&lt;call
        /// file&gt;_&lt;LoginID&gt;.&lt;CoreNameExtn&gt;. It proceeds only if the encrypted sibling
        /// with EncryptedCoreNameExtn exists, asks IOLib to decrypt it, and then reads the plain
        /// file if that file is now present.
        /// </summary>
        private void LoadCoreFile()
        {
            try
            {
                string filePath = Directory.GetCurrentDirectory() + "\\" + Constants.ClientId.Trim() + "\\" + Constants.DeserializeIgniteCallFileName + "_" + Convert.ToString(Constants.LoginID).Trim() + "." + Constants.CoreNameExtn;

                // The Replace swaps every occurrence of "."+CoreNameExtn, so the encrypted name
                // differs only in its extension.
                if (!File.Exists(filePath.Replace("." + Constants.CoreNameExtn, "." + Constants.EncryptedCoreNameExtn))) return;

                bool flag = IOLib.CheckForDecryptFilesMR4(IOLib.GetDecryptPassword(), IOLib.GetFileNameWithExe(filePath) + "." + Constants.EncryptedCoreNameExtn, Path.GetDirectoryName(filePath), string.Empty, "DE");

                if (File.Exists(filePath))
                {
                    using (Stream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var lstIgniteCall = (ObservableCollectionEx<IgniteCall>)new BinaryFormatter().Deserialize(stream);
                        // Builds a fresh collection rather than adding to the old one, so any
                        // calls already held are dropped.
                        igniteCalls = new ObservableCollectionEx<IgniteCall>();
                        igniteCalls.AddRange(lstIgniteCall);
                        stream.Close();
                        // The decrypted plain file is removed once its contents are in memory.
                        File.Delete(filePath);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.LogErrorMessage("LoadCoreFile ArgumentNullException : ", ex);
            }
            catch (SecurityException ex)
            {
                GeneralEvents.Reference.LogErrorMessage("LoadCoreFile SecurityException : ", ex);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("LoadCoreFile : ", ex);
            }
        }

        /// <summary>
        /// ClearAll runs first, so any file that is missing or fails to read leaves its collection
        /// empty. Only the high-low alerts are read from the per-login file; the rest come from the
        /// all-users path.
        /// </summary>
        public bool DeserializeFile()
        {
            try
            {
                ClearAll();
                DeSerialize(Constants.DeserializeIgniteCallFileName, ref igniteCalls, false);
                DeSerialize(Constants.DeserializeIgniteHLAlertFileName, ref hlAlerts, true);
                DeSerialize(Constants.DeserializeIgniteHitListFileName, ref hitList, false);
                DeSerialize(Constants.DeserializeIgniteCallTradeTypeFileName, ref callTradeTypes, false);
                DeSerialize(Constants.DeserializeIgniteHitListTradeTypeFileName, ref hitListTradeTypes, false);

                // Handlers are attached after the hitList file is read, because DeSerialize may
                // replace the hitList instance through its ref argument. Handlers attached earlier
                // would stay on the discarded object. Both the changing and the changed
                // notifications go to the same handler.
                hitList.CollectionChanging += new NotifyCollectionChangedEventHandler(hitLists_CollectionChanged);
                hitList.CollectionChanged += new NotifyCollectionChangedEventHandler(hitLists_CollectionChanged);

                DeSerialize(Constants.DeserializeIgniteOddLotEnh, ref oddEnhancers, false);
                DeSerialize(Constants.DeserializeIgniteOddLotBoardEnh, ref otherOddEnhancers, false);
                bool subscribed = IgniteQuoteEvents.Reference.SubscribeEvents();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("DeserializeFile : ", ex);
                return false;
            }

            // Set only on success; SerializeFile checks this flag before it writes anything.
            Constants.IgniteSceDown = true;

            return true;
        }
        #endregion


        /// <summary>
        /// Expects "mainType||sections". The sections are split on the characters of
        /// DollarSeperator[0], giving: [0] call trade types, [1] hit-list trade types, [2] and [3]
        /// event URLs, [4] odd-lot enhancers and an optional [5] board enhancers. Fewer than five
        /// sections throws and is logged.
        /// </summary>
        public void AddIgniteCoredata(string data)
        {
            try
            {
                var dataArr = data.Split(new string[] { "||" }, 2, StringSplitOptions.None);
                string mainType = dataArr[0];
                string[] tradeTypeList = dataArr[1].Split(Constants.DollarSeperator[0].ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // All four collections are cleared before parsing. An exception part-way through
                // therefore leaves them holding only what was parsed up to that point.
                callTradeTypes.Clear();
                hitListTradeTypes.Clear();
                oddEnhancers.Clear();
                otherOddEnhancers.Clear();
                
                // "~~".ToCharArray() splits on each '~', and empty pieces are dropped, so "~~" and
                // "~" both separate rules.
                foreach (var igccRM in tradeTypeList[0].Split("~~".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    char c = '|';
                    // Each rule is "type|name|module". For "buy|Buy Call|3" this gives TradeType
                    // "BUY", Name "Buy Call" and ApplicableModule 3. Empty fields are removed, so
                    // a blank name would shift the module into its place.
                    string[] ruleArr = igccRM.Split(c.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    IgniteCallTradeType callTradeType = new IgniteCallTradeType();
                    callTradeType.TradeType = ruleArr[0].ToUpper();
                    callTradeType.Name = ruleArr[1];
                    callTradeType.ApplicableModule = ruleArr[2].ToLong();
                    // Every trade type from this message gets the same main type from the part
                    // before "||".
                    callTradeType.Maintype = mainType.ToInt();

                    callTradeTypes.Add(callTradeType);
                }

                foreach (var igchRM in tradeTypeList[1].Split("~~".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    char c = '|';
                    string[] ruleArr = igchRM.Split(c.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						
                    IgniteHitListTradeType hitListTradeType = new IgniteHitListTradeType();
                    hitListTradeType.TradeType = ruleArr[0].ToUpper();
                    hitListTradeType.Name = ruleArr[1];
                    hitListTradeType.ApplicableModule = ruleArr[2].ToLong();
                    hitListTradeType.Maintype = mainType.ToInt();

                    hitListTradeTypes.Add(hitListTradeType);
                }

                // Sections 2 and 3 are passed on as the two event URLs.
                var eventUrlArr = new string[] { tradeTypeList[2], tradeTypeList[3] };
                IgniteQuoteEvents.Reference.SetEventUrls(eventUrlArr);

                {
                    lock (callTradeTypes)
                    {
                        // Trade types are saved to the all-users files that DeserializeFile reads
                        // back.
                        Serialize(Constants.DeserializeIgniteCallTradeTypeFileName, callTradeTypes, false);
                    }
                    lock (hitListTradeTypes)
                    {
                        Serialize(Constants.DeserializeIgniteHitListTradeTypeFileName, hitListTradeTypes, false);
                    }

                    // Enhancers are comma-separated. Each is split on '|' with empty fields kept,
                    // because the positions matter.
                    foreach (var igcOLE in tradeTypeList[4].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var igcArr = igcOLE.Split(new char[] { '|' });
                        IgniteOddEnhancer itgOddEnh = new IgniteOddEnhancer();
                        itgOddEnh.CheckName = igcArr[0].Trim();
                        // Fields 1 and 2 are joined with a dot, for example "chk|10|50|1|2" gives
                        // Text "10.50", SqrOff 1 and Step 2. A blank field 1 gives an empty Text.
                        itgOddEnh.Text = string.IsNullOrWhiteSpace(igcArr[1].Trim()) ? "" : igcArr[1].Trim() + "." + igcArr[2].Trim();
                        itgOddEnh.SqrOff = igcArr[3].ToInt();
                        itgOddEnh.Step = igcArr[4].ToInt();
                        oddEnhancers.Add(itgOddEnh);
                    }

                    lock (oddEnhancers)
                    {
                        Serialize(Constants.DeserializeIgniteOddLotEnh, oddEnhancers, false);
                    }

                    // Board enhancers are optional. Without section 5, otherOddEnhancers stays
                    // cleared and its file is not rewritten.
                    if (tradeTypeList.Length > 5)
                    {
                        foreach (var igcOLE in tradeTypeList[5].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            var igcArr = igcOLE.Split(new char[] { '|' });
                            IgniteOddEnhancer itgOddEnh = new IgniteOddEnhancer();
                            itgOddEnh.CheckName = igcArr[0].Trim();
                            itgOddEnh.Text = string.IsNullOrWhiteSpace(igcArr[1].Trim()) ? "" : igcArr[1].Trim() + "." + igcArr[2].Trim();
                            itgOddEnh.SqrOff = igcArr[3].ToInt();
                            itgOddEnh.Step = igcArr[4].ToInt();
                            otherOddEnhancers.Add(itgOddEnh);
                        }
                        lock (otherOddEnhancers)
                        {
                            Serialize(Constants.DeserializeIgniteOddLotBoardEnh, otherOddEnhancers, false);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Adding Trade type to collection : ", ex);
            }

        }
        /// <summary>
        /// Always returns 0.
        /// </summary>
        public long GetRequestVersion()
        {
            return 0;
        }

        /// <summary>
        /// Serializes all opencalls & favourite calls ,other than that all core data are serialized
        /// </summary>
        /// <returns>true upon successful completion</returns>
        public bool SerializeFile()
        {
            try
            {
                // Writes only after a successful DeserializeFile, which sets this flag. Clearing
                // the flag afterwards turns repeated calls into no-ops until the next load.
                if(Constants.IgniteSceDown)
                {
                  List<int> commentList = null;
                  List<IgniteCall> closedCalls = null;
                  List<int> commentDic = null;
                  int commentSlipNo = 2;
                  lock (igniteCalls)
                  {
                      // Calls that are neither open nor favorite are pruned before saving, so the
                      // saved file holds only open or favorite calls.
                      closedCalls = igniteCalls.Where(x => !x.IsOpenCall && !x.IsFavorite).ToList<IgniteCall>();
                      commentDic = closedCalls.Select(x => x.IgniteCallID).Distinct().ToList<int>();
                      for (int i = 0; i < closedCalls.Count; i++)
                      {
                          // Each pass removes the first call with that id. This removes as many
                          // entries as there are matching closed calls.
                          igniteCalls.Remove(igniteCalls.FirstOrDefault(x => x.IgniteCallID == closedCalls[i].IgniteCallID));
                      }

                      foreach (var commentarry in commentDic)
                      {
                          // Collects the id once per closed call with that id. For closed ids 5,
                          // 5, 7 the event fires for 5 with [5, 5] and for 7 with [7], each with
                          // slip number 2.
                          commentList = closedCalls.Where(x => x.IgniteCallID == commentarry).Select(x => x.IgniteCallID).ToList<int>();

                          if (callWatchDownloadCompleted != null)
                              callWatchDownloadCompleted(commentList, commentSlipNo, commentarry);
                      }
                  }
                  lock (igniteCalls)
                  {
                      // Calls and the hit list go to all-users files; the high-low alerts go to
                      // the per-login file, matching the paths DeSerialize reads.
                      Serialize(Constants.DeserializeIgniteCallFileName, igniteCalls, false);
                  }
                  Serialize(Constants.DeserializeIgniteHLAlertFileName, hlAlerts, true);
                  lock (hitList)
                  {
                      Serialize(Constants.DeserializeIgniteHitListFileName, hitList, false);
                  }
                  Constants.IgniteSceDown = false;
                }
                return true;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("DeserializeFile : ", ex);
                // The flag is also cleared on failure, so a failed save is not retried until the
                // next load.
                Constants.IgniteSceDown = false;
                return false;
            }
        }

        /// <summary>
        /// Writes core data to the file DeSerialize reads (userwise or for all users).
        /// </summary>
        public void Serialize<T>(string fileName, T lstIgnite, bool isUserwise)
        {
            try
            {
                // Per-login files sit under the current directory with "_<LoginID>" appended;
                // shared files sit under AllUsersPath. For example, ClientId " C1 ", file "X" and
                // login 42 give <cwd>\C1\X_42.<ext>.
                string filePath = isUserwise
                    ? Directory.GetCurrentDirectory() + "\\" + Constants.ClientId.Trim() + "\\" + fileName + "_" + Convert.ToString(Constants.LoginID).Trim() + "." + Constants.CoreNameExtn
                    : Constants.AllUsersPath + "\\" + Constants.ClientId.Trim() + "\\" + fileName + "." + Constants.CoreNameExtn;
                Pelralix.TradeTiger.Global.Serializer.Serialize(lstIgnite, filePath);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("Serialize (fileName , List) : " + fileName + " : ", ex);
            }
        }

        /// <summary>
        /// It deserialize the file into core data
        /// </summary>
        /// <param name="fileName">name of the file</param>
        /// <param name="lstIgnite">The core collection</param>
        /// <param name="isUserwise">file format i.e userwise or all</param>
        public void DeSerialize<T>(string fileName, ref T lstIgnite, bool isUserwise)
        {
            try
            {
                string filePath = string.Empty;

                if (isUserwise)
                    filePath = Directory.GetCurrentDirectory() + "\\" + Constants.ClientId.Trim() + "\\" + fileName + "_" + Convert.ToString(Constants.LoginID).Trim() + "." + Constants.CoreNameExtn;
                else
                    filePath = Constants.AllUsersPath + "\\" + Constants.ClientId.Trim() + "\\" + fileName + "." + Constants.CoreNameExtn;

                // Reads only when the encrypted sibling exists and decryption reports success. On
                // any early return the ref argument keeps its current value.
                if (!File.Exists(filePath.Replace("." + Constants.CoreNameExtn, "." + Constants.EncryptedCoreNameExtn))) return;

                bool flag = IOLib.CheckForDecryptFilesMR4(IOLib.GetDecryptPassword(), IOLib.GetFileNameWithExe(filePath) + "." + Constants.EncryptedCoreNameExtn, Path.GetDirectoryName(filePath), string.Empty, "DE");
                if (!flag || !File.Exists(filePath)) return;

                // Replaces the caller's reference with a new instance, so handlers attached to the
                // old object no longer fire.
                lstIgnite = Pelralix.TradeTiger.Global.Serializer.Deserialize<T>(filePath);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("DeSerialize (fileName , ref List) : " + fileName + " : ", ex);
            }
        }
    }

    /// <summary>The position of an item in a list, and the item at a position replaced by a newer copy.</summary>
    public static class IgniteListExtensions
    {
        /// <summary>
        /// Returns the index IndexOf reports for the item, which is -1 when the item is not in the
        /// list.
        /// </summary>
        public static int Obj<T>(this IList<T> list, T item)
        {
            return list.IndexOf(item);
        }

        /// <summary>
        /// Sets the slot directly. An index of -1 or one past the end makes a List&lt;T&gt; throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static void UpdateObj<T>(this IList<T> list, int index, T item)
        {
            list[index] = item;
        }
    }
}
