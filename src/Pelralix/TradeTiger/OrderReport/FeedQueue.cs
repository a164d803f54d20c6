using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Threading;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Feed Data Queue Handler
    /// </summary>
    public class FeedQueue
    {
        /// <summary>
        /// The one queue of this kind that the order report utility (RequestUtility) takes.
        /// </summary>
        public static readonly FeedQueue OBJFeedQueue = new FeedQueue();

        /// <summary>
        /// back ground thread for Fetching feed data
        /// </summary>
        Thread t;
        CQueue<Tick> TickDataQueue = new CQueue<Tick>("Order Report Queue");
        public delegate void OnLoggerHandler(object sender, string s);
        /// <summary>
        /// Raise Event for error log
        /// </summary>
        public event OnLoggerHandler OnLogger;

        void OnLoggerFire(string s)
        {
            if (OnLogger != null)
            {
                OnLogger(this, s);
            }
        }
        /// <summary>
        /// Feed queue constructor
        /// </summary>
        public FeedQueue()
        {
            // The queue is handed a sentinel tick whose ScripCode is "THREADABORT"; when
            // FeedRequest dequeues it, the loop breaks and the thread ends.
            Tick oTick = new NCTick { Exchange = Constants.ExCode.NSE };
            oTick.ScripCode = "THREADABORT";
            TickDataQueue.ThreadAbortString = oTick;
            t = new Thread(new ThreadStart(FeedRequest));
            t.CurrentCulture = Constants.AppCulterInfo;
            t.Name = "Feed Snap Queue";           
            // A background thread does not keep the process alive, so the consumer ends with the
            // application even if it never sees the sentinel.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Feed Request invoked by background Thread
        /// </summary>
        public void FeedRequest()
        {
            try
            {
                Tick oTick = null;
                while (true)
                {
                    try
                    {
                        // A null dequeue means the queue has been disposed, so the thread returns
                        // instead of waiting again.
                        object obj = TickDataQueue.Dequeue();
                        if (obj == null)
                            return; //already disposed 
                        oTick = ((Tick)obj);
                        if (oTick.ScripCode == "THREADABORT")
                        {
                            break;
                        }
                        // Each tick is processed inside its own try, so a failure on one tick is
                        // logged and the loop moves on to the next.
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateCurrentPrice(oTick);
                    }
                    catch (Exception ex)
                    {
                        OnLoggerFire("0x0057" + "\t" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                OnLoggerFire("0x0057" + "\t" + ex.Message);
            }
        }

        /// <summary>
        /// Feed Enque Intilize by Store report model
        /// </summary>
        /// <param name="oTick"></param>
        public void FeedEnqueue(Tick oTick)
        {
            try
            {
                if (oTick != null)
                {
                    // Only ticks for instruments in the subscribed list are queued; null ticks and
                    // unsubscribed instruments are dropped.
                    if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.dicSubscripedList.ContainsKey(oTick.ScripCode))
                            TickDataQueue.Enqueue(oTick);
                }
            }
            catch (Exception ex)
            {
                OnLoggerFire("0x00108" + "\t" + ex.Message);
            }
        }

        /// <summary>
        /// Dispose FeedQueue 
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Abort is called only while the thread is alive in its background or waiting
                // state; a thread that has already stopped is left as it is.
                if (t.ThreadState == ThreadState.Background || t.ThreadState == (ThreadState.Background | ThreadState.WaitSleepJoin))
                    t.Abort();
            }
            catch (Exception ex)
            {
                OnLoggerFire("0x00140" + "\t" + ex.Message);
            }
        }

        /// <summary>
        /// ReStart the background thread
        /// </summary>
        public void FeedThreadStart()
        {
            try
            {
                // A new thread is created only after the old one has aborted or stopped, because a
                // Thread object cannot be started a second time.
                if (t.ThreadState == ThreadState.Aborted || t.ThreadState == ThreadState.Stopped)
                {
                    // As in the constructor, the new thread gets the application culture.
                    t = new Thread(new ThreadStart(FeedRequest));
                    t.CurrentCulture = Constants.AppCulterInfo;
                    t.Name = "Feed Snap Queue";
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch (Exception ex)
            {
                OnLoggerFire("0x00142" + "\t" + ex.Message);
            }
        }
    }
}
