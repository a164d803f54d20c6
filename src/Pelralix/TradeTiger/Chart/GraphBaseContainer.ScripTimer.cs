using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite;
using System.Timers;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger.Chart
{
    // GraphBaseContainer's members that nothing compiled calls; this file is not compiled. They are the XLT call list of
    // another version (it reads CommonData.XltOptCalls and XltOptCall's strategy statuses, which nothing declares) and
    // SetCurrentScripTimer, which nothing calls (it reads SignChange and ReverseSign, which nothing declares).
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        private List<XltOptCall> xltCallList;

        /// <summary>
        /// Every read builds a fresh copy of CommonData.XltOptCalls and filters it. Callers get a
        /// new list each time, and later changes to the shared list do not reach a list already
        /// returned.
        /// </summary>
        public List<XltOptCall> lstTempXLTCalls
        {
            get
            {
                xltCallList = new List<XltOptCall>(CommonData.XltOptCalls);
                // The list is new on every read, so its default view is new too, and this sort
                // description never stacks up across reads. The sort only orders the view's
                // enumeration by CallId, highest first. The returned list keeps the order of
                // CommonData.XltOptCalls.
                ICollectionView view = CollectionViewSource.GetDefaultView(xltCallList);
                view.SortDescriptions.Add(new SortDescription("CallId", ListSortDirection.Descending));
                xltCallList.TrimExcess();
                // The loop walks the sorted view, but removals go to the underlying list. A call
                // survives only when its strategy is one of the eight names below and that
                // strategy's status is Open.
                foreach (XltOptCall xltOptCall in CollectionViewSource.GetDefaultView(xltCallList))
                {
                    // A null strategy skips the switch and goes straight to removal.
                    if (xltOptCall.StrategyName != null)
                    {
                        // Names must match exactly, including case; any other text falls out of
                        // the switch and is removed. The status is read from a static member of
                        // XltOptCall chosen by strategy name, not from the call itself. All calls
                        // of one strategy are therefore kept or dropped together.
                        switch (xltOptCall.StrategyName)
                        {
                            case "Bullish call spread": if (XltOptCall.BcsCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bearish put spread": if (XltOptCall.BpsCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Long Straddle": if (XltOptCall.EouCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Short Straddle": if (XltOptCall.ExuCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bullish ratio call back spread": if (XltOptCall.LrbCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bearish ratio put back spread": if (XltOptCall.LprCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bullish ratio call spread": if (XltOptCall.LrsCallStatus == Constants.TradeStatus.Open) continue; break;
                            case "Bearish ratio put spread": if (XltOptCall.LrpCallStatus == Constants.TradeStatus.Open) continue; break;
                        }
                    }
                    // Reached after a case breaks (status not Open) or when no case matched.
                    xltCallList.Remove(xltOptCall);
                }
                return xltCallList;
            }
        }

        /// <summary>
        /// True resets sequenceCounter to 3, runs SignChange and starts both timers. False acts
        /// only while CBTimer is running: it sets sequenceCounter to 0, runs ReverseSign and stops
        /// both timers. A false call with CBTimer already stopped changes nothing.
        /// </summary>
        public void SetCurrentScripTimer(bool timerStatus)
        {
            try
            {
                if (timerStatus)
                {
                    // The counter is set before the handle check, so it changes even when the
                    // method returns early.
                    sequenceCounter = 3;
                    // Without a handle this returns before Start, so both timers stay stopped.
                    if (!this.IsHandleCreated)
                        return;
                    // Invoke runs SignChange on the UI thread and waits for it. The timers
                    // therefore start only after it has finished, and the first tick comes after
                    // the sign change.
                    this.Invoke(new MethodInvoker(SignChange));
                    TmpCBTimer.Start();
                    CBTimer.Start();
                }
                else
                {
                    if (CBTimer.Enabled)
                    {
                        // The counter is already 0 when the handle check below returns early. In
                        // that case Stop is never reached and both timers keep running.
                        sequenceCounter = 0;
                        if (!this.IsHandleCreated)
                            return;
                        // ReverseSign runs and completes on the UI thread before the timers are
                        // stopped.
                        this.Invoke(new MethodInvoker(ReverseSign));
                        TmpCBTimer.Stop();
                        CBTimer.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(this, "SetCurrentScripTimer " + ex.Message + "\nStackTrace=" + ex.StackTrace);
            }
        }
    }
}
