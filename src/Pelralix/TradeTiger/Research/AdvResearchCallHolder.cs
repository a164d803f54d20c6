/*
 * Keeps an in-memory list of advanced research calls and a queue of incoming price ticks, and
 * merges updated calls into that list. UpdateResearchData runs its merge on the WPF dispatcher
 * thread under a lock on the list. A newer timestamp replaces the stored call's fields in place
 * through UpdateBaseData, and an unknown ID adds a new call. Each iteration of the incoming call
 * is then pushed to ResearchMaster. MarkResCallAsActed and RetrieveResearchCall match calls by ID,
 * ignoring case and surrounding spaces. Exceptions are reported through GeneralEvents rather than
 * thrown.
 */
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
        #region "Events"


        /// <summary>
        /// Only queues the tick and does no price processing here; any failure to enqueue is
        /// reported through GeneralEvents instead of reaching the caller.
        /// </summary>
        public void UpdatePrice(Tick CurrTick)
        {
            try
            {
                queLastPrice.Enqueue(CurrTick);
            }
            catch (Exception Ex)
            {

                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Update Price for Research Call: " +
                                    "\nException: " + Ex.Message + "Source:" + Ex.TargetSite?.ToString() + "\nSource: " + Ex.Source +
                                    " Inner Exception: " + Ex.InnerException?.ToString());
            }
        }


        /// <summary>
        /// Update Research Call with new data and raise update notifications to GUI
        /// </summary>
        /// <param name="resCall"></param>
        public void UpdateResearchData(AdvancedResearchCall resCall)
        {
            try
            {
                // BeginInvoke only posts the merge to the UI dispatcher, so this method returns
                // before the list changes. The outer catch only sees failures to post, and
                // failures inside the delegate go to the inner handler.
                System.Windows.Threading.DispatcherOperation a = Utility.WPFParent.Dispatcher.BeginInvoke(
                                            System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
                                            delegate
                                            {
                                                try
                                                {
                                                    // The lock guards the list against the other methods
                                                    // that lock it. The merge itself runs on the
                                                    // dispatcher thread, so list change notifications
                                                    // are raised on the UI thread.
                                                    lock (lstResearchCalls)
                                                    {
                                                        // The match here ignores case but not surrounding
                                                        // spaces, unlike the trimmed match in
                                                        // MarkResCallAsActed and RetrieveResearchCall.
                                                        AdvancedResearchCall resCallInList = lstResearchCalls.FirstOrDefault(x => x.MasterResearchID.ToUpper() == resCall.MasterResearchID.ToUpper());
                                                        if (resCallInList != null)
                                                        {
                                                            // Only a strictly newer incoming timestamp replaces
                                                            // the stored call. An equal or older one leaves the
                                                            // list unchanged, but the ResearchMaster loop below
                                                            // still runs for it.
                                                            if (Convert.ToDateTime(resCall.UpdatedDateTime) > Convert.ToDateTime(resCallInList.UpdatedDateTime))
                                                            {
                                                                {
                                                                    int index = lstResearchCalls.IndexOf(resCallInList);

                                                                    // Carries the stored acted flag onto the incoming
                                                                    // call, so a newer version does not reset a call the
                                                                    // user already acted on. UpdateBaseData then copies
                                                                    // the flag back unchanged.
                                                                    resCall.HasActed = lstResearchCalls[index].HasActed;

                                                                    UpdateBaseData(index, resCall);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A call seen for the first time always starts as
                                                            // not acted, whatever flag it arrived with.
                                                            resCall.HasActed = false;
                                                            lstResearchCalls.Add(resCall);
                                                        }
                                                    }

                                                    // Runs for every incoming call, whether it was
                                                    // added, merged or ignored as stale. It passes
                                                    // call-level levels and the incoming call's acted
                                                    // flag together with each iteration's own exchange,
                                                    // scrip, strike and option type.
                                                    foreach (var item in resCall.ResearchDataList)
                                                    {
                                                        bool tstmode = false;
                                                        // The status is trimmed and compared ignoring case.
                                                        // For example, " published " counts as Published and
                                                        // sets the flag to true, while "Closed" leaves it
                                                        // false.
                                                        if (item.CallStatus.Trim().ToUpper() == Constants.CallStatus.Published.ToUpper())
                                                        {
                                                            tstmode = true;
                                                        }
                                                        ResearchMaster.Update(resCall.MasterResearchID, item.ResearchUniqueID,
                                                            resCall.EntryLevel, resCall.EntryLevelRangeLow, item.Exchange,
                                                            item.ScripCode, item.StrikePrice, resCall.HasActed, tstmode, resCall.StopLossLevel,
                                                            item.OptionType, resCall.UpdatedDateTime);
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Update Research Call: " +
                                                                        "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
                                                }
                                            });
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Update Research Call: " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }

        public void ClearAllCalls()
        {
            try
            {
                // Clears the same list instance on the dispatcher thread, so anything bound to it
                // sees the list empty, unlike ClearResearchCalls.
                System.Windows.Threading.DispatcherOperation a = Utility.WPFParent.Dispatcher.BeginInvoke(
                                    System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate
                                    {
                                        lstResearchCalls.Clear();
                                    });
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Sync Research Call persisted values: " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }

        public void ClearResearchCalls()
        {
            try
            {
                // Locks the old instance and then replaces the field with a new empty list. Code
                // still holding the old list keeps seeing its contents, and later locks use the
                // new instance.
                lock (lstResearchCalls)
                {
                    lstResearchCalls = new BindingList<AdvancedResearchCall>();
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Sync Research Call persisted values: " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }

        public void MarkResCallAsActed(string masterResearchID)
        {
            try
            {
                System.Collections.Generic.List<AdvancedResearchCall> lstPublishedCalls;

                lock (lstResearchCalls)
                {
                    // Takes a snapshot of the matching calls under the lock, so the flags can be
                    // set by index in a second pass.
                    lstPublishedCalls = lstResearchCalls.Where(x => x.MasterResearchID.ToUpper().Trim() == masterResearchID.ToUpper().Trim()).ToList();
                }

                if (lstPublishedCalls != null)
                {
                    lock (lstResearchCalls)
                    {
                        foreach (AdvancedResearchCall item in lstPublishedCalls)
                        {
                            // Each match is looked up again by its position in the list. The flag
                            // is set on the stored element, so the change is made on the object
                            // held in the list.
                            int index = lstResearchCalls.IndexOf(item);
                            lstResearchCalls[index].HasActed = true;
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

        public AdvancedResearchCall RetrieveResearchCall(string masterResearchID)
        {
            AdvancedResearchCall retResCall = null;
            try
            {
                System.Collections.Generic.List<AdvancedResearchCall> lstPublishedCalls;

                // Reads the list without taking its lock, unlike the other lookups in this class.
                lstPublishedCalls = lstResearchCalls.Where(x => x.MasterResearchID.ToUpper().Trim() == masterResearchID.ToUpper().Trim()).ToList();

                // Returns the first match when several calls share the ID, and null when none
                // match.
                if (lstPublishedCalls != null && lstPublishedCalls.Count() > 0)
                {
                    retResCall = lstPublishedCalls[0];
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Retrieve Research Call: " +
                                    "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
                // A failed lookup returns null, the same result as no match, so callers cannot
                // tell the two cases apart.
                retResCall = null;
            }

            return retResCall;
        }
        /// <summary>
        /// Save information received into call stored in holder
        /// </summary>
        /// <param name="index"></param>
        /// <param name="resCall"></param>
        private void UpdateBaseData(int index, AdvancedResearchCall resCall)
        {
            try
            {
                lstResearchCalls[index].EntryLevelRangeLow = resCall.EntryLevelRangeLow;
                lstResearchCalls[index].CreatedDateTime = resCall.CreatedDateTime;
                lstResearchCalls[index].HasActed = resCall.HasActed;
                lstResearchCalls[index].StopLossLevel = resCall.StopLossLevel;
                lstResearchCalls[index].MasterResearchID = resCall.MasterResearchID;
                lstResearchCalls[index].CallType = resCall.CallType;
                lstResearchCalls[index].EntryLevel = resCall.EntryLevel;
                lstResearchCalls[index].RecommendedBy = resCall.RecommendedBy;
                lstResearchCalls[index].Message = resCall.Message;
                lstResearchCalls[index].ResearchID = resCall.ResearchID;
                lstResearchCalls[index].UpdatedBy = resCall.UpdatedBy;
                lstResearchCalls[index].TargetLevel = resCall.TargetLevel;
                lstResearchCalls[index].UpdatedDateTime = resCall.UpdatedDateTime;
                lstResearchCalls[index].ProductType = resCall.ProductType;

                // Only iterations whose unique ID already exists on the stored call are replaced,
                // matched ignoring case and spaces. Iterations that appear only in the incoming
                // call are not added, and stored ones missing from it are kept.
                foreach (ResearchCallBaseData item in resCall.ResearchDataList)
                {
                    ResearchCallBaseData existingItem = lstResearchCalls[index].ResearchDataList.FirstOrDefault(x => x.ResearchUniqueID.ToUpper().Trim() == item.ResearchUniqueID.ToUpper().Trim());
                    if (existingItem != null)
                    {
                        int innerIndex = lstResearchCalls[index].ResearchDataList.IndexOf(existingItem);
                        lstResearchCalls[index].ResearchDataList[innerIndex] = item;
                    }
                }

                // The call's overall status comes from its merged iterations. For example, with
                // three iterations where one is Published, the status becomes Published. If none
                // are Published, or there are no iterations, it becomes Closed.
                List<string> researchIterations = lstResearchCalls[index].ResearchDataList.Where(x => x.CallStatus.ToUpper().Trim() == Constants.CallStatus.Published.ToUpper()).Select(x => x.ResearchUniqueID).ToList();
                if (researchIterations != null)
                {
                    if (researchIterations.Count() != 0)
                    {
                        lstResearchCalls[index].Status = Constants.CallStatus.Published;
                    }
                    else
                    {
                        lstResearchCalls[index].Status = Constants.CallStatus.Closed;
                    }
                }
                else
                {
                    lstResearchCalls[index].Status = Constants.CallStatus.Closed;
                }
            }
            catch (Exception Ex)
            {
                // A failure partway through leaves the fields copied so far in place, and the
                // exception is reported rather than rethrown.
                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Update Research Call: " +
                                                                        "\nException: " + Ex.Message + "\nSource: " + Ex.Source);
            }
        }
        #endregion
    }
}
