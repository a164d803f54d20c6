/*
 * Runs one background worker that drains QueueReport and hands each string array to
 * UpdateReportResponce on ReportServices.RequestUtilityNew.ObjRequestUtilityNew, in the order
 * Dequeue returns them. The static OBJReportQueue field creates and starts the worker on first use
 * of the class. RepEnqueue feeds the worker and Dispose aborts it. Failures are only passed to
 * OnLogger.
 */
using System;
using System.Threading;
using Pelralix.TradeTiger.Global;
using static DevExpress.Xpf.Grid.GridControl;
namespace Pelralix.TradeTiger.OrderReport
{
    #region ReportQueue
    public class ReportQueue
    {
        /// <summary>
        /// The one queue of this kind that the order report utility (RequestUtility) takes.
        /// </summary>
        public static readonly ReportQueue OBJReportQueue = new ReportQueue();


        #region Declarations
        /// <summary>
        /// Logger Event Handler
        /// </summary>
        public delegate void OnLoggerHandler(object sender, string s);
        /// <summary>
        /// Handlers can only attach after the constructor has already started the worker, so
        /// failures before that point go unlogged.
        /// </summary>
        public event OnLoggerHandler OnLogger;

        /// <summary>
        /// Report Process Thread
        /// </summary>
        public Thread repThread;

        /// <summary>
        /// Report Data Queue
        /// </summary>
        public CQueue<string[]> QueueReport = new CQueue<string[]>("QueueReport");
        #endregion Declarations


        #region Constructor

        /// <summary>
        /// Starts the report process thread
        /// </summary>
        public ReportQueue()
        {            
            repThread = new Thread(RepWorkThread);
            repThread.Name = "RepWorkThread";
            // Gives the worker the application culture, so UpdateReportResponce does not fall back
            // to the machine's culture.
            repThread.CurrentCulture = Constants.AppCulterInfo;
            repThread.IsBackground = true;
            repThread.Start();
        }

        #endregion Constructor

        
        #region Methods
        /// <summary>
        /// Dequeue
        /// </summary>
        void RepWorkThread()
        {
            while (true)
            {
                try
                {
                    // Dequeue
                    var dataOut = QueueReport.Dequeue();

                    // A null item stops the loop and the thread ends. RepEnqueue filters out
                    // nulls, so a null only comes from Dequeue or from direct use of the public
                    // QueueReport field.
                    if (dataOut == null)
                        break;

                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateReportResponce(dataOut);
                    
                }
                catch (Exception ex)
                {
                    // Logging inside the loop keeps the worker alive after a bad item.
                    OnLogger?.Invoke(this, $"EXCEPTION ON OrderReport - ReportQueue - RepWorkThread - Events - OnReport - {ex}");
                }
            }
        }

        /// <summary>
        /// Enqueue data to QueueReport
        /// </summary>
        public void RepEnqueue(string[] InDtata)
        {
            try
            {
                // Null input is dropped without logging; any exception from Enqueue is caught and
                // logged rather than reaching the caller.
                if (InDtata != null)
                    QueueReport?.Enqueue(InDtata);
            }
            catch (Exception ex)
            {
                OnLogger?.Invoke(this, $"EXCEPTION ON OrderReport - ReportQueue - RepEnqueue - {ex}");
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only these two exact states lead to Abort; any exception from the check or from
                // Abort goes to OnLogger.
                if (repThread.ThreadState == ThreadState.Background || repThread.ThreadState == (ThreadState.Background | ThreadState.WaitSleepJoin))
                    repThread.Abort();
            }
            catch (Exception ex)
            {
                OnLogger?.Invoke(this, $"EXCEPTION ON OrderReport - ReportQueue - Dispose - {ex}");
            }
        }

        #endregion Methods
    }

    #endregion ReportQueue


}
