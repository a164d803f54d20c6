using System;
using System.Collections.Generic;
using System.Linq;

using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global
{
    public class GenResearchDataHolder
    {
        private List<GenResearchData> lstResearchMasterData;

        private static GenResearchDataHolder static_GenResearchDataHolder = new GenResearchDataHolder();

        private GenResearchDataHolder()
        {
            lstResearchMasterData = new List<GenResearchData>();
        }

        public List<GenResearchData> LstResearchMasterData
        {
            get
            {
                return lstResearchMasterData;
            }
        }

        public static GenResearchDataHolder Reference
        {
            get
            {
                return static_GenResearchDataHolder;
            }
        }

        public void RemoveCall(string MasterResearchID)
        {
            try
            {
                List<GenResearchData> lstGenDataToRemove = null;
                // Matches are copied out under one lock and removed under a second, so a call
                // added between the two locks with the same ID stays in the list.
                lock (lstResearchMasterData)
                {
                    // Both sides are trimmed, so " R1" and "R1" name the same call. A null
                    // MasterResearchID, on the argument or on any entry, throws here and is only
                    // logged.
                    lstGenDataToRemove = lstResearchMasterData.Where(genData => genData.MasterResearchID.Trim().Equals(MasterResearchID.Trim())).ToList();
                }
                if(lstGenDataToRemove != null)
                {
                    lock (lstResearchMasterData)
                    {
                        foreach(GenResearchData genData in lstGenDataToRemove)
                        {
                            try
                            {
                                lstResearchMasterData.Remove(genData);
                            }
                            catch(Exception ex1)
                            {
                                GeneralEvents.Reference.AddLog(this, "[RemoveCall()][EXP:" + ex1.Message + " STK:" + ex1.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[RemoveCall()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Keeps only the calls whose master ID is in the given list and drops every other call.
        /// Passing an empty list removes all of them.
        /// </summary>
        public void SyncClosedCallsMasterData(List<string> lstResearchCallIds)
        {
            try
            {
                lock (lstResearchMasterData)
                {
                    int i = lstResearchMasterData.Count;
                    // Walks backwards so RemoveAt(i) never shifts an index that is still to be
                    // visited. With 5 entries, i runs 4, 3, 2, 1, 0.
                    while (--i >= 0)
                    {
                        // Unlike the other lookups, this match is exact and untrimmed, so an ID
                        // that differs only by spaces counts as closed and is removed. A null list
                        // throws and leaves the data unchanged.
                        if (!lstResearchCallIds.Any(e => e.Equals(lstResearchMasterData[i].MasterResearchID)))
                        {
                            lstResearchMasterData.RemoveAt(i);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[SyncClosedCallsMasterData()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        public void ClearResearchMaster()
        {
            try
            {
                lock (lstResearchMasterData)
                {
                    // The lock is taken on the old list and the field is then pointed at a new
                    // one. After this, other methods lock the new list, and code that took
                    // LstResearchMasterData earlier still holds the old list.
                    lstResearchMasterData = new List<GenResearchData>();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[ClearResearchMaster()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds a new call or replaces an existing one.
        /// </summary>
        public void AddToResearchMaster(GenResearchData objGenResData)
        {
            try
            {
                lock (lstResearchMasterData)
                {
                    // A call is the same call only when both its master ID and its unique ID match
                    // exactly, without trimming. A match is replaced in place, keeping its
                    // position in the list; anything else is added at the end.
                    GenResearchData genResDataFound = lstResearchMasterData.Where(genResData => genResData.MasterResearchID.Equals(objGenResData.MasterResearchID) && genResData.ResearchUniqueID.Equals(objGenResData.ResearchUniqueID)).FirstOrDefault();
                    if (genResDataFound == null)
                    {
                        lstResearchMasterData.Add(objGenResData);
                    }
                    else
                    {
                        int idx = -1;
                        idx = lstResearchMasterData.IndexOf(genResDataFound);
                        lstResearchMasterData[idx] = objGenResData;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[AddToResearchMaster()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets IsUpdated on every call with this master ID, compared after trimming. Nothing
        /// changes when there is no match.
        /// </summary>
        public void MarkResCallAsUpdated(string masterResearchID)
        {
            try
            {
                List<GenResearchData> lstResearchMasterDataToProcess = null;
                lock (lstResearchMasterData)
                {
                    lstResearchMasterDataToProcess = lstResearchMasterData.Where(genResData => genResData.MasterResearchID.Trim().Equals(masterResearchID.Trim())).ToList();
                }
                if (lstResearchMasterDataToProcess != null)
                {
                    lock (lstResearchMasterData)
                    {
                        foreach (GenResearchData genResData in lstResearchMasterDataToProcess)
                        {
                            // The copied items are the same objects as the ones in the list, so
                            // IndexOf finds them by reference. If one was removed between the two
                            // locks, idx is -1, the indexer throws, and the rest of the batch is
                            // left unmarked.
                            int idx = lstResearchMasterData.IndexOf(genResData);
                            lstResearchMasterData[idx].IsUpdated = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[MarkResCallAsUpdated()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Merges the saved calls for the logged-in client into memory, adding only those whose
        /// unique ID is not already held.
        /// </summary>
        public void DeserializeResearchMaster(string researchSubdirectory)
        {
            try
            {
                // This path is relative to the current working directory, while
                // DeletionOfOldFileForRefreshResearch builds its path under
                // GeneralMethods.GetBaseDir(). The two point to the same file only when those
                // directories are the same.
                string binFileToInflate = System.IO.Path.Combine(@"Data", researchSubdirectory.Trim(), Constants.LoginID.ToString().Trim(), @"ResearchMaster.bin");
                // The encrypted file sits next to the plain file and has the .Inflate name. The
                // plain .bin file is only a temporary file that is decrypted here.
                if (!System.IO.File.Exists(binFileToInflate.Replace(@"ResearchMaster.bin", @"ResearchMaster.Inflate")))
                {
                    return;
                }

                // The plain .bin file is written by this decryption step. It is read back below
                // and deleted after the merge.
                CusEncryption.GetEncryption().DecryptionSym(binFileToInflate.Replace(@"ResearchMaster.bin", @"ResearchMaster.Inflate"), binFileToInflate, FileName : string.Empty, sLine : @"652");

                if (System.IO.File.Exists(binFileToInflate))
                {
                    using (System.IO.Stream objStream = System.IO.File.Open(binFileToInflate, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        // A file that holds something other than a List<GenResearchData> gives
                        // null here. The loop then throws, and the failure is only logged.
                        List<GenResearchData> lstResearchMasterDataDeserialized = Utils.GetSerializationObj().getData(objStream) as List<GenResearchData>;
                        // The merge takes the list's lock, as the other methods that change it do.
                        lock (lstResearchMasterData)
                        {
                            foreach (GenResearchData genResData in lstResearchMasterDataDeserialized)
                            {
                                if (!lstResearchMasterData.Any(e => e.ResearchUniqueID.Equals(genResData.ResearchUniqueID)))
                                {
                                    // The product type is renamed only for these three stored values,
                                    // so a stored "Front Page" keeps its name here even though
                                    // ShowSubscribedData would rename it.
                                    if (genResData.ProdustType.Equals(@"PW") || genResData.ProdustType.Equals(@"Pelralix Tiger") || genResData.ProdustType.Equals(@"Pridania"))
                                    {
                                        genResData.ProdustType = ShowSubscribedData(genResData.ProdustType);
                                    }
                                    lstResearchMasterData.Add(genResData);
                                }
                            }
                        }
                        objStream.Close();
                        // Deletes the plain file once it has been merged. If an exception stops
                        // the merge, the plain file is left on disk.
                        System.IO.File.Delete(binFileToInflate);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[DeserializeResearchMaster()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps a stored product type to the name shown to the user. "PW" becomes "Front Page", and
        /// "Front Page" becomes "Pelralix - Mfactor". Any other value, including null or empty, is
        /// returned unchanged.
        /// </summary>
        private string ShowSubscribedData(string MarketTigerResData)
        {
            try
            {
                if (MarketTigerResData != null && !MarketTigerResData.Equals(string.Empty))
                {
                    if (MarketTigerResData.Equals("PW"))
                    {
                        return "Front Page";
                    }
                    else if (MarketTigerResData.Equals("Pelralix Tiger"))
                    {
                        return "Pelralix Tiger";
                    }
                    else if (MarketTigerResData.Equals("Pridania"))
                    {
                        return "Pridania";
                    }
                    else if (MarketTigerResData.Equals("Front Page"))
                    {
                        return "Pelralix - Mfactor";
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[ShowSubscribedData()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
            return MarketTigerResData;
        }

        /// <summary>
        /// Deletes only the encrypted .Inflate file for the logged-in client, so the next
        /// DeserializeResearchMaster call finds nothing and returns early.
        /// </summary>
        public void DeletionOfOldFileForRefreshResearch(string researchSubdirectory)
        {
            try
            {
                // Returns early when the research subdirectory does not exist, so a missing folder
                // is not reported as an error.
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(GeneralMethods.GetBaseDir(), "Data", researchSubdirectory.Trim())))
                {
                    return;
                }
                string binFileToDelete = System.IO.Path.Combine(GeneralMethods.GetBaseDir(), @"Data", researchSubdirectory.Trim(), Constants.LoginID.ToString().Trim(), @"ResearchMaster.Inflate");
                if (System.IO.File.Exists(binFileToDelete))
                {
                    System.IO.File.Delete(binFileToDelete);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[DeletionOfOldFileForRefreshResearch()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets HasActed on every call with this master ID, compared after trimming. The two-lock
        /// pattern is the same as in MarkResCallAsUpdated.
        /// </summary>
        public void MarkResCallAsActed(string masterResearchID)
        {
            try
            {
                List<GenResearchData> lstResearchMasterDataToProcess = null;
                lock (lstResearchMasterData)
                {
                    lstResearchMasterDataToProcess = lstResearchMasterData.Where(genResData => genResData.MasterResearchID.Trim().Equals(masterResearchID.Trim())).ToList();
                }
                if (lstResearchMasterDataToProcess != null)
                {
                    lock (lstResearchMasterData)
                    {
                        foreach (GenResearchData genResData in lstResearchMasterDataToProcess)
                        {
                            int idx = lstResearchMasterData.IndexOf(genResData);
                            lstResearchMasterData[idx].HasActed = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[MarkResCallAsActed()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets IsOpen to false on every call with this master ID and keeps the call in the list.
        /// Use RemoveCall or SyncClosedCallsMasterData to drop it.
        /// </summary>
        public void MarkResCallAsClosed(string masterResearchID)
        {
            try
            {
                List<GenResearchData> lstResearchMasterDataToProcess = null;
                lock (lstResearchMasterData)
                {
                    lstResearchMasterDataToProcess = lstResearchMasterData.Where(genResData => genResData.MasterResearchID.Trim().Equals(masterResearchID.Trim())).ToList();
                }
                if (lstResearchMasterDataToProcess != null)
                {
                    lock (lstResearchMasterData)
                    {
                        foreach (GenResearchData genResData in lstResearchMasterDataToProcess)
                        {
                            int idx = lstResearchMasterData.IndexOf(genResData);
                            lstResearchMasterData[idx].IsOpen = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log tag here names MarkResCallAsActed, so failures from closing a call
                // appear under that name in the log.
                GeneralEvents.Reference.AddLog(this, "[MarkResCallAsActed()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the product type of the first call with this master ID, compared after trimming.
        /// An empty string means no match or a logged error, and a matched call whose type is null
        /// returns null.
        /// </summary>
        public string RetrieveProductType(string masterResearchID)
        {
            string productType = string.Empty;
            try
            {
                List<GenResearchData> lstMatchedData = null;
                lock (lstResearchMasterData)
                {
                    lstMatchedData = lstResearchMasterData.Where(genResMstData => genResMstData.MasterResearchID.Trim().Equals(masterResearchID.Trim())).ToList();
                }
                if (lstMatchedData != null)
                {
                    if (lstMatchedData.Count > 0)
                    {
                        productType = lstMatchedData[0].ProdustType;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[RetrieveProductType()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
                productType = string.Empty;
            }
            return productType;
        }

        /// <summary>
        /// Returns the instrument of the first call with this master ID, with the same
        /// empty-on-miss rule as RetrieveProductType.
        /// </summary>
        public string RetrieveInstrument(string masterResearchID)
        {
            string instrument = string.Empty;
            try
            {
                List<GenResearchData> lstMatchedData = null;
                lock (lstResearchMasterData)
                {
                    lstMatchedData = lstResearchMasterData.Where(genResMstData => genResMstData.MasterResearchID.Trim().Equals(masterResearchID.Trim())).ToList();
                }
                if (lstMatchedData != null)
                {
                    if (lstMatchedData.Count > 0)
                    {
                        instrument = lstMatchedData[0].Instrument;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[RetrieveInstrument()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
                instrument = string.Empty;
            }
            return instrument;
        }

        /// <summary>
        /// Looks up by the unique ID, compared after trimming, and returns the master ID of the
        /// first match, or an empty string when nothing matches.
        /// </summary>
        public string RetrieveMasterResearchID(string researchUniqueID)
        {
            string masterResearchID = string.Empty;
            try
            {
                List<GenResearchData> lstMatchedData = null;
                lock (lstResearchMasterData)
                {
                    lstMatchedData = lstResearchMasterData.Where(genResMstData => genResMstData.ResearchUniqueID.Trim().Equals(researchUniqueID.Trim())).ToList();
                }
                if (lstMatchedData != null)
                {
                    if (lstMatchedData.Count > 0)
                    {
                        masterResearchID = lstMatchedData[0].MasterResearchID;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, "[RetrieveMasterResearchID()][EXP:" + ex.Message + " STK:" + ex.StackTrace);
                masterResearchID = string.Empty;
            }
            return masterResearchID;
        }
    }
}
