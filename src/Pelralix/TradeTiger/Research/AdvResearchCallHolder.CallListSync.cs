using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Pelralix.TradeTiger.DataModel;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using System.Threading;
using System.Windows;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Research
{
    public partial class AdvResearchCallHolder
    {
        /// <summary>
        /// Checks the published calls against the open positions. Drops every call whose open legs
        /// do not match one for one. It also removes matched entries from the caller's
        /// lstOpenCalls, so the list passed in is changed.
        /// </summary>
        public void SyncOpenCalls(List<ResearchSync> lstOpenCalls)
        {
            try
            {
                List<AdvancedResearchCall> lstPublishedCalls = lstResearchCalls.Where(x => x.CurrentStatus == Constants.CallStatus.Published).ToList();
                // The master ID is the part of ResearchID before the first '-'. For example,
                // "R12-3" gives "R12". Matching here is case-sensitive, unlike most lookups in
                // this class.
                List<string> resIDsInOpenCalls = lstOpenCalls.Select(x => x.ResearchId.Split('-')[0]).Distinct().ToList();
                List<string> resIDsToClear = new List<string>();
                foreach (string resID in resIDsInOpenCalls)
                {
                    List<ResearchSync> openvalues = lstOpenCalls.Where(x => x.ResearchId.Split('-')[0] == resID).ToList();
                    AdvancedResearchCall item = lstPublishedCalls.FirstOrDefault(x => x.MasterResearchID == resID);

                    // Open entries with no published call here, or whose call has no legs, are
                    // ignored and never cause a removal.
                    if (item != null && item.ResearchDataList.Count > 0)
                    {
                        // The number of open entries must equal the number of legs that are not
                        // Closed. Any other count marks the call for removal without checking the
                        // legs.
                        if (openvalues.Count != item.ResearchDataList.Count(x => x.IterationStatus != Constants.CallStatus.Closed))
                        {
                            if (!resIDsToClear.Any(x => x == resID))
                            {
                                resIDsToClear.Add(resID);
                            }
                        }
                        else
                        {
                            foreach (ResearchCallBaseData item1 in item.ResearchDataList)
                            {
                                if (item1.IterationStatus == Constants.CallStatus.Published)
                                {
                                    ResearchSync matContract = openvalues.FirstOrDefault(x => x.ResearchId == item1.ResearchIterationID);

                                    if (matContract != null)
                                    {
                                        // The leg's Expiry must be in dd-MMM-yyyy form; any other
                                        // form throws and aborts the whole sync.
                                        DateTime resExpiryFromItem = DateTime.ParseExact(item1.Expiry, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                                        // Subtracting the month number moves the date back that
                                        // many months before the compare. For example, the 15th of
                                        // March becomes the 15th of December of the year before.
                                        // The open entry's ExpiryDate must equal that shifted
                                        // value exactly, including the time.
                                        resExpiryFromItem = resExpiryFromItem.AddMonths(-resExpiryFromItem.Month);
                                        if (resExpiryFromItem.CompareTo(matContract.ExpiryDate) == 0)
                                        {
                                            // Matched entries are removed so the leftover check
                                            // below sees only unmatched ones.
                                            lstOpenCalls.Remove(matContract);
                                            openvalues.Remove(matContract);
                                        }
                                        else
                                        {
                                            if (!resIDsToClear.Any(x => x == resID))
                                            {
                                                resIDsToClear.Add(resID);
                                            }
                                            // The first published leg that has no match or a
                                            // different expiry marks the call, and the remaining
                                            // legs are not checked.
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (!resIDsToClear.Any(x => x == resID))
                                        {
                                            resIDsToClear.Add(resID);
                                        }
                                        break;
                                    }
                                }
                            }

                            // Open entries still left after every leg matched also mark the call
                            // for removal.
                            if (openvalues.Count > 0)
                            {
                                if (!resIDsToClear.Any(x => x == resID))
                                {
                                    resIDsToClear.Add(resID);
                                }
                            }
                        }
                    }
                }

                // Research instruments left for deletion
                if (resIDsToClear != null && resIDsToClear.Count > 0)
                {
                    foreach (string resID in resIDsToClear)
                    {
                        AdvancedResearchCall itemToChange =
                            lstResearchCalls.FirstOrDefault(x => x.MasterResearchID == resID);
                        if (itemToChange != null)
                        {
                            // Removal is queued on the dispatcher, so the calls are still in the
                            // list when this method returns.
                            System.Windows.Threading.DispatcherOperation a = Utility.WPFParent.Dispatcher.BeginInvoke(
                                                        System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
                                                        delegate
                                                        {
                                                            bool isClosed = lstResearchCalls.Remove(itemToChange);
                                                        });
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Sync Research Call persisted values: " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }

        /// <summary>
        /// Removes calls that are Closed and whose UpdateDate is at least one whole day before
        /// Constants.ExchangeTime. Returns the distinct upper-case master IDs of the calls that
        /// remain, not of the removed ones.
        /// </summary>
        public List<string> RemoveClosedCalls()
        {
            List<string> resIDsInClosedCalls = new List<string>();

            try
            {
                List<AdvancedResearchCall> lstClosedCalls = null;

                lock (lstResearchCalls)
                {
                    // The single & evaluates both sides, so every call's UpdateDate is parsed even
                    // when it is not Closed. One bad date fails the whole method, and nothing is
                    // removed.
                    lstClosedCalls = lstResearchCalls.Where(x => (x.CurrentStatus.ToUpper().Trim() == Constants.CallStatus.Closed.ToUpper()) &
                                                                 ((Constants.ExchangeTime - Convert.ToDateTime(x.UpdatedDateTime)).Days > 0)).ToList();
                }

                if (lstClosedCalls != null)
                {

                    lock (lstResearchCalls)
                    {
                        foreach (AdvancedResearchCall item in lstClosedCalls)
                        {
                            try
                            {
                                // The close is acknowledged before the call leaves the list. If
                                // that call throws, the call stays in the list and the loop moves
                                // on.
                                BLResearch.Instance.AcknowledgementCloseResearchRow(item.MasterResearchID);
                                bool isClosed = lstResearchCalls.Remove(item);
                            }
                            catch (Exception Ex)
                            {
                                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Sync Research Call persisted values: " +
                                                                                         "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
                            }
                        }
                    }
                }

                resIDsInClosedCalls = lstResearchCalls.Select(x => x.MasterResearchID.ToUpper()).Distinct().ToList();
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Sync Research Call persisted values: " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }

            return resIDsInClosedCalls;
        }

        /// <summary>
        /// Loads the saved list from AllUsersPath\&lt;researchSubdirectory&gt;\&lt;product
        /// type&gt;.dat. This replaces the current list instance.
        /// </summary>
        public void DeserializeResearchList(string researchSubdirectory)
        {
            try
            {
                string archiveResearchCalls = Utility.AppendFourStrings(Constants.AllUsersPath, @"\", researchSubdirectory.ToStr(), @"\");
                archiveResearchCalls = Utility.AppendFourStrings(archiveResearchCalls, _researchProductType.ToStr(), ".dat");

                // A missing file leaves the current list untouched.
                if (!File.Exists(archiveResearchCalls))
                    return;

                //Check if file was created by other user
                bool isFileRewriteSecuritySame = Utility.CompareFileRewriteSecurity(Utility.GetWindowsIdentity(), Utility.GetAccessControl(archiveResearchCalls), archiveResearchCalls, string.Empty, Constants.OtherUserFilePathLog);

                // A file whose rewrite security does not match the current Windows identity is not
                // loaded. It is also not deleted.
                if (!isFileRewriteSecuritySame)
                    return;

                if (File.Exists(archiveResearchCalls))
                {
                    using (Stream xmlStreamSource = File.Open(archiveResearchCalls, FileMode.Open, FileAccess.Read))
                    {
                        System.ComponentModel.BindingList<AdvancedResearchCall> objCalls = (System.ComponentModel.BindingList<AdvancedResearchCall>)FileManager.ReadFromBinaryStream(new System.ComponentModel.BindingList<AdvancedResearchCall>().GetType(), xmlStreamSource); ;
                        lstResearchCalls = new BindingList<AdvancedResearchCall>(objCalls);

                        foreach (AdvancedResearchCall item in lstResearchCalls)
                        {
                            // NoOfIterations is recomputed from the legs rather than taken from
                            // the file.
                            item.NoOfIterations = item.ResearchDataList.Count();
                        }

                        FileManager.DisposeStream(xmlStreamSource);
                        // The file is deleted after a successful read, so a saved list is loaded
                        // only once.
                        Utility.DeleteFile(archiveResearchCalls);
                    }
                    // Runs only after a load, so the global maximum dates also cover the restored
                    // calls.
                    MaxUpdateDate();
                }

            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Load Startup Research list: " +
                                                                        "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }

        /// <summary>
        /// Rebuilds one market-data request per leg. It always returns the same collection
        /// instance, cleared and refilled. A failure part way leaves it empty.
        /// </summary>
        public ObservableCollection<MarketWatchItem> InitilizeScripRequestList()
        {
            try
            {
                lock (scripRequestList)
                {

                    scripRequestList.Clear();

                    lock (lstResearchCalls)
                    {
                        MarketWatchItem item;

                        foreach (AdvancedResearchCall resCall in lstResearchCalls)
                        {
                            foreach (ResearchCallBaseData data in resCall.ResearchDataList)
                            {
                                try
                                {
                                    string exch = Constants.ExchToExchStr(data.ExCode);
                                    item = new MarketWatchItem();
                                    // Legs whose exchange code has no exchange string get no
                                    // request, so they receive no price ticks.
                                    if (string.IsNullOrEmpty(exch) == false)
                                    {
                                        item.ExCode = data.ExCode;

                                        item.TSCode = exch;

                                        item.StrikePrice = data.StrikePrice.ToStr();
                                        item.InstrumentIdentifier = data.InstrumentKey;
                                        scripRequestList.Add(item);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Initilize request message: " +
                                                                                            "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Initilize request message :  " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
                scripRequestList.Clear();
            }
            return scripRequestList;
        }

        /// <summary>
        /// Raises the global maximum update and create dates to the newest values in the list. It
        /// never lowers them.
        /// </summary>
        private void MaxUpdateDate()
        {
            try
            {
                string resDateMax = string.Empty;
                string createDateMax = string.Empty;

                if (lstResearchCalls.Count() > 0)
                {
                    try
                    {
                        // Max compares these as strings, not as dates, so the result is the latest
                        // value only when the string order matches the date order.
                        resDateMax = lstResearchCalls.Select(x => x.UpdatedDateTime).Max();
                        createDateMax = lstResearchCalls.Select(x => x.CreatedOnDT).Max();
                    }
                    catch (Exception Ex)
                    {
                        resDateMax = string.Empty;
                        createDateMax = string.Empty;
                        GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Set Max update date and create date: " +
                                                                               "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
                    }
                }


                if (!string.IsNullOrEmpty(resDateMax))
                {
                    if (!string.IsNullOrEmpty(Constants.LastAccessedData.MaxUpdateDate))
                    {
                        // The global value is replaced only by a strictly later date. Both strings
                        // must parse as dates.
                        if (Convert.ToDateTime(resDateMax) > Convert.ToDateTime(Constants.LastAccessedData.MaxUpdateDate))
                        {
                            Constants.LastAccessedData.MaxUpdateDate = resDateMax;
                        }
                    }
                    else
                    {
                        Constants.LastAccessedData.MaxUpdateDate = resDateMax;
                    }
                }

                if (!string.IsNullOrEmpty(createDateMax))
                {
                    if (!string.IsNullOrEmpty(Constants.LastAccessedData.MaxCreateDate))
                    {
                        if (Convert.ToDateTime(createDateMax) > Convert.ToDateTime(Constants.LastAccessedData.MaxCreateDate))
                        {
                            Constants.LastAccessedData.MaxCreateDate = createDateMax;
                        }
                    }
                    else
                    {
                        Constants.LastAccessedData.MaxCreateDate = createDateMax;
                    }
                }

            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Set Max update date and create date: " +
                                                                      "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }
    }
}
