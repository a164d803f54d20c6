/*
 * A view model for call performance that refills its inherited call list when
 * XltOptBusinessObjects reports that a performance download has finished. The download event leads
 * to LoadPerformanceCalls, which queues the refill on the main window's dispatcher.
 * UpdatePerformanceCalls detaches the handler.
 */
using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltOptCallPerformanceVM : XltOptionVM
    {
        
        /// <summary>
        /// This constructor ignores its first two arguments and does not subscribe to the download
        /// event.
        /// </summary>
        public XltOptCallPerformanceVM(string[] actualData, Constants.TradeRequestTranCode transCode, bool? isActiveCoreData)
            : base(isActiveCoreData)
        {}
        public XltOptCallPerformanceVM(bool? isActiveCoreData)
            : base(isActiveCoreData)
        {
            // Only this constructor subscribes, so only instances built through it refresh on
            // their own.
            XltOptBusinessObjects.OnCallPerformanceDownloadCompleted += OnCallPerformanceCompleted;
        }

        private void OnCallPerformanceCompleted()
        {
            LoadPerformanceCalls();
        }
        public void LoadPerformanceCalls()
        { 
            try
            {
                // The refill runs on the dispatcher of Utility.WPFParent, so the bound collection
                // is changed on the UI thread.
                DispatcherOperation dispatcherOp = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(ExecuteSetCallPerformance), new object[0]);
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("LoadPerformanceCalls", ex);
            }
        }

        internal void UpdatePerformanceCalls()
        {
            XltOptBusinessObjects.OnCallPerformanceDownloadCompleted -= new XltOptBusinessObjects.OnCallPerformanceCompletedArgs(this.OnCallPerformanceCompleted);
        }
        private void ExecuteSetCallPerformance()
        {
            // The list is cleared and refilled with the current performance calls, not merged with
            // them.
            XltOptCalls.Clear();
            foreach (XltOptCall call in XltOptBusinessObjects.Reference.GetPerformanceCalls())
                XltOptCalls.Add(call);
            // Summary figures are recalculated only after the list holds the new calls.
            CalculationSummary();
            SelectedInitiatedBy = System.Convert.ToString(activeFilter.InitiatedBy);
        }
    }
}
