/*
 * Loads expired trade calls into the inherited call list and subscribes their contracts for market
 * data. The one-argument constructor hooks the static OnCallPerformanceDownloadCompleted event, so
 * each finished download refills the list through PopulateCalls. UnsubscribeEvents removes that
 * handler. LoadPerfomanceCalls clears and refills the list on the UI dispatcher, then calls
 * SetWindoLinker to pass the distinct contracts to SubscribeUnSubscribe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// This VM have been used to for TradeHunterPerformance.xaml.
    /// This have been used for showing calls which are expired.
    /// </summary>
    public class TradeHunterPerformanceVM : TradeHunterCallWatchVM
    {
        public TradeHunterPerformanceVM(string[] actualData, TradeRequestTranCode transCode, bool? isActiveCoreData)
            : base(isActiveCoreData)
        { }

        public TradeHunterPerformanceVM(bool? isActiveCoreData)
            : base(isActiveCoreData)
        {
            // The static event keeps a reference to this instance until UnsubscribeEvents removes
            // the handler.
            TradeHunterBusinessObjects.OnCallPerformanceDownloadCompleted += OnCallPerformanceCompleted;
        }

        private void OnCallPerformanceCompleted()
        {
            // Runs on whichever thread raises the event, and unlike LoadPerfomanceCalls it neither
            // clears the list first nor calls SetWindoLinker.
            PopulateCalls(this, TradeHunterBusinessObjects.Reference.GetTHPerformanceCalls());
        }

        /// <summary>
        /// This methods which is load the calls based on emulation or real feeds..
        /// </summary>
        public void LoadPerfomanceCalls()
        {
            try
            {
                ObservableCollection<THCallDetails> callCollection = GetCalls();
                // The lock covers only queuing the work, because the clear and refill run later on
                // the dispatcher thread.
                lock (callCollection)
                {
                    Utility.WPFParent.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        // Clear, refill and SetWindoLinker run in this order on the UI thread, so
                        // the subscription reads the freshly populated list.
                        GetCalls().Clear();
                        PopulateCalls(this, TradeHunterBusinessObjects.Reference.GetTHPerformanceCalls());
                        SetWindoLinker();
                    }));
                }
            }
            catch (Exception exp)
            {
                // Only errors raised while queuing are caught here, because errors inside the
                // dispatched action happen later.
                GeneralEvents.Reference.RaiseErrorLog(this, "LoadPehrFomanceCalls() :: " + exp.ToString());
            }
        }

        internal void SetWindoLinker()
        {
            try
            {
                #region Add internal to the Market Watch

                MarketWatchItem marketWatchItem = null;

                // ToList takes a snapshot, so the loop does not walk the live collection.
                var filteredData = GetCalls().ToList();

                var contractCodes = new List<MarketWatchItem>();

                foreach (THCallDetails item in filteredData)
                {
                    marketWatchItem = new MarketWatchItem();
                    marketWatchItem.Token = item.ContractID.ToString();
                    marketWatchItem.ScripCode = Convert.ToString(item.CompanyCode);

                    // Entries are deduplicated on both Token and ScripCode. Two calls on contract
                    // 101 with company 5 give one entry, while 101/5 and 101/6 give two.
                    if (!contractCodes.Any(d => d.Token == marketWatchItem.Token && d.ScripCode == marketWatchItem.ScripCode))
                        contractCodes.Add(marketWatchItem);
                }

                // The whole deduplicated list goes in one call, and it is sent even when it is
                // empty.
                TradeHunterBusinessObjects.Reference.SubscribeUnSubscribe(true, contractCodes);

                #endregion
            }
            catch (Exception excCE)
            {
                GeneralEvents.Reference.RaiseExceptionLog("SetWindoLinker() : Error  :", excCE);
            }
        }

        internal void UnsubscribeEvents()
        {
            // Matches the += in the one-argument constructor. For an instance built with the other
            // constructor, removing the handler has no effect.
            TradeHunterBusinessObjects.OnCallPerformanceDownloadCompleted -= OnCallPerformanceCompleted;
        }
    }
}
