/*
 * Provides the shared base for exchange adapters: event declarations with raise helpers that pass
 * messages, confirmations, disconnections and reports to subscribers, plus a queue-and-thread
 * pipeline for incoming data. Init must run first; it creates two CQueue instances and threadCount
 * threads for each, and Start then runs those threads. EnQueue puts board rows on the main queue,
 * where parser threads take them and pass each one, with an OrderReportHeader built from it, to
 * the abstract ParseData that each subclass supplies; worker threads do the same for the second
 * queue. Stop pushes one sentinel per thread to end the loops, and ClearQueuAfterLogOff closes
 * both queues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using System.Reflection;
using Pelralix.TradeTiger.Global;

            namespace Pelralix.TradeTiger.TraderLibrary
            {
                public abstract partial class TradeExchange
                {

                    /// <summary>
                    /// Set by Init from its access argument.
                    /// </summary>
                    public bool IsAccessable;

        #region "Trader Library EventHandler Declarations"


        public delegate void OnExchangeConfirmationHandler(string exchange, string[] inData);


        /// <summary>
        /// isExchangeConfirmation is always false when the event is raised through
        /// RaiseOnOrderTradeConfirmation in this file.
        /// </summary>
        public delegate void OnOrderTradeConfirmationHandler(string message, Brush oColor, bool isExchangeConfirmation);


        public delegate void OnIgnSummaryResponseHandler(List<IgniteSummaryData> e);



        public delegate void OnExchangeMesssageHandler(string message, Brush oColor);

        public delegate void OnLoggerHandler(object sender, string s);


        public delegate void OnDisconnectedHandler(string message);

        public delegate void OnOrderTradeConfirmationColorlessHandler(string message);


        public delegate void OnGeneralHandler(string transCode, string message);


        public delegate void OnGeneralConformatioErrorHandler(string message, string sRequestId);

        public delegate void OnMessengerConfirmationHandler(string message, Brush oColor);

        public delegate void OnIgniteSentIgniteLevelWatchHandler();

        public delegate void OnSecondaryDisconnectionHandler();


        public delegate void OnSubscriptionDownloadedHandler(bool isDownloaded);

        public delegate void OnTrailingReportUpdateHandler(string reportType, string orderId, string orderPrice, string triggerPrice, string trailingStartPrice, string targetPrice);

        public delegate void OnSecondaryConnectionHandler();

        public delegate void OnResponseIgnitePerformanceHandler(List<IgnitePerformance> message);

        public delegate void OnInitiateLoginHandler(string data, string ServerMsg);

        public delegate void OnIgnCallPerformanceVM(Constants.TradeRequestTranCode transcode);

        #endregion

        /// <summary>
        /// Backing field of ExchangeCode, set by Init.
        /// </summary>
        private Constants.ExCode exCode;
        /// <summary>
        /// Used as the prefix of both queue names and every thread name, so Init must set it before
        /// the queues and threads are created.
        /// </summary>
        private string name;

        /// <summary>
        /// Represents a thread to do main work for the exchange
        /// </summary>
        private List<Thread> workThreads;

        /// <summary>
        /// Threads that read mainQueue; the list holds threadCount threads after Init and is
        /// emptied by Stop.
        /// </summary>
        private List<Thread> parserThreads;

        // to maintian inter-thread communication
        private CQueue<string[]> mainQueue;
        /// <summary>
        /// Queue read by the "WO" threads; in this file the only thing put on it is the abort
        /// sentinel from StopThreads.
        /// </summary>
        private CQueue<string[]> dequeData;

        private Thread errMainWorkThread;

        #region Abstract methods to be implemented by each exchange adapter.

        /// <summary>
        /// Runs on the parser and worker threads, so with threadCount above 1, or with both kinds
        /// active, several calls can run at once; exceptions thrown here are caught and logged by
        /// ProcessQueue, and the thread goes on.
        /// </summary>
        public abstract void ParseData(OrderReportHeader header, string[] data);

        #endregion

        /// <summary>
        /// Starts at -1; nothing in this file changes it.
        /// </summary>
        public int SessId = -1;

        /// <summary>
        /// To keep track of the exchange code.
        /// </summary>
        public Constants.ExCode ExchangeCode
        {
            get { return exCode; }
            set { exCode = value; }
        }


        /// <summary>
        /// Does not stop the threads itself; the null checks let it run safely before Init has
        /// created the queues.
        /// </summary>
        public void ClearQueuAfterLogOff()
        {
            try
            {
                if (mainQueue != null)
                {
                    Utility.CloseInstance(mainQueue);
                }
                if (dequeData != null)
                {
                    Utility.CloseInstance(dequeData);
                }
            }
            catch (Exception ex)
            {
                // The current method is passed so the error report names where it came from.
                GeneralEvents.Reference.RaiseError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        #region Exchange Message Event


        public event OnExchangeMesssageHandler OnExchangeMesssage;

        #endregion

        #region Order Trade Confirmation Event


        public event OnOrderTradeConfirmationHandler OnOrderTradeConfirmation;

        #endregion

        #region IgniteSentIgniteLevelWatch


        public event OnIgniteSentIgniteLevelWatchHandler OnIgniteSentIgniteLevelWatch;

        #endregion

               #region Order Trade Confirmation Event


        public event OnOrderTradeConfirmationColorlessHandler OnOrderTradeConfirmationColorless;

        #endregion

        #region Response ResponseIgnitePerformance


        public event OnResponseIgnitePerformanceHandler OnResponseIgnitePerformance;

        #endregion   


        #region Response ResponseIgniteSummary


        public event OnIgnSummaryResponseHandler OnIgnSummaryResponse;

        #endregion       



       #region Response IgniteCallPerformance


        public event OnIgnCallPerformanceVM OnResponseIgnCallPerformanceVM;

        #endregion     

                
        #region Messenger Confirmation Event

        public event OnMessengerConfirmationHandler OnMessengerConfirmation;

        #endregion

        #region Logger Event


        public event OnLoggerHandler OnLogger;

        #endregion

        #region onDisconnected Event



            public event OnDisconnectedHandler OnDisconnected;

        #endregion

        #region On Secondary Disconnection Event


        public event OnSecondaryDisconnectionHandler OnSecondaryDisconnection;

        #endregion

        #region On GUI Subscription Event


        public event OnSubscriptionDownloadedHandler OnSubscriptionDownloaded;

        #endregion
        
        #region On Secondary Connection Event


        public event OnSecondaryConnectionHandler OnSecondaryConnection;

        #endregion

        #region On General

        public event OnGeneralHandler OnGeneral;

        #endregion

        #region On General Conformation Error


        public event OnGeneralConformatioErrorHandler OnGeneralConformatioError;

        #endregion

        #region On TRailing Report Update


        public event OnTrailingReportUpdateHandler OnTrailingReportUpdate;

        #endregion        

                    #region OnExchangeConfirmation Event
        /// <summary>
        /// Static, so handlers attach to the type and hear confirmations from every exchange
        /// instance, not one.
        /// </summary>
        public static event OnExchangeConfirmationHandler OnExchangeConfirmation;
        #endregion

        #region OnInitiateLogin Event
        
        
        public event OnInitiateLoginHandler OnInitiateLogin;
       
        #endregion

        /// <summary>
        /// The name argument is forwarded as the event's reportType.
        /// </summary>
        public void RaiseOnTrailingReport(string name, string orderId, string orderPrice, string triggerPrice, string trailingStartPrice, string targetPrice)
        {
            if (OnTrailingReportUpdate != null)
            {
                OnTrailingReportUpdate(name, orderId, orderPrice, triggerPrice, trailingStartPrice, targetPrice);
            }
        }

        /// <summary>
        /// Use to put the data received from board to queue. 
        /// After putting in queue <see> EnQueue </see> notifies the Parser Private Thread to parse the data.
        /// </summary>
        /// <param name="data"></param>
        public void EnQueue(string[] data)
        {
            try
            {
                // Before Init, mainQueue is null, so this throws a NullReferenceException that is
                // caught and logged instead of reaching the caller.
                mainQueue.Enqueue(data);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This overload always raises with isExchangeConfirmation false; the message-only overload
        /// below raises the separate colorless event instead.
        /// </summary>
        public void RaiseOnOrderTradeConfirmation(string message, System.Windows.Media.Brush orderBrush)
        {
            if (OnOrderTradeConfirmation != null)
            {
                OnOrderTradeConfirmation(message, orderBrush,false);
            }
        }

        public void RaiseOnOrderTradeConfirmation(string message)
        {
            if (OnOrderTradeConfirmationColorless != null)
            {
                OnOrderTradeConfirmationColorless(message);
            }
        }

               
        /// <summary>
        /// A subscriber exception is caught and logged, so it never reaches the code that raised
        /// the event.
        /// </summary>
        public void RaiseOnResponseIgnitePerformance(List<IgnitePerformance> lstIgnitePerf)
        {
            try
            {
                if (OnResponseIgnitePerformance != null)
                {
                    OnResponseIgnitePerformance(lstIgnitePerf);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogger(this, "RaiseOnResponseIgnitePerformance" + ex.Message);
            }
        }

        public void RaisOnResponseIgniteMentor(List<IgniteSummaryData> lstIgniteSumm)
        {
            // This method raises OnIgnSummaryResponse. Subscriber exceptions are logged rather
            // than thrown, as in RaiseOnResponseIgnitePerformance.
            try
            {
                if (OnIgnSummaryResponse != null)
                {
                    OnIgnSummaryResponse(lstIgniteSumm);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogger(this, "RaisOnResponseIgniteMentor" + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the two methods above there is no try block, so a subscriber exception propagates
        /// to the caller.
        /// </summary>
        public void RaisOnResponseIgniteCallPerf(Constants.TradeRequestTranCode transcode)
               {
                  if (OnResponseIgnCallPerformanceVM != null)
                {
                            OnResponseIgnCallPerformanceVM(transcode) ;
                       }
               }

        
        public void RaiseOnDisconnected(string message)
        {
            if (OnDisconnected != null)
            {
                OnDisconnected(message);
            }
        }


        /// <summary>
        /// Initalizes the object.
        /// </summary>
        /// <param name="code">Code for the handling exchange. ex. NSE, FN etc.</param>
        /// <param name="name">The exchange name.</param>
        /// <param name="access">The exchange access status.</param>
        public void Init(Constants.ExCode exCode, string code, string name,
                               bool access, int threadCount)
        {
            // Order matters: ExchangeCode and name come first, then the queues, then the threads,
            // because InitializeThreads reads the queue fields and the name.
            this.ExchangeCode = exCode;
            this.name = name;
            this.IsAccessable = access;
            this.mainQueue = new CQueue<string[]>(this.name + "main queue");
            this.dequeData = new CQueue<string[]>(this.name + "deque data");
            // Sentinel shared by both queues; ProcessQueue compares it by reference, so only this
            // exact array object stops a thread, and an array with the same contents arriving from
            // the board would be parsed as data.
            string[] threadAbortString = new string[] { string.Empty, string.Empty, "$$", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "6", string.Empty, "6", "$$" };
            mainQueue.ThreadAbortString = threadAbortString;
            dequeData.ThreadAbortString = threadAbortString;
            // Threads are only created here; Start has to be called to run them.
            this.InitMainWorkThreads(threadCount);
        }

        public void Start()
        {
            this.StartMainWorkThreads();
        }

        public void Stop()
        {
            this.StopMainWorkThreads();
        }

        private void InitMainWorkThreads(int threadCount)
        {
            // With threadCount 3 this yields six threads in all, three per queue.
            this.InitializeThreads(ref this.workThreads, "WO", threadCount);
            this.InitializeThreads(ref parserThreads, "Parser", threadCount);
        }

        private void StartMainWorkThreads()
        {
            // Calling Start twice without a new Init makes Thread.Start throw ThreadStateException
            // on threads already started.
            this.StartThreads(this.workThreads);
            this.StartThreads(this.parserThreads);
        }

        private void StopMainWorkThreads()
        {
            // Returns without waiting for the threads to finish; each ends when it reaches its
            // sentinel.
            this.StopThreads(this.workThreads);
            this.StopThreads(this.parserThreads);
        }

        public void RaiseGeneral(string transCode, string message)
        {
            if (OnGeneral != null)
            {
                OnGeneral(transCode, message);
            }
        }

        public void RaiseOnLogger(string msg)
        {
            if (OnLogger != null)
            {
                OnLogger(this, msg);
            }
        } 

        /// <summary>
        /// Creates threadCount background threads of one kind, not started yet. "Parser" threads take the
        /// board's data that EnQueue puts in the main queue; "WO" threads take the items of dequeData. Each
        /// item is handed with its header (which keeps the reply as it came, RawDataRcvd) to the exchange's ParseData.
        /// </summary>
        private void InitializeThreads(ref List<Thread> threads, string kind, int threadCount)
        {
            threads = new List<Thread>();
            // The queue is chosen once here and captured by each thread's lambda, so later changes
            // to the fields do not redirect threads already created.
            CQueue<string[]> queue = kind == "Parser" ? mainQueue : dequeData;
            for (int i = 0; i < threadCount; i++)
            {
                // Capturing the local queue, not i, keeps every thread tied to the right queue.
                Thread thread = new Thread(() => ProcessQueue(queue));
                // Culture-sensitive parsing and formatting inside ParseData on this thread follow
                // Constants.AppCulterInfo rather than the system default.
                thread.CurrentCulture = Constants.AppCulterInfo;
                // For example, an exchange named "NSE" gets threads "NSEParser0", "NSEParser1" and
                // "NSEWO0".
                thread.Name = this.name + kind + i.ToString();
                // Background threads do not keep the process alive on exit.
                thread.IsBackground = true;
                threads.Add(thread);
            }
        }

        private void StartThreads(List<Thread> threads)
        {
            if (threads != null)
            {
                threads.ForEach(thread => thread.Start());
            }
        }

        /// <summary>
        /// Puts one abort string in the threads' queue for each thread, so each leaves its loop, and forgets them.
        /// </summary>
        private void StopThreads(List<Thread> threads)
        {
            if (threads != null)
            {
                // Reference comparison of the list picks the queue, so it must be called with the
                // workThreads or parserThreads field itself.
                CQueue<string[]> queue = threads == parserThreads ? mainQueue : dequeData;
                // One sentinel per thread: each thread exits at the first sentinel it dequeues, so
                // three threads need three sentinels.
                threads.ForEach(thread => queue.Enqueue(queue.ThreadAbortString));
                // After this the lists are empty, so a later Start runs nothing until Init creates
                // new threads.
                threads.Clear();
            }
        }

        private void ProcessQueue(CQueue<string[]> queue)
        {
            string[] data;
            // The loop also ends if Dequeue returns null; the sentinel check uses reference
            // equality on the array.
            while ((data = queue.Dequeue()) != null && data != queue.ThreadAbortString)
            {
                try
                {
                    // RawDataRcvd keeps the row joined with "|", for example {"A","B","C"} becomes
                    // "A|B|C".
                    ParseData(new OrderReportHeader(data) { RawDataRcvd = string.Join("|", data) }, data);
                }
                catch (Exception ex)
                {
                    // Logging instead of rethrowing keeps one bad row from ending the thread's
                    // loop.
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                }
            }
        }
    }
}
