/*
 * Provides the portfolio Greeks watch control's public event subscriptions, the helpers that raise
 * them, the lifecycle of its two background worker threads, theme switching, and accessors tied to
 * the grid's focused row. Each custom event accessor updates its private delegate field with a
 * lock-free compare-and-swap loop, so handlers can be added or removed from any thread. The worker
 * threads live in the fields dw and dj. Restarting them aborts whatever those fields hold, clears
 * them to null, then assigns new named background threads. The thread, theme and grid methods
 * catch their own exceptions and write them to the shared error log rather than letting them
 * propagate.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Threading;
using System.Runtime.InteropServices;
using System.Data;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;
using System.Reflection;
using Pelralix.TradeTiger.AdvanceOptionChain;
#endregion
namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        #region Events
        /// <summary>
        /// Subscriptions are stored in singleScripRemovedEvent, which RaiseOnSingleScripRemoved
        /// invokes with the sender, ToolWindowKey, exchange name and scrip code.
        /// </summary>
        public event OnSingleScripRemovedEventHanlder OnSingleScripRemoved
        {
            add
            {
                // The current list is read once before the loop. If another thread changes the
                // field meanwhile, CompareExchange hands back that newer list and the loop retries
                // on it instead of overwriting the other thread's change.
                OnSingleScripRemovedEventHanlder handler = singleScripRemovedEvent;
                OnSingleScripRemovedEventHanlder assumedValue;
                do
                {
                    assumedValue = handler;
                    // Delegate.Combine builds a new invocation list and leaves the old one intact,
                    // so the snapshot in assumedValue stays valid for the comparison below;
                    // combining with a null handler leaves the list as it was.
                    OnSingleScripRemovedEventHanlder newValue = (OnSingleScripRemovedEventHanlder)Delegate.Combine(
                        assumedValue, value);
                    // The swap happens only if the field still equals assumedValue, and the call
                    // returns the field's prior value. For example, thread A snapshots list L,
                    // thread B swaps in L+b, A's CompareExchange returns L+b, which differs from
                    // L, so A loops and writes L+b+a.
                    handler = System.Threading.Interlocked.CompareExchange(ref singleScripRemovedEvent, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            // Removal uses the same retry loop as add, so concurrent add and remove calls cannot
            // lose each other's changes.
            remove
            {
                OnSingleScripRemovedEventHanlder handler = singleScripRemovedEvent;
                OnSingleScripRemovedEventHanlder assumedValue;
                do
                {
                    assumedValue = handler;
                    // Delegate.Remove drops the last occurrence of the handler. Removing a handler
                    // that is not in the list returns the list unchanged, and removing the only
                    // handler yields null, which the raise helpers treat as having no subscribers.
                    OnSingleScripRemovedEventHanlder newValue = (OnSingleScripRemovedEventHanlder)Delegate.Remove(
                        assumedValue, value);
                    // Same success test as in add: the loop ends only when the field still held
                    // the snapshot at the moment of the swap.
                    handler = System.Threading.Interlocked.CompareExchange(ref singleScripRemovedEvent, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor over multipleScripsRemovedEvent, which
        /// RaiseOnMultipleScripRemoved invokes with ToolWindowKey and the removed items.
        /// </summary>
        public event OnMultipleScripRemovedEventHanlder OnMultipleScripRemoved
        {
            add
            {
                OnMultipleScripRemovedEventHanlder handler = multipleScripsRemovedEvent;
                OnMultipleScripRemovedEventHanlder assumedValue;
                do
                {
                    assumedValue = handler;
                    OnMultipleScripRemovedEventHanlder newValue = (OnMultipleScripRemovedEventHanlder)Delegate.Combine(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref multipleScripsRemovedEvent, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove
            {
                OnMultipleScripRemovedEventHanlder handler = multipleScripsRemovedEvent;
                OnMultipleScripRemovedEventHanlder assumedValue;
                do
                {
                    assumedValue = handler;
                    OnMultipleScripRemovedEventHanlder newValue = (OnMultipleScripRemovedEventHanlder)Delegate.Remove(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref multipleScripsRemovedEvent, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor pattern, stored in the AddInPortfolioWatch field.
        /// </summary>
        public event OnAddInPortfolioWatchEventHandler OnAddInPortfolioWatch
        {
            add
            {
                OnAddInPortfolioWatchEventHandler handler = AddInPortfolioWatch;
                OnAddInPortfolioWatchEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnAddInPortfolioWatchEventHandler newValue = (OnAddInPortfolioWatchEventHandler)Delegate.Combine(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref AddInPortfolioWatch, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove
            {
                OnAddInPortfolioWatchEventHandler handler = AddInPortfolioWatch;
                OnAddInPortfolioWatchEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnAddInPortfolioWatchEventHandler newValue = (OnAddInPortfolioWatchEventHandler)Delegate.Remove(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref AddInPortfolioWatch, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor pattern, stored in the LoadAddScrip field.
        /// </summary>
        public event OnLoadAddscripEventHandler OnloadAddScrip
        {
            add
            {
                OnLoadAddscripEventHandler handler = LoadAddScrip;
                OnLoadAddscripEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnLoadAddscripEventHandler newValue = (OnLoadAddscripEventHandler)Delegate.Combine(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref LoadAddScrip, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove
            {
                OnLoadAddscripEventHandler handler = LoadAddScrip;
                OnLoadAddscripEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnLoadAddscripEventHandler newValue = (OnLoadAddscripEventHandler)Delegate.Remove(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref LoadAddScrip, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor pattern, stored in the SendOrder field.
        /// </summary>
        public event OnSendOrderEventHandler OnSendOrder
        {
            add
            {
                OnSendOrderEventHandler handler = SendOrder;
                OnSendOrderEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnSendOrderEventHandler newValue = (OnSendOrderEventHandler)Delegate.Combine(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref SendOrder, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove
            {
                OnSendOrderEventHandler handler = SendOrder;
                OnSendOrderEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnSendOrderEventHandler newValue = (OnSendOrderEventHandler)Delegate.Remove(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref SendOrder, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor pattern, stored in the SendBulkOrderEvent field.
        /// </summary>
        public event OnSendBulkOrderEventHandler OnSendBulkOrder
        {
            add
            {
                OnSendBulkOrderEventHandler handler = SendBulkOrderEvent;
                OnSendBulkOrderEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnSendBulkOrderEventHandler newValue = (OnSendBulkOrderEventHandler)Delegate.Combine(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref SendBulkOrderEvent, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove
            {
                OnSendBulkOrderEventHandler handler = SendBulkOrderEvent;
                OnSendBulkOrderEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnSendBulkOrderEventHandler newValue = (OnSendBulkOrderEventHandler)Delegate.Remove(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref SendBulkOrderEvent, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessor pattern, stored in the loadPortfolioScripsEventHandler
        /// field.
        /// </summary>
        public event OnLoadPortfolioScripsEventHandler OnLoadPortfolioScrips
        {
            add
            {
                OnLoadPortfolioScripsEventHandler handler = loadPortfolioScripsEventHandler;
                OnLoadPortfolioScripsEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnLoadPortfolioScripsEventHandler newValue = (OnLoadPortfolioScripsEventHandler)Delegate.Combine(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref loadPortfolioScripsEventHandler, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove
            {
                OnLoadPortfolioScripsEventHandler handler = loadPortfolioScripsEventHandler;
                OnLoadPortfolioScripsEventHandler assumedValue;
                do
                {
                    assumedValue = handler;
                    OnLoadPortfolioScripsEventHandler newValue = (OnLoadPortfolioScripsEventHandler)Delegate.Remove(
                        assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref loadPortfolioScripsEventHandler, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Forwards one added scrip to OnSingleScripAdded subscribers with this control as sender;
        /// when nothing is subscribed the call does nothing.
        /// </summary>
        public void RaiseOnSingleScripAdded(string exchName, string scripCode, string exchShortName, string scripName)
        {

            if (OnSingleScripAdded != null)
            {
                OnSingleScripAdded(this, exchName, scripCode, exchShortName, scripName);
            }

        }

        /// <summary>
        /// Unlike the other raise helpers, this passes only the item list, with no sender or tool
        /// window key.
        /// </summary>
        public void RaiseOnMultipleScripsAdded(List<MarketWatchItem> items)
        {

            if (OnMultipleScripsAdded != null)
            {
                OnMultipleScripsAdded(items);
            }

        }

        /// <summary>
        /// The removal events carry ToolWindowKey as their second argument, which the add helpers
        /// do not pass.
        /// </summary>
        public void RaiseOnSingleScripRemoved(string exchName, string scripCode)
        {
            if (singleScripRemovedEvent != null)
            {
                singleScripRemovedEvent(this, ToolWindowKey, exchName, scripCode);
            }
        }

        public void RaiseOnMultipleScripRemoved(List<MarketWatchItem> marketWatchItems)
        {

            if (multipleScripsRemovedEvent != null)
            {
                // The list is handed to subscribers as is, so any change they make to it is
                // visible to the caller.
                multipleScripsRemovedEvent(this, ToolWindowKey, marketWatchItems);
            }
        }
        #endregion

        #region Public Methods

        #region onFNO Turnover from PortFolio Filter
        #endregion
   


        /// <summary>
        /// Restarts both workers. It first stops whatever threads are in dw and dj and then creates
        /// fresh ones, so calling it while they run replaces them rather than adding a second pair.
        /// </summary>
        private void KillPortfolioGreeksWatchThreads()
        {
            try
            {
                // Stopping first leaves dw and dj null, and CreateAndStartThread then assigns the
                // new Thread objects through its ref parameter.
                StopPortfolioThreads();

                // The key picks the thread body: "updateMarketWatchItemThread" runs
                // PortfolioGreekWatch_CalculatePNL into dw, and "calculatePLThread" runs
                // Processdatagrid into dj.
                this.CreateAndStartThread(ref dw, "updateMarketWatchItemThread");
                this.CreateAndStartThread(ref dj, "calculatePLThread");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
        }

        /// <summary>
        /// Each field is checked here before KillThread, which also checks for null itself; in both
        /// paths the field ends up null.
        /// </summary>
        private void StopPortfolioThreads()
        {
            try
            {
                if (this.dw != null)
                {
                    this.KillThread(ref this.dw);
                }
                if (this.dj != null)
                {
                    this.KillThread(ref this.dj);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
        }

        /// <summary>
        /// Chooses the thread body from threadKey, names the thread after the key, marks it as a
        /// background thread and starts it. Errors from creation or Start are logged and not
        /// rethrown.
        /// </summary>
        private void CreateAndStartThread(ref Thread thread, string threadKey)
        {
            try
            {
                if (threadKey != null)
                {
                    // Keys are matched by exact, case-sensitive string equality; a key that
                    // matches neither leaves the thread passed in unchanged.
                    if (threadKey == "updateMarketWatchItemThread")
                    {
                        thread = new Thread(this.PortfolioGreekWatch_CalculatePNL);
                    }
                    else if (threadKey == "calculatePLThread")
                    {
                        thread = new Thread(this.Processdatagrid);
                    }
                }

                // Naming the thread with its key makes it identifiable in a debugger's thread
                // list.
                thread.Name = threadKey;
                // Background threads do not keep the process alive, so these workers end when the
                // application's foreground threads exit.
                thread.IsBackground = true;
                thread.Start();
            }
            catch (ThreadStateException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (System.Security.SecurityException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (OutOfMemoryException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (ThreadAbortException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
        }

        /// <summary>
        /// Aborts the given thread and clears the caller's reference to it.
        /// </summary>
        private void KillThread(ref Thread thread)
        {
            if (thread == null)
                return;

            try
            {
                // Thread.Abort asks the runtime to raise ThreadAbortException inside the target
                // thread and does not wait for that thread to finish.
                thread.Abort();
            }
            catch (System.Security.SecurityException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (ThreadStateException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (ThreadAbortException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            finally
            {
                // Because this runs in finally, the caller's field is cleared whether or not Abort
                // succeeded.
                thread = null;
            }
        }

        /// <summary>
        /// Replaces the control's merged resource dictionaries with the single given theme.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing first stops earlier themes from piling up. With several merged
                // dictionaries the later ones win key lookups, and older entries could still
                // resolve keys that the new theme lacks.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
        }
        #endregion
        public Tick FetchTick()
        {
            try
            {
                int nRow = this.grdView1.FocusedRowHandle;
                return null;


            }
            catch (Exception ex)
            {
                // This log entry includes the stack trace before the message, unlike the thread
                // and theme handlers.
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + " Exception:" + ex.StackTrace + ex.Message);
                return null;
            }
        }
        public MarketWatchItem FetchportfolioGreekswatchItem()
        {
            MarketWatchItem markwatchitem = new MarketWatchItem();
            try
            {
                int nRow = this.grdView1.FocusedRowHandle;
                return markwatchitem;
            }catch (Exception ex)
            {
                // After logging, control falls through to the return below, so the caller still
                // receives the item created at the start.
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + " Exception:" + ex.StackTrace + ex.Message);               
            }
            return markwatchitem;
        }

    }
}
