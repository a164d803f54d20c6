using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using static Pelralix.TradeTiger.Ignite.Model.IgniteBusinessObjects;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite.Model;
using System.Windows.Threading;
using System.Data;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;


namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public partial class IgniteHitsVM
    {
        /// <summary>
        /// Each command's CanExecute method decides when it is enabled, and every one except the
        /// popup needs a selected hit that is not pending. Any failure here is logged and
        /// swallowed, which can leave the asset list empty.
        /// </summary>
        public IgniteHitsVM()
        {
            try
            {
                SaveReport = new RelayCommand(SaveMethod);

                ShowPopup = new RelayCommand(ShowPopupMethod, ControlEnableMethodPopup);

                CreateModifyAlert = new RelayCommand(CreateModAlertMethod, ControlEnableMethod);

                ViewChart = new RelayCommand(ShowChart, ControlEnableChartMethod);

                // Registers this instance as the single removal callback. It is an assignment
                // rather than +=, so the most recently built instance replaces any earlier one.
                IgniteBusinessObject.OnIgniteHLAddRemove = new IgniteRemoveHLItemArgs(RemoveHLItemMethod);

                IgniteAsset = new List<IgniteAssetType>();
                this.IgniteAsset.AddRange(AccessBO.GetIgniteCashCommodityTypeList(StaticData.UserId, Constants.eAccessModule.IGNITE));
                // "All" is inserted at index 0 with ExchangeID 0 after the user's asset types are
                // loaded, and it is selected as the default below.
                this.IgniteAsset.Insert(0, new IgniteAssetType() { ExchangeID = 0, DisplayName = "All" });

                SelectedAsset = this.IgniteAsset[0];
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }

        /// <summary>
        /// Removes the hit whose HitID matches obj's HitsId on the UI thread. If obj is not an
        /// IIgniteHitList, the lookup throws inside the dispatched delegate and only gets logged.
        /// If no hit matches, Remove(null) leaves the list unchanged.
        /// </summary>
        private void RemoveHLItemMethod(object obj)
        {
            try
            {
                var hitItem = obj as IIgniteHitList;

                // Invoke blocks the calling thread until the UI thread has applied the removal.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                {
                    try
                    {
                        lock (lstIgniteHL)
                        {
                            IgniteHitListVM existedItem = lstIgniteHL.FirstOrDefault(y => y.HitsId == hitItem.HitsId);
                            lstIgniteHL.Remove(existedItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteLog(GeneralEvents.Reference, this, ex.ToString());
                    }
                });

            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }

        public void CreateModAlertMethod(object obj)
        {
            try
            {
                // Modify is raised when the hit already has an alert and Create is raised
                // otherwise; nothing is raised without a selection or a subscriber.
                if (onIgniteSetAlert == null || selectedIgniteHL == null) return;

                if (selectedIgniteHL.IsAlertModify)
                    onIgniteSetAlert(SetAlert.Modify, selectedIgniteHL);
                else
                    onIgniteSetAlert(SetAlert.Create, selectedIgniteHL);
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }

        private bool ControlEnableChartMethod(object dp)
        {
            if (SelectedIgniteHL != null && SelectedIgniteHL.HitStatus != (int)HitStatus.PENDING)
                return true;
            return false;
        }

        private bool ControlEnableMethod(object dp)
        {
            if (SelectedIgniteHL != null && SelectedIgniteHL.HitStatus != (int)HitStatus.PENDING)
                return true;
            return false;
        }

        /// <summary>
        /// A non-hit item always passes the filter. A hit passes only when its TabStatus equals
        /// SelectedTabIx + 1, so tab 0 shows TabStatus 1 and tab 1 shows TabStatus 2. If the
        /// comparison throws, the item is hidden.
        /// </summary>
        private bool FilterRecordMethod(object d)
        {
            var status = false;
            var IgnHL = d as IgniteHitListVM;

            if (IgnHL == null)
                return true;

            try
            {
                status = IgnHL.TabStatus == SelectedTabIx + 1;
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
            return status;

        }

        /// <summary>
        /// Applies one tick's LTP and percent change to every hit with the same scrip code and
        /// exchange. A single tick can update several hits.
        /// </summary>
        public void ProcessData(Tick currentTick)
        {
            try
            {
                if (currentTick == null)
                {
                    return;
                }

                if (this.lstIgniteHL == null)
                    return;
                // BeginInvoke queues the update without waiting, so the filter over lstIgniteHL
                // runs on the UI thread, which is the same thread the add and remove paths marshal
                // to.
                var hitInfo = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    IList<IgniteHitListVM> ignHLVms = lstIgniteHL.Where(ignHLVm => ignHLVm.ScripCode.ToString() == currentTick.Token && ignHLVm.Hits.Exchange == currentTick.Exchange).ToList();

                    if (ignHLVms == null || ignHLVms.Count == 0)
                        return;

                    foreach (var list in ignHLVms)
                    {
                        try
                        {
                            list.LTP = currentTick.LastTradedPrice;
                            list.PercentChange = currentTick.PerChange;
                        }
                        catch (Exception ex)
                        {
                            // A failure on one hit is logged and the loop goes on to the next
                            // matching hit.
                            LogWriter.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Appends a market watch entry for each hit that has Hits set, reading the shared
        /// StaticData list directly. The parameter is never read, and repeated calls add duplicate
        /// entries.
        /// </summary>
        private void LoadIgniteHLWatch(List<IgniteHitsVM> lstIgnHLWt)
        {
            try
            {
                var lstMktWatchItems = StaticData.IgniteMarketWatchItems;

                MarketWatchItem objMarketWatchItem = null;

                foreach (var p in lstIgniteHL)
                {
                    if (p.Hits != null)
                    {
                        objMarketWatchItem = new MarketWatchItem();
                        objMarketWatchItem.ExchangeID = p.Hits.ExchangeID;
                        objMarketWatchItem.Exchange = p.Hits.Exchange;
                        objMarketWatchItem.Symbol = p.Symbol.ToString();
                        objMarketWatchItem.ScripCode = p.ScripCode.ToString();
                        lstMktWatchItems.Add(objMarketWatchItem);
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, "LoadIgniteHLWatch", Ex.ToString());
            }
        }
    }
}
