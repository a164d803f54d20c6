using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.IgniteScanner;
using Microsoft.Win32;
using System.IO.Compression;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Speech.Synthesis;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        public static string SelectedIOperator = string.Empty;

        #region public events
        public event OnScanListRequestHandler OnScanListRequest;
        public event OnScanDeleteRequestHandler OnScanDeleteRequest;
        public event OnAddScripHandler OnAddScrip;
        public event OnPriceAlertOpenHandler OnPriceAlertOpen;
        public event OnMarketDepthOpenHandler OnMarketDepthOpen;
        public event OnOptionChainHandler OnOptionChain;
        public event OnChartOpenHandler OnChartOpen;
        public event OnMarketWatchBuySellHanlder OnMarketWatchAction;
        public event OnMarketWatchBuySellHanlderNew OnMarketWatchActionNew;
        public event EventHandler OnSubscribeScanner;
        public event OnScanRunRequestHandler OnScanRunRequest;
        public event OnHeatMapClickHandler OnScanHeatMapClick;
        #endregion

        #region Private Variables
        private static string GetColorRGB = String.Empty;
        private static string HighScanColorRGB = String.Empty;
        private static string LowScanColorRGB = String.Empty;

      
        private Dictionary<string, List<MarketWatchItem>> dictMwCategories = new Dictionary<string, List<MarketWatchItem>>();
        public ObservableCollection<MarketWatchItem> listBind = new ObservableCollection<MarketWatchItem>();
        public ObservableCollection<string> strings = new ObservableCollection<string>();
        List<string> lstOfScripCodes = new List<string>();
        private ObservableCollection<IndexCode> lstIndices = new ObservableCollection<IndexCode>();
        internal static ConditionCollection conditions;
        private ConditionCollection selectedConditions;
        private List<MarketWatchItem> lstMarketWatchItems;
        private CheckBox chkSelected;
        private string currentText = "";
        private ICollectionView ds;
        private BackgroundWorker backgroundWorker1;
        List<object> selectedIndices;
        private ConditionCollection conditionManager;
        private bool isMentor = false;
        public string str;
        public OrderInfo orderInfo;
        public OptionChainInfo optionChainInfo;
        private bool isMentorsAllowed;
        private bool isAllowed;
        private ICollectionView view;
        private string conditionType;
        #endregion

        public List<object> SelectedIndices
        {
            get { return selectedIndices; }
            set { selectedIndices = value; }
        }
        public ObservableCollection<IndexCode> LstIndices
        {
            get { return lstIndices; }
        }

        #region BackGround WorkerProcess

        /// <summary>
        /// Runs on the worker thread and only reports progress. A sweep goes 0, 2, ... 100 at 100
        /// ms per step, about five seconds. It repeats until backgroundWorker1 is asked to cancel, so the caller
        /// must call CancelAsync to end it.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i <= 100; i += 2)
            {
                if (backgroundWorker1.CancellationPending == true) // stop when cancellation was requested
                {
                    break;
                }

                backgroundWorker1.ReportProgress(i);

                System.Threading.Thread.Sleep(100);

                // Setting i to 0 here and then adding 2 makes the next report 2, not 0. Every
                // sweep after the first starts at 2.
                if (i >= 100)
                {
                    // reset progress if it's over 100
                    i = 0;
                }
            }
        }

        /// <summary>
        /// Raised on the thread that started backgroundWorker1, so ge can be set directly without a dispatcher.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ge.Value = e.ProgressPercentage;
        }

        #endregion BackGround WorkerProcess

        /// <summary>
        /// Passes the order on only when something has subscribed to OnMarketWatchAction. With no handler, the
        /// request is dropped silently.
        /// </summary>
        private void OnOrderRequest(Pelralix.TradeTiger.Global.OrderInfo orderInfo)
        {
            if (OnMarketWatchAction != null)
            {
                OnMarketWatchAction(orderInfo);
            }
        }

        /// <summary>
        /// Same as OnOrderRequest, but for IOrder requests through OnMarketWatchActionNew.
        /// </summary>
        private void OnOrderRequestNew(IOrder orderInfo)
        {
            if (OnMarketWatchActionNew != null)
            {
                OnMarketWatchActionNew(orderInfo);
            }
        }

        // Enables or disables the window's three action buttons (ev, ex, fa); BasicScan calls it.
        private void EnableButton(bool isEnabled)
        {
            ev.IsEnabled = isEnabled;
            ex.IsEnabled = isEnabled;
            fa.IsEnabled = isEnabled;
        }
    }
}
