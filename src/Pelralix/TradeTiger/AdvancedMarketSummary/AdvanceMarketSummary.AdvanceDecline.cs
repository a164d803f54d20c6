/*
 * Exposes settings and events of the market summary control and takes market ADS updates from
 * other threads. Each property reads and writes its own private backing field with no checks. Each
 * event's add and remove accessors combine or remove handlers on a private delegate field, so that
 * field holds the subscribers. The four exchange update methods queue SetADSData on the control's
 * Dispatcher, so the data is applied on the UI thread after the caller has returned. Unhandled
 * dispatcher exceptions are passed to the shared exception publisher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        #region Properties Region API
        /// <summary>
        /// The setter stores any value as given, including null, and raises no change notification.
        /// </summary>
        public string LastRequestId
        {
            get { return k; }
            set { k = value; }
        }

        public string exchangeCode
        {
            get { return l; }
            set { l = value; }
        }

        public string rdButtonValue
        {
            get { return m; }
            set { m = value; }
        }

        public string ActiveExchName
        {
            get { return n; }
            set { n = value; }
        }

        public string PrevExchName
        {
            get { return o; }
            set { o = value; }
        }

        public string type
        {
            get { return p; }
            set { p = value; }
        }

        /// <summary>
        /// Any int is stored as given; no range is enforced here.
        /// </summary>
        public int BasicConditionFlag
        {
            get { return q; }
            set { q = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so changes to its contents are seen by
        /// everything holding it.
        /// </summary>
        private List<string> Indices
        {
            get { return r; }
            set { r = value; }
        }

        /// <summary>
        /// Replacing the list through this setter raises no notification; only edits to the stored
        /// BindingList raise its own list events.
        /// </summary>
        public BindingList<TimeFrame> lstHourlyTimeFrame
        {
            get { return am; }
            set { am = value; }
        }

        public bool IsShowHide
        {
            get { return ap; }
            set { ap = value; }
        }
        #endregion
        #region Events Region API
        /// <summary>
        /// Removing a handler that was never added leaves the delegate field unchanged, as delegate
        /// removal does.
        /// </summary>
        public event OnAddScripHandler OnAddScrip
        {
            add { aq += value; }
            remove { aq -= value; }
        }

        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary
        {
            add { ar += value; }
            remove { ar -= value; }
        }

        public event OnConvertToScanHandler OnConvertToScan
        {
            add { at += value; }
            remove { at -= value; }
        }

        public event OnMktSummaryMouseUpHanlder OnMktSummaryMouseUp
        {
            add { au += value; }
            remove { au -= value; }
        }

        public event OnMktSummaryMouseDoubleClickHanlder OnMktSummaryMouseDoubleClick
        {
            add { av += value; }
            remove { av -= value; }
        }

        public event OnSendFeedRequestHanlder OnSendFeedRequest
        {
            add { aw += value; }
            remove { aw -= value; }
        }

        public event OnRequestHandler OnRequest
        {
            add { ax += value; }
            remove { ax -= value; }
        }

        public event OnAdvanceRequestHandler OnAdvanceIndexUpdateRequest
        {
            add { ay += value; }
            remove { ay -= value; }
        }

        public event OnOptionChainHandler OnOptionChain
        {
            add { az += value; }
            remove { az -= value; }
        }

        public event OnAddScripHandlerForHeatMap OnAddScripForHeatMap
        {
            add { ba += value; }
            remove { ba -= value; }
        }

        public event OnTickUpdateHandler OnTickUpdate
        {
            add { bb += value; }
            remove { bb -= value; }
        }
        #endregion
        #region Pelralix APP related API


        /// <summary>
        /// The published text is GetFullException's output followed directly by the message, with
        /// no separator; e.Handled is left as it was.
        /// </summary>
        void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            GeneralEvents.PublishException(GeneralEvents.Reference, this, e.Exception.GetFullException() + e.Exception.Message);
        }



        /// <summary>
        /// BeginInvoke returns at once. The delegate captures objADS, and SetADSData runs later on
        /// the dispatcher thread, in order with other Normal-priority work.
        /// </summary>
        public void UpdateBSEADS(MarketADS objADS)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                SetADSData(objADS);
            }));
        }

        /// <summary>
        /// The queuing matches UpdateBSEADS, and no exchange is passed along, so any exchange
        /// distinction must come from objADS itself.
        /// </summary>
        public void UpdateNSEFOADS(MarketADS objADS)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                SetADSData(objADS);
            }));
        }

        /// <summary>
        /// Queues the same SetADSData call at Normal priority, so updates from different exchanges
        /// share one dispatcher queue.
        /// </summary>
        public void UpdateMXADS(MarketADS objADS)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                SetADSData(objADS);
            }));
        }

        /// <summary>
        /// Queues the same SetADSData call; nothing is checked before queuing, so a null objADS
        /// reaches SetADSData unchanged.
        /// </summary>
        public void UpdateNCDEXADS(MarketADS objADS)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                SetADSData(objADS);
            }));
        }

        #endregion

    }
}
