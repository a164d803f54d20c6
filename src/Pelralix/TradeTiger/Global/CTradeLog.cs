/*
 * Writes strings to a file log on a background thread. Callers pass text to Enqueue, and the Run
 * loop takes each item from the queue and hands it to the NSpring logger. LogInitilize must run
 * first, because it creates the logger and starts the worker. LogClose stops the logger. One
 * instance is shared through Reference, and the private constructor prevents any other.
 */
using System;
using NSpring.Logging;
using System.Threading;
using System.Collections.Concurrent;

namespace Pelralix.TradeTiger.Global
{
    public class CTradeLog
    {
        #region Variable(s)

        private NSpring.Logging.Logger log = null;
        CQueue<string> myQueue = new CQueue<string>("CTradeLog");
        #endregion

        #region Constructor

        private CTradeLog()
        {

        }

        #endregion

        #region Property(s)
        private static CTradeLog inst = new CTradeLog();
        public static CTradeLog Reference
        {
            get
            {
                return inst;
            }
        }
        #endregion

        #region Method(s)

        public void LogInitilize(string FileName, int BufferSize)
        {

            log = new NSpring.Logging.Logger(FileName);
            log.AutoFlush = true;
            log.BufferSize = BufferSize;

            // The worker is a background thread, so it does not keep the process alive at exit.
            Thread thread_log = new Thread(new ThreadStart(Run));
            thread_log.IsBackground = true;
            thread_log.Name = "CTradeLog";
            thread_log.Start();

            log.Start();
        }

        public void Enqueue(string confirmation)
        {
            this.myQueue.Enqueue(confirmation);
        }

        private void Run()
        {
            while (true)
            {
                try
                {
                    string conf = myQueue.Dequeue();

                    // An item taken while the logger is not started is dropped, not put back in
                    // the queue.
                    if (this.log.IsStarted())
                    {
                        if (string.IsNullOrEmpty(conf))
                            continue;

                        log.Message(Level.None, conf);
                    }
                }

                catch (ThreadAbortException)
                {
                    GeneralEvents.Reference.SendLog(null, "_Log Thread is Aborted_");
                }

                catch (Exception ex)
                {
                    // After any other exception is reported, the loop goes on with the next item.
                    GeneralEvents.Reference.SendLog(this, ex.ToString() + " " + ex.StackTrace);

                }

            }
        }
        /// <summary>
        /// Does nothing if LogInitilize was never called and the logger is still null.
        /// </summary>
        public void LogClose()
        {
            if (log != null)
            {
                this.log.Stop();
            }
        }
        #endregion

    }
}
