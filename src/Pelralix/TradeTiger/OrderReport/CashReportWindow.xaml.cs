/*
 * A WPF user control for a cash report that builds its UI in the constructor and owns a one-second
 * System.Timers.Timer. Each Elapsed event comes in on a worker thread, and RequestTimer_Tick hands
 * it to the control's Dispatcher. There ProcessRequestTimer advances a time span by one second.
 * The constructor creates and wires the timer but does not start it.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Timers;
using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {

        BarButtonItem mtmMenuLinkButton;
        System.Timers.Timer tmrRequestTimer;
        string currentCustomerId = string.Empty;
        string currentSegment;
        bool isFirstLoad;
        TableView currentTableView;
        TableView detailTableView;
        double gridHeight;
        bool isRequestPending;
        bool isDataLoaded;
        bool isRefreshRequired;
        string filterText = string.Empty;
        bool isReportLoaded;
        bool isColumnChooserLoaded;
        public event Action<string, Constants.BrowserOption, string, string> OnOpenEODReportNew;
        bool IsErrorMessageShown, IsErrorMessageShown1;
        int ProceedButtonCounter = 0;

        public CashReportWindow()
        {
            InitializeComponent();
            // The interval is in milliseconds, so 1000d gives one tick per second; a
            // System.Timers.Timer raises Elapsed off the UI thread.
            tmrRequestTimer = new System.Timers.Timer(1000d);
            tmrRequestTimer.Elapsed += new ElapsedEventHandler(RequestTimer_Tick);
            // Bindings inside grdColumnChooser resolve against this control's own members.
            grdColumnChooser.DataContext = this;
            InitializeReport();
        }

        #region Set ToolTip and Flow Direction

        #endregion

        #region RequestTimer_Tick

        void RequestTimer_Tick(object sender, ElapsedEventArgs e)
        {
            try
            {

                // BeginInvoke queues the work on the UI thread without blocking the timer thread,
                // since UI elements may only be touched from the dispatcher thread.
                this.Dispatcher.BeginInvoke(new Action(ProcessRequestTimer), new object[0]);

            }
            catch (Exception ex)
            {
                // This catch covers only failures while queuing; an exception inside
                // ProcessRequestTimer is raised later on the UI thread, outside this try.
                GeneralEvents.Reference.Log("Failed to pop up portfolio window.", ex.Message + " [Error: " + ex.StackTrace);
            }
        }

        #endregion

        #region InitializeReport

        /// <summary>
        /// Sets up the window's named elements once InitializeComponent has made them: the
        /// customer list (InitUI).
        /// </summary>
        void InitializeReport()
        {
            InitUI();
        }

        #endregion

        #region ProcessRequestTimer

        /// <summary>
        /// The request timer's work on the UI thread, once a second while the timer runs: the view
        /// model's time span goes on by a second.
        /// </summary>
        void ProcessRequestTimer()
        {
            AddTimeSpanSecond();
        }

        #endregion
    }
}
