/*
 * Keeps one StrategyPopup window built from the calls returned by GetProductCalls(1) and forwards
 * its chart, order window, new order window and settings requests to this class's own events. The
 * popup is created lazily by InitializePopup and shown by ShowPopup, both queued on the WPF
 * dispatcher because the window must live on the UI thread. A static StrategyMasterDatas event
 * feeds each added or updated call into the popup. InitializePopup, InitializeProps and
 * StrgyCallRefresh all take stMutex around the shared field st.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Windows;
using Pelralix.TradeTiger.StrategyRepository.Views;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Threading;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class PopupDistributor
    {
        #region Event Hander

        /// <summary>
        /// These four delegates match StrategyPopup's own event signatures, so the Raise methods
        /// can be attached to the popup and re-raise its requests unchanged.
        /// </summary>
        public delegate void OnShowChart(StrategyCall strategyCall);
        public delegate void OnShowOrderWindow(OrderInfo orderInfo);
        public delegate void OnShowOrderWindowNew(IOrder orderInfo, Tick tick);
        public delegate void OnShowSettings(object productId, short displayTab);
        public event OnShowChart OnShowChartHandler;
        public event OnShowOrderWindow OnShowOrderWindowHandler;
        public event OnShowOrderWindowNew OnShowOrderWindowHandlerNew;
        public event OnShowSettings OnShowSettingsHandler;

        #endregion

        #region private properties

        /// <summary>
        /// Null until the dispatcher runs the creation that InitializePopup queues;
        /// StrgyCallRefresh sets it back to null.
        /// </summary>
        StrategyPopup st;
        /// <summary>
        /// A separate lock object is needed because Monitor cannot lock on st while st is null.
        /// </summary>
        private object stMutex = new object();

        #endregion

        #region constructor
        public PopupDistributor(bool showPopup)
        {
            // The static event keeps this instance subscribed, so every added or updated call
            // reaches PopupDistributor_OnStrategyCallAddUpdate.
            StrategyMasterDatas.OnStrategyCallAddUpdate += new OnStrategyCallAddUpdateArgs(PopupDistributor_OnStrategyCallAddUpdate);
            InitializePopup();

            // InitializePopup only queues the window's creation through BeginInvoke, so st can
            // still be null here, and then this constructor does not show it.
            if ((st != null) && (st != null) && showPopup) ShowPopup();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Ensures the popup exists, then queues a ShowPopUp call on the dispatcher.
        /// </summary>
        public void EnQData(long stCallID = 0)
        {
            InitializePopup();
            ShowPopup();
        }

        /// <summary>
        /// Creates the popup if needed, then shows it only when AddUpdateCall reports that the call
        /// changed it. This lock is taken on the popup instance, not on stMutex.
        /// </summary>
        void PopupDistributor_OnStrategyCallAddUpdate(Constants.eCRUD eventType, StrategyCall tempCall)
        {
            try
            {
                InitializePopup();
                bool mgenTaken = false;
                // The instance is copied so the object released in finally is the one that was
                // locked, even if st is replaced meanwhile; if st is still null, Monitor.Enter
                // throws and the outer catch raises an alert.
                StrategyPopup tempSt = st;
                try
                {
                    Monitor.Enter(tempSt, ref mgenTaken);
                    if (st.AddUpdateCall(tempCall))
                    {
                        ShowPopup();
                    }
                }
                finally
                {
                    if (mgenTaken)
                        Monitor.Exit(tempSt);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseSendAlert("PopupDistributor_OnStrategyCallAddUpdate", e);
            }
        }

        private void InitializeProps()
        {
            try
            {
                // A width of 40 passes the minimum of 5 and becomes 40 × 1000 = 40000, and opacity
                // 1.0 stays above its 0.5 floor.
                int popUpWidth = 40;
                var tempOpacity = 1.0;
                if (tempOpacity < 0.5)
                    tempOpacity = 0.5;
                if (popUpWidth < 5) popUpWidth = 5;

                bool mgenTaken = false;
                try
                {
                    Monitor.Enter(stMutex, ref mgenTaken);
                    st.Left = 2000;
                    st.Top = 2000;
                    st.Width = popUpWidth * 1000;
                    st.Opacity = tempOpacity;
                    st.AllRefresh = true;
                }
                finally
                {
                    if (mgenTaken) Monitor.Exit(stMutex);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseSendAlert("InitializeProps", ex); }
        }

        /// <summary>
        /// Drops the current reference under the lock, then builds a new popup from a fresh
        /// GetProductCalls(1) result.
        /// </summary>
        public void StrgyCallRefresh()
        {
            bool mgenTaken = false;
            try
            {
                Monitor.Enter(stMutex, ref mgenTaken);
                st = null;
            }
            finally
            {
                if (mgenTaken) Monitor.Exit(stMutex);
            }
            InitializePopup();
        }

        #endregion

        #region private methods        
        /// <summary>
        /// Creates the popup only while st is null, so repeated calls reuse one window, but
        /// InitializeProps resets its position, size and opacity on every call.
        /// </summary>
        public void InitializePopup()
        {
            try
            {
                bool mgenTaken = false;
                try
                {
                    Monitor.Enter(stMutex, ref mgenTaken);
                    if (st == null)
                    {
                        IList<StrategyCall> tempCallList = StrategyMasterDatas.Reference.GetProductCalls(1);
                        // With no calls, returning here releases stMutex through finally, skips
                        // InitializeProps and leaves st null.
                        if (tempCallList.Count == 0) return;

                        // WPF windows belong to the thread that creates them, so the window is
                        // built on the dispatcher thread. BeginInvoke returns at once, so st is
                        // assigned later, after stMutex has been released.
                        Object mytimingThread1 = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            st = new StrategyPopup(tempCallList);
                            st.OnShowChartHandler += new StrategyPopup.OnShowChart(RaiseShowChart);
                            st.OnShowOrderWindowHandler += new StrategyPopup.OnShowOrderWindow(RaiseShowOrderWindow);
                            st.OnShowOrderWindowHandlerNew += new StrategyPopup.OnShowOrderWindowNew(RaiseShowOrderWindowNew);
                            st.OnShowSettingsHandler += new StrategyPopup.OnShowSettings(RaiseShowSettings);
                        }));
                    }
                }
                finally
                {
                    if (mgenTaken) Monitor.Exit(stMutex);
                }
                // Runs after the lock is released and takes stMutex itself.
                InitializeProps();
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseSendAlert("Error:", ex); }
        }

        private void RaiseShowSettings(object productId, short displayTab)
        {
            if (OnShowSettingsHandler != null)
                OnShowSettingsHandler(productId, displayTab);
        }

        private void RaiseShowOrderWindow(OrderInfo orderInfo)
        {
            if (OnShowOrderWindowHandler != null)
                OnShowOrderWindowHandler(orderInfo);
        }

        private void RaiseShowOrderWindowNew(IOrder orderInfo, Tick tick)
        {
            if (OnShowOrderWindowHandlerNew != null)
                OnShowOrderWindowHandlerNew(orderInfo, tick);
        }

        private void RaiseShowChart(StrategyCall strategyCall)
        {
            // Unlike the other forwarders, this one catches exceptions thrown by chart handlers
            // and reports them as alerts.
            try
            {
                if (OnShowChartHandler != null)
                    OnShowChartHandler(strategyCall);
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseSendAlert("Error:", ex); }
        }

        public void ClosePopUp()
        {
            try
            {
                // Closes the current window but leaves st referring to it.
                if (st != null) st.Close();
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseSendAlert("ClosePopUp", ex); }
        }
        private void ShowPopup()
        {
            // st is read when the queued delegate runs on the UI thread, not when it is queued.
            Object mytimingThread1 = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                st.ShowPopUp();
            }));
        }
        #endregion

    }
}
