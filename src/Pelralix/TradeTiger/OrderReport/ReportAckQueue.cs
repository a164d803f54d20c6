/*
 * Runs one background worker that takes string arrays from a queue and passes each one to
 * UpdateConfirmation on ReportServices.RequestUtilityNew.ObjRequestUtilityNew. The static
 * OBJReportAckQueue instance creates the worker as soon as the class is first used. Callers add
 * items through RepEnqueue, and Dispose aborts the worker. Errors in any step are reported only
 * through the OnLogger event.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Threading;
using static DevExpress.Xpf.Grid.GridControl;
namespace Pelralix.TradeTiger.OrderReport
{
    #region ReportAckQueue
    public class ReportAckQueue
    {
        /// <summary>
        /// The one queue of this kind that the order report utility (RequestUtility) takes.
        /// </summary>
        public static readonly ReportAckQueue OBJReportAckQueue = new ReportAckQueue();


        #region Declarations
        /// <summary>
        /// Logger Event Handler
        /// </summary>
        public delegate void OnLoggerHandler(object sender, string s);
        /// <summary>
        /// The constructor starts the worker before any handler can subscribe, so the
        /// null-conditional invoke silently drops any exception raised before a subscription.
        /// </summary>
        public event OnLoggerHandler OnLogger;

        /// <summary>
        /// Report Ack Process Thread
        /// </summary>
        public Thread repThreadAck;

        /// <summary>
        /// Report Ack Data Queue
        /// </summary>
        public CQueue<string[]> QueueRep = new CQueue<string[]>("QueueReportAck");
        
        #endregion Declarations


        #region Constructor

        /// <summary>
        /// Starts the report ack process thread
        /// </summary>
        public ReportAckQueue()
        {            
            repThreadAck = new Thread(RepWorkThreadAck);
            repThreadAck.Name = "RepWorkThreadAck";
            // Gives the worker the application culture, so culture-sensitive work inside
            // UpdateConfirmation does not follow the machine default.
            repThreadAck.CurrentCulture = Constants.AppCulterInfo;
            repThreadAck.IsBackground = true;
            repThreadAck.Start();
        }

        #endregion Constructor

        
        #region Methods
        /// <summary>
        /// Dequeue
        /// </summary>
        void RepWorkThreadAck()
        {
            while (true)
            {
                try
                {
                    // Dequeue
                    var dataOut = QueueRep.Dequeue();

                    // RepEnqueue never adds null, so a null here comes only from Dequeue itself or
                    // from code that adds to the public QueueRep directly; it ends the worker for
                    // good.
                    if (dataOut == null)
                        break;

                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateConfirmation(dataOut);                    
                }
                catch (Exception ex)
                {
                    // The catch sits inside the loop, so a failing item is logged and the worker
                    // moves on to the next one.
                    OnLogger?.Invoke(this, $"EXCEPTION ON OrderReport - ReportAckQueue - RepWorkThread - Events - OnReport - {ex}");
                }
            }
        }

        /// <summary>
        /// Enqueue data to QueueRep
        /// </summary>
        public void RepEnqueue(string[] InDtata)
        {
            try
            {
                if (InDtata != null)
                    QueueRep?.Enqueue(InDtata);
            }
            catch (Exception ex)
            {
                OnLogger?.Invoke(this, $"EXCEPTION ON OrderReport - ReportAckQueue - RepEnqueue - {ex}");
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Abort runs only when the state is exactly Background, or Background plus
                // WaitSleepJoin; a thread in any other state is left alone, and any exception
                // raised here is logged.
                if (repThreadAck.ThreadState == ThreadState.Background || repThreadAck.ThreadState == (ThreadState.Background | ThreadState.WaitSleepJoin))
                    repThreadAck.Abort();
            }
            catch (Exception ex)
            {
                OnLogger?.Invoke(this, $"EXCEPTION ON OrderReport - ReportAckQueue - Dispose - {ex}");
            }
        }

        #endregion Methods
    }

    #endregion ReportAckQueue
}
