/*
 * Runs one background worker thread that takes ticks off a queue and passes each one to
 * RequestUtilityNew's UpdateCurrentPrice, so price updates happen away from the caller of
 * FeedEnqueue. FeedEnqueue admits only non-null ticks whose ScripCode is a key of the subscribed
 * dictionary. The constructor starts the worker, FeedThreadStart replaces it once it has stopped
 * or aborted, and Dispose aborts it while it is alive. Errors are reported through OnLogger rather
 * than thrown.
 */
using System;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.ReportServices
{
    public class FeedQueue
    {
        public delegate void OnLoggerHandler(object sender, string s);
        /// <summary>
        /// Raised by LogEvent with error text; with no handler attached, errors go unreported.
        /// </summary>
        public event OnLoggerHandler OnLogger;

        private Thread _thread;
        /// <summary>
        /// This name is also the sentinel ScripCode checked in FeedRequest, so the three literals
        /// must stay equal.
        /// </summary>
        private readonly CQueue<Tick> _objQueue = new CQueue<Tick>("TT_FD_FEEDQUEUE");

        public FeedQueue()
        {
            // The sentinel tick carries the queue name as its ScripCode, which FeedRequest checks
            // to exit.
            Tick tickAbort = new MXTick { Exchange = Constants.ExCode.MCX };
            tickAbort.ScripCode = "TT_FD_FEEDQUEUE";
            _objQueue.ThreadAbortString = tickAbort;
            _thread = new Thread(FeedRequest);
            _thread.CurrentCulture = Constants.AppCulterInfo;
            _thread.Name = "TT_FD_PELRALIXFEED";
            _thread.IsBackground = true;
            _thread.Start();
        }

        void LogEvent(string s)
        {
            if (OnLogger != null)
                OnLogger(this, s);
        }
        public void FeedRequest()
        {
            try
            {
                Tick oTick = null;

                while (true)
                {
                    // The inner handler logs a failing tick and keeps looping, so one bad update
                    // does not end the worker.
                    try
                    {
                        var obj = _objQueue.Dequeue();
                        // A null item ends the worker without logging, which leaves it Stopped and
                        // lets FeedThreadStart start a new one.
                        if (obj == null) return;

                        oTick = (Tick)obj;
                        // A tick whose ScripCode matches the queue name is the sentinel set as
                        // ThreadAbortString; it ends the loop, so a real instrument with that
                        // symbol would stop the worker.
                        if (oTick.ScripCode == "TT_FD_FEEDQUEUE") break;

                        RequestUtilityNew.ObjRequestUtilityNew.UpdateCurrentPrice(oTick);
                    }
                    catch (Exception ex)
                    {
                        LogEvent("LiveFeedGateway:_feedRequest1:Error part: " + ex.Message + ": " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                LogEvent("LiveFeedGateway:_feedRequest1:Error part: " + ex.Message + ": " + ex.StackTrace);
            }
        }
        public void FeedEnqueue(Tick oTick)
        {
            try
            {
                if (oTick != null)
                {
                    // The worker does not check the subscription again, so a tick queued before
                    // its scrip leaves dicSubscripedList is still priced.
                    if (RequestUtilityNew.ObjRequestUtilityNew.dicSubscripedList.ContainsKey(oTick.ScripCode))
                        _objQueue.Enqueue(oTick);
                }
            }
            catch (Exception ex)
            {
                LogEvent("LiveFeedGateway:Feed Enqueue Error: " + ex.Message + ": " + ex.StackTrace);
            }
        }
        public void Dispose()
        {
            try
            {
                // ThreadState is compared for exact equality, and the worker is always a
                // background thread, so only its running or blocked states match; a combined state
                // such as Background with AbortRequested is not aborted again.
                if (_thread.ThreadState == ThreadState.Background || _thread.ThreadState == (ThreadState.Background | ThreadState.WaitSleepJoin))
                    _thread.Abort();
            }

            catch (Exception ex)
            { LogEvent("LiveFeedGateway:Dispose1:Error part: " + ex.Message + ": " + ex.StackTrace); }
        }

        public void FeedThreadStart()
        {
            try
            {
                // A worker that is still alive is left as it is, so only an ended thread gets a
                // replacement.
                if (_thread.ThreadState == ThreadState.Aborted || _thread.ThreadState == System.Threading.ThreadState.Stopped)
                {
                    // These settings repeat the constructor's and should be changed together with
                    // them.
                    _thread = new Thread(FeedRequest);
                    _thread.CurrentCulture = Constants.AppCulterInfo;
                    _thread.Name = "TT_FD_PELRALIXFEED";
                    _thread.IsBackground = true;
                    _thread.Start();
                }
            }
            catch (Exception ex)
            { LogEvent("LiveFeedGateway:ManualSpeedOrder:Error part: " + ex.Message + ": " + ex.StackTrace); }
        }
    }

}
