/*
 * Turns queued pop-up requests into research, close-research and live-test alert windows, all of
 * which live on one lazily started WPF dispatcher thread. A background poster thread takes each
 * object[] request from queue. On the first request it starts the dispatcher thread and waits
 * until that thread publishes its Dispatcher, then posts each request there with BeginInvoke.
 * ShowPopUpScreen creates the needed window on first use and calls it according to the name in
 * element 0. Settings, order and bulk-order events from the windows are relayed to this class's
 * own events.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.Research
{
    public class PopUpAlertTool
    {
        // Variables
        #region Variables
        Thread posterThread;
        public CQueue<Object> queue = new CQueue<object>("RESERCH POP-UP SCREENS");

        /// <summary>
        /// Each window field stays null until ShowPopUpScreen first needs that window, and the same
        /// instance is reused for every later request.
        /// </summary>
        ResearchAlertTool resAlert;
        CloseResearchAlertTool closeResAlert;
        TestAlertTool testAlert;
        /// <summary>
        /// Assigned by RunPopUpDispatcher on the pop-up thread before popUpDispatcherReady is set.
        /// </summary>
        Dispatcher popUpDispatcher;
        /// <summary>
        /// Starts unsignalled and, being manual-reset, stays signalled once RunPopUpDispatcher sets
        /// it.
        /// </summary>
        ManualResetEvent popUpDispatcherReady = new ManualResetEvent(false);
        #endregion
        #region Constructor/Destructor
        // Constructor
        #region PopUp Alert Tool
        public PopUpAlertTool()
        {
            try 
	        {	        

                // The poster thread only waits on the queue and hands each request to the shared
                // pop-up dispatcher thread, so it never waits for a pop-up to finish.
                posterThread = new Thread(new ThreadStart(PosterProcessCommand));
                posterThread.SetApartmentState(ApartmentState.STA);
                posterThread.IsBackground = true;
                posterThread.Name = "RESERCH POP-UP SCREENS";
                posterThread.Start();
	        }
	        catch (Exception ex)
	        {
                GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "Initialize TableControl" + "-" + ex.Message + "-" + ex.StackTrace);
            } 
        }
        #endregion
        #endregion

        #region Methods
        // Methods

        #region Private Methods
        void PosterProcessCommand()
        {

            while (true)
            {
                try
                {
                    object preData = queue.Dequeue();
                   // Only a request that finds no dispatcher starts the thread. WaitOne holds this
                   // thread until RunPopUpDispatcher has stored popUpDispatcher, so the
                   // BeginInvoke below does not see null.
                   if (popUpDispatcher == null)
                   {
                   //Load popup in WPF STA Thread
                   Thread thrdWPF = new Thread(new ThreadStart(RunPopUpDispatcher));
                   thrdWPF.SetApartmentState(ApartmentState.STA);
                   thrdWPF.IsBackground = true;
                   thrdWPF.Name = "PopUp";
                   thrdWPF.Start();
                   popUpDispatcherReady.WaitOne();
                   }
                   // BeginInvoke returns at once. Operations posted at one priority run in the
                   // order posted, so requests keep their queue order.
                   popUpDispatcher.BeginInvoke(new Action<object>(ShowPopUpScreen), preData);
                }
                catch (ThreadAbortException ex)
                {
                    // On .NET Framework the runtime rethrows ThreadAbortException after this
                    // block, ending the loop. Other exceptions are logged and the next request is
                    // taken.
                    GeneralEvents.Reference.Log(GeneralConstants.LOG_MEDIUM, null, "PopUpAlertTool Thread Stop");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "PopUpAlertTool Thread Failed" + "-" + ex.Message + "-" + ex.StackTrace);
                }
            }
        }


       

        private void RunPopUpDispatcher()
        {
            // The dispatcher for this new thread is captured before signalling. Dispatcher.Run
            // then pumps this thread's messages until the dispatcher shuts down, so the thread
            // lives as long as the windows created on it.
            popUpDispatcher = Dispatcher.CurrentDispatcher;
            popUpDispatcherReady.Set();
            Dispatcher.Run();
        }

        /// <summary>
        /// Runs on the shared pop-up dispatcher thread. The switch creates or reuses the matching
        /// alert window.
        /// </summary>
        private void ShowPopUpScreen(object obj)
        {
            try
            {
                object[] array = (object[])obj;
                var strScreen = Convert.ToString(array[0]);
                if (strScreen != null)
                {
                    // ResearchPopUp expects a ResearchPopUpItem, a boxed bool and a string in
                    // elements 1 to 3. The close-research cases expect a List<ResSqOffData> in
                    // element 1. LiveTest expects a boxed int and a boxed double; for example, {
                    // "LiveTest", 3, 0.5 } calls DisplayText(3, 0.5).
                    switch (strScreen)
                    {
                        case "ResearchPopUp":
                            NewResPopUpWin();
                            resAlert.DisplayText(array[1] as ResearchPopUpItem, (bool)array[2], array[3] as String);
                            break;
                        case "UpdateResearchPopUp":
                            NewResPopUpWin();
                            resAlert.AddResCall(array[1] as ResearchPopUpItem);
                            break;
                        case "ShowResearchPopUp":
                            NewResPopUpWin();
                            resAlert.ShowWindow();
                            break;
                        case "CloseResearchPopUp":
                            NewCloseRestPopUpWin();
                            // A missing or wrongly typed element 1 becomes null through as, and
                            // the ObservableCollection constructor then throws
                            // ArgumentNullException.
                            ObservableCollection<ResSqOffData> sqOffData = new ObservableCollection<ResSqOffData>(array[1] as List<ResSqOffData>);
                            closeResAlert.DisplayText(sqOffData);
                            break;
                        case "UpdateCloseResearchPopUp":
                            NewCloseRestPopUpWin();
                            closeResAlert.AddResSqOffCall(new ObservableCollection<ResSqOffData>(array[1] as List<ResSqOffData>));
                            break;
                        case "LiveTest":
                            NewLiveTestPopUpWin();
                            // These casts unbox exactly: a boxed long in element 1 or a float in
                            // element 2 throws InvalidCastException, which the catch below logs.
                            testAlert.DisplayText((int)array[1], (double)array[2]);
                            break;
                        case "ClosePopUp":
                            // If no close-research window exists yet, one is created just so it
                            // can be closed.
                            NewCloseRestPopUpWin();
                            closeResAlert.CloseWindow();
                            break;


                    }
                }
                // Windows shown here stay responsive because the shared dispatcher thread pumps
                // their messages.
            }
            catch (ThreadAbortException ex)
            {
                GeneralEvents.Reference.Log(GeneralConstants.LOG_MEDIUM, null, "PopUpAlertTool Thread Stop");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "PopUpAlertTool Thread Failed" + "-" + ex.Message + "-" + ex.StackTrace);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates the research window once and wires its settings event. A failure is logged here
        /// and leaves resAlert null.
        /// </summary>
        internal void NewResPopUpWin()
        {
            try
            {
                if (resAlert == null)
                {
                    resAlert = new ResearchAlertTool();
                    resAlert.OnEditPopUpSettings += new Pelralix.TradeTiger.Research.ResearchAlertTool.OnEditPopUpSettingsHandler(this.RaiseOpenUserSettings);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(GeneralConstants.LOG_ERROR, this, "PopUpAlertTool Thread Failed" + "-" + ex.Message + "-" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike NewResPopUpWin, this method catches nothing, so construction errors reach the
        /// catch in ShowPopUpScreen.
        /// </summary>
        internal void NewCloseRestPopUpWin()
        {
            if (closeResAlert == null)
            {
                closeResAlert = new CloseResearchAlertTool();
                closeResAlert.OnOrder += new Pelralix.TradeTiger.Research.CloseResearchAlertTool.OnOrderHandler(this.RaiseOrder);
                closeResAlert.OnBulkOrder += new Pelralix.TradeTiger.Research.CloseResearchAlertTool.OnBulkOrderHandler(this.RaiseBulkOrder);
            }
           
        }


        internal void NewLiveTestPopUpWin()
        {
            if (testAlert == null)
            {
                testAlert = new TestAlertTool();
            }
         
        }



        #endregion

        #region Events/Delegates

        public delegate void OnOpenUserSettingsHandler();
        public event OnOpenUserSettingsHandler OnOpenUserSettings;
        /// <summary>
        /// Relays the research window's edit-settings request to OnOpenUserSettings; with no
        /// subscribers it does nothing.
        /// </summary>
        void RaiseOpenUserSettings()
        {
            if (OnOpenUserSettings != null)
            {
                OnOpenUserSettings();
            }
        }

      

        /// <summary>
        /// This event and OnBulkOrder pass the close-research window's single and bulk order
        /// requests on unchanged.
        /// </summary>
        public delegate void OnOrderHandler(TradeTiger.Global.OrderInfo orderInfo,TradeTiger.Global.Constants.MarketWatchAction mktAction);
        public event OnOrderHandler OnOrder;
        void RaiseOrder(OrderInfo orderInfo, MarketWatchAction mktAction)
        {
            if (OnOrder != null)
            {
                OnOrder(orderInfo, mktAction);
            }
        }

        public delegate void OnBulkOrderHandler(OrderInfo orderInfo,List<OrderInfo> OrderInfoList, bool isSqrOff);
        public event OnBulkOrderHandler OnBulkOrder;
        void RaiseBulkOrder(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff)
        {
            if (OnBulkOrder != null)
            {
                OnBulkOrder(orderInfo,OrderInfoList, isSqrOff);
            }
        }

        #endregion

        #endregion
    }
}
