/*
 * Shows diagnostics for market data subscriptions, processing queues, chart timings and a data
 * log. Host code fills the window through ListOfExchange, ListOfEXDetais and ListOfChartData,
 * which load lists bound to ListViews. The reload button empties those lists and raises OnReload,
 * so the host can refill them, then rebinds the views and writes count headers. The Start/Stop
 * button runs a background thread that rebinds lstProcesses to five static CQueue instances on
 * each interval; queue context menu items clear the selected queue or raise OnAddRemoveThread. A
 * right-click on a subscription row stores the row and an exchange tag, which the info menu item
 * sends through OnViewDetail.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;
using System.Windows.Input;
namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for ThreadMonitor.xaml
    /// </summary>
    public partial class ThreadMonitor : Window
    {
        #region variables
        /// <summary>
        /// Signature of OnAddRemoveThread; the add menu item passes isAdd true and the remove item
        /// passes false, both with values taken from the selected queue's name.
        /// </summary>
        public delegate void OnAddRemoveThreadHanlder(ExCode exchCode, QueueType queueType, bool isAdd);
        public event OnAddRemoveThreadHanlder OnAddRemoveThread;

        /// <summary>
        /// Raised by the reload handler after every list is emptied and before the views are
        /// rebound; the rebinding happens only when a handler is attached.
        /// </summary>
        public delegate void OnReloadHanlder();
        public event OnReloadHanlder OnReload;
        /// <summary>
        /// Eight subscription lists, each bound to one ListView. Each exchange code goes to a fixed
        /// list (see ListOfExchange), and the right-click handler uses the reverse mapping. These
        /// are plain Lists with no change notification, so a bound view shows new contents only
        /// after ItemsSource is reassigned.
        /// </summary>
        List<Subscription> _cmSubscriptionList = new List<Subscription>();
        List<Subscription> _currSubscriptionList = new List<Subscription>();
        List<Subscription> _dpSubscriptionList = new List<Subscription>();
        List<Subscription> _trdCmSubscriptionList = new List<Subscription>();
        List<Subscription> _trdDpSubscriptionList = new List<Subscription>();
        List<Subscription> _trdFnOSubscriptionList = new List<Subscription>();
        List<Subscription> _trdMcSubscriptionList = new List<Subscription>();
        List<Subscription> _mcSubscriptionList = new List<Subscription>();
        /// <summary>
        /// Rows of per-scrip tick details bound to lstBatch_EXDetails;
        /// cmbExchangeFeed_SelectionChanged filters this collection by scrip code.
        /// </summary>
        ObservableCollection<SubDetails> _subDetailsList = new ObservableCollection<SubDetails>();
        /// <summary>
        /// Set together by ListView_PreviewMouseRightButtonDown and read, then reset, by
        /// cntxInfo_Click, so the info menu item acts on the row that was last right-clicked.
        /// </summary>
        Subscription selectedItem;
        string selectedTag;
        /// <summary>
        /// The polling thread created at each Start; it is stopped by the Stop button and when the
        /// window closes.
        /// </summary>
        Thread threadDynamic;
        /// <summary>
        /// Scratch fields shared by ListOfExchange and ListOfEXDetais; after a call they hold only
        /// the last key processed.
        /// </summary>
        string exCode;
        string scripCode;
        string exInfo;
        /// <summary>
        /// Milliseconds the polling thread sleeps between refreshes; it is replaced from
        /// txtTimerInterval at each Start.
        /// </summary>
        int intervalTime = 5000;
        /// <summary>
        /// Chart timing rows: lstTimings carries Start and Active, lstExptTimings and lstReqTimings
        /// carry only Active (see ListOfChartData).
        /// </summary>
        List<ChartTiming> lstTimings = new List<ChartTiming>();
        List<ChartTiming> lstExptTimings = new List<ChartTiming>();
        List<ChartTiming> lstReqTimings = new List<ChartTiming>();
        /// <summary>
        /// Arguments are the scrip code of the right-clicked row and the exchange value chosen from
        /// that row's list tag.
        /// </summary>
        public delegate void OnDetailHandler(string scripCode,string shortExchange);
        public event OnDetailHandler OnViewDetail;
        #endregion variables

        #region Contructor
        /// <summary>
        /// Contructor
        /// </summary>
        public ThreadMonitor()
        {
            // Must run first so the named controls used below exist.
            InitializeComponent();
            txtTimerInterval.Text = Convert.ToString(intervalTime);
            lstBatch_CM.ItemsSource = _cmSubscriptionList;
            lstBatch_DP.ItemsSource = _dpSubscriptionList;
            lstBatch_Comm.ItemsSource = _mcSubscriptionList;
            lstBatch_Currency.ItemsSource = _currSubscriptionList;
            lstBatch_TradingCM.ItemsSource = _trdCmSubscriptionList;
            lstBatch_TradingDP.ItemsSource = _trdDpSubscriptionList;
            lstBatch_TradingMC.ItemsSource = _trdMcSubscriptionList;
            lstBatch_TradingFnO.ItemsSource = _trdFnOSubscriptionList;
            lstBatch_EXDetails.ItemsSource = _subDetailsList;
            // Lists the public property names of Tick; ListOfEXDetais reads the chosen name back
            // by reflection, so every entry is a valid Tick property.
            cmbTickProperty.ItemsSource = typeof(Tick).GetProperties().Select(x => x.Name);
            // Shows ADDITIONAL_SCRIPS as the initial text. ListOfEXDetais uses DEFAULT_PROPERTY
            // whenever SelectedIndex is -1.
            cmbTickProperty.Text = messages.ADDITIONAL_SCRIPS;
            lstChart.ItemsSource = lstTimings;
            lstExpt.ItemsSource = lstExptTimings;
            lstReq.ItemsSource = lstReqTimings;
            // The check box starts from the global flag, and chkChartDataLog_Click writes it back.
            chkChartDataLog.IsChecked = Constants.IsDataLogEnabled;
            // Fills the log box once at construction. btnApplyLog_Click writes edits back to
            // Constants.DataLog.
            ShowLogData();
        }
        /// <summary>
        /// Joins the Constants.DataLog entries into one string and appends it to rtbLog. For
        /// entries "A" and "B" the text is "A", NEW_LINE, "B". An empty log appends nothing
        /// visible.
        /// </summary>
        private void ShowLogData()
        {
            try
            {
              StringBuilder stringBuilder=new StringBuilder();
              for(int i=0; i < Constants.DataLog.Count; i++)
                {
                    stringBuilder.Append(Constants.DataLog[i]);
                    // Puts the separator only between entries, so the text has no trailing break.
                    if (i < Constants.DataLog.Count - 1)
                        stringBuilder.Append(messages.NEW_LINE);
                }
                rtbLog.AppendText(stringBuilder.ToString());
            }
            catch(Exception ex)
            {
                // Errors are published through GeneralEvents instead of being rethrown, so a
                // failure here does not stop the window from opening.
                GeneralEvents.Reference.PublishError(this, ex.ToString());
            }
        }
        #endregion

        #region method
        /// <summary>
        /// Each dictionary key is a two-character exchange code followed by a scrip code, and its
        /// value is the list of modules using that scrip. Rows are appended to the matching
        /// subscription list. Only the reload handler empties these lists.
        /// </summary>
        public void ListOfExchange(List<Dictionary<string, List<Constants.TTModules>>> exchangelist)
        {
            try
            {
                for (int i = 0; i < exchangelist.Count; i++)
                {
                    // Dictionaries with no keys are skipped.
                    if (exchangelist[i].Keys.Count > 0)
                    {
                        foreach (string key in exchangelist[i].Keys)
                        {
                            // For key "AB1001", exCode is "AB" and scripCode is "1001". A key
                            // shorter than two characters makes Substring throw, and the catch
                            // then drops all remaining entries.
                            exCode = key.Substring(0,2);
                            scripCode = key.Substring(2);
                            // Module names are joined with NEW_LINE into one cell value. A key
                            // whose module list is empty joins to "" and is skipped.
                            exInfo = string.Join(messages.NEW_LINE, exchangelist[i][key]);
                            if (exInfo != "")
                            {
                                // Mapping: CASH to _cmSubscriptionList, CASH_EXCH to _dp,
                                // DERIVATIVE to _mc, DERIVATIVE_EXCH to _curr, CURRENCY to _trdCm,
                                // COMMODITY to _trdDp, BSECURRENCY to _trdMc, COMMODITY_EXCH to
                                // _trdFnO. A code matching no case is dropped without an error.
                                switch (exCode)
                                {
                                    case messages.CASH:
                                        _cmSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.CASH, scripCode)
                                        });
                                        break;
                                    case messages.CASH_EXCH:
                                        _dpSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.CASH_EXCH, scripCode)
                                        });
                                        break;
                                    case messages.DERIVATIVE:
                                        _mcSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.DERIVATIVE, scripCode)
                                        });
                                        break;
                                    case messages.DERIVATIVE_EXCH:
                                        _currSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.DERIVATIVE_EXCH, scripCode)
                                        });
                                        break;
                                    case messages.CURRENCY:
                                        _trdCmSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.CURRENCY, scripCode)
                                        });
                                        break;
                                    case messages.COMMODITY:
                                        _trdDpSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.COMMODITY, scripCode)
                                        });
                                        break;
                                    case messages.BSECURRENCY:
                                        _trdMcSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.BSECURRENCY, scripCode)
                                        });
                                        break;
                                    case messages.COMMODITY_EXCH:
                                        _trdFnOSubscriptionList.Add(new Subscription()
                                        {
                                            ModuleName = exInfo,
                                            ScripCode = scripCode,
                                            ScripName = GetScripName(messages.COMMODITY_EXCH, scripCode)
                                        });
                                        break;
                                }
                            }
                        }
                    }
                }
                // Sorting runs once, after all entries are added.
                SortSubscriptionLists();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, messages.ERROR + ex.ToString());
            }
        }
        /// <summary>
        /// Replaces each list field with a new List ordered by ScripCode as text, so "1001" sorts
        /// before "999". Because the fields now point to new instances, the views show them only
        /// after the reload handler rebinds them following OnReload.
        /// </summary>
        private void SortSubscriptionLists()
        {
            try
            {
                //sort by name
                _cmSubscriptionList = _cmSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _dpSubscriptionList = _dpSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _mcSubscriptionList = _mcSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _currSubscriptionList = _currSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _trdCmSubscriptionList = _trdCmSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _trdDpSubscriptionList = _trdDpSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _trdMcSubscriptionList = _trdMcSubscriptionList.OrderBy(x => x.ScripCode).ToList();
                _trdFnOSubscriptionList = _trdFnOSubscriptionList.OrderBy(x => x.ScripCode).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, messages.SORT_ERROR + ex.ToString());
            }
        }
        /// <summary>
        /// Rebuilds the detail rows with one row per key of TempList. The key is split the same way
        /// as in ListOfExchange, and each row shows the Tick property chosen in cmbTickProperty.
        /// </summary>
        public void ListOfEXDetais(Dictionary<string, Tick> TempList)
        {
            try
            {
                _subDetailsList.Clear();
                // Used until the user selects an entry in cmbTickProperty. The chosen name also
                // becomes the header of grid column 3.
                string propName = messages.DEFAULT_PROPERTY;
                if (cmbTickProperty.SelectedIndex > -1)
                {
                    propName = cmbTickProperty.SelectedItem.ToString();
                }
               (((GridView)lstBatch_EXDetails.View).Columns[3]).Header = propName;

                // The property is looked up by name on Tick for each row. A name that Tick lacks
                // makes GetProperty return null, and the call then throws into the catch.
                Type t = typeof(Tick);

                foreach (var item in TempList)
                {
                    // Same split as ListOfExchange: two-character exchange code, then scrip code.
                    exCode = item.Key.Substring(0, 2);
                    scripCode = item.Key.Substring(2);

                    // A null Tick still gives a row, with NOT_AVAILABLE as the selected field and
                    // 0 as CMP, so each scrip in TempList is listed.
                    _subDetailsList.Add(new SubDetails()
                    {
                        Exchange = exCode,
                        ScripCode = scripCode,
                        ScripName = GetScripName(exCode, scripCode),
                        SelectedField = (item.Value != null) ? t.GetProperty(propName).GetValue(item.Value, null) : messages.NOT_AVAILABLE,
                        CMP = (item.Value != null) ? item.Value.LTP : 0,
                    });
                }
                // Replaces the field with a new collection ordered by Exchange. The filter handler
                // and the reload rebinding read the field, so they see the sorted copy.
                _subDetailsList = new ObservableCollection<SubDetails>(_subDetailsList.OrderBy(x => x.Exchange));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, messages.ERROR + ex.ToString());
            }
        }
        /// <summary>
        /// Fetches the scrip master for the exchange and code, casts it to the master type for that
        /// exchange and returns its ScripName. Returns empty when no master is found or the code
        /// matches no case. A failed cast is published and also gives empty.
        /// </summary>
        public string GetScripName(string exchangeName, string scripCode)
        {
            string scripName = string.Empty;
            try
            {
                // Only the switch uses the trimmed code; FetchScrip receives exchangeName as
                // passed.
                switch (exchangeName.Trim())
                {
                    case messages.CASH:
                    case messages.CASH_EXCH:
                        // CASH and CASH_EXCH share the cash master type; the DERIVATIVE and
                        // COMMODITY pairs below share types the same way.
                        CashScripMaster cashScripMaster = (CashScripMaster)MarketData.FetchScrip(exchangeName, scripCode);
                        if (cashScripMaster != null)
                        {
                            scripName = cashScripMaster.ScripName;
                        }

                        break;
                    case messages.DERIVATIVE:
                    case messages.DERIVATIVE_EXCH:
                        DerScripMaster dataScripMaster = (DerScripMaster)MarketData.FetchScrip(exchangeName, scripCode);
                        if (dataScripMaster != null)
                        {
                            scripName = dataScripMaster.ScripName;
                        }

                        break;
                    case messages.COMMODITY:
                    case messages.COMMODITY_EXCH:
                        CommScripMaster commScripMaster = (CommScripMaster)MarketData.FetchScrip(exchangeName, scripCode);

                        if (commScripMaster != null)
                        {
                            scripName = commScripMaster.ScripName;
                        }

                        break;
                    case messages.CURRENCY:
                        CurrencyScripMaster currScripMaster = (CurrencyScripMaster)MarketData.FetchScrip(exchangeName, scripCode);
                        if (currScripMaster != null)
                        {
                            scripName = currScripMaster.ScripName;
                        }

                        break;
                    // BSECURRENCY uses the same CurrencyScripMaster type as CURRENCY but keeps its
                    // own exchange code for the lookup.
                    case messages.BSECURRENCY:
                        CurrencyScripMaster bseScripMaster = (CurrencyScripMaster)MarketData.FetchScrip(exchangeName, scripCode);

                        if (bseScripMaster != null)
                        {
                            scripName = bseScripMaster.ScripName;
                        }

                        break;
                    default:

                        break;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, messages.SCRIP_NAME_ERROR + ex.ToString());
            }

            return scripName;
        }
        /// <summary>
        /// The button text is the state: START launches a new polling thread, and any other text
        /// stops the running one.
        /// </summary>
        private void ShowProcess_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnStartStop.Content.Equals(messages.START))
                {
                    int number;
                    // TryParse leaves number at 0 on failure, so "abc", "0", "-5" and values past
                    // Int32 range all fall into the branch below and become MIN_INTERVAL; "2000"
                    // is kept as 2000.
                    bool result = Int32.TryParse(txtTimerInterval.Text, out number);
                    if (number <= 0)
                    {
                        txtTimerInterval.Text = messages.MIN_INTERVAL;
                    }
                    // Parses the text again after it may have been replaced, so intervalTime is
                    // MIN_INTERVAL or the user's positive value.
                    intervalTime = Convert.ToInt32(txtTimerInterval.Text);
                    threadDynamic = new Thread(UpdateProcessStatus);
                    // As a background thread, the poller does not keep the process alive after the
                    // UI exits.
                    threadDynamic.IsBackground = true;
                    threadDynamic.Start();
                    btnStartStop.Content = messages.STOP;
                }
                else
                {
                    // A null or finished thread is skipped, and the button text is reset either
                    // way.
                    if (threadDynamic != null)
                    {
                        if (threadDynamic.IsAlive)
                        {
                            try
                            {
                                threadDynamic.Abort();
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.PublishError(null, messages.ERROR_THREAD + ex.Message + messages.EXCEPTION_DETAILS + ex.StackTrace);
                            }
                        }
                    }
                    btnStartStop.Content = messages.START;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, ex.ToString());
            }
        }
        /// <summary>
        /// Runs on threadDynamic until the thread is stopped. Each pass collects the five static
        /// CQueue instances and rebinds lstProcesses on the UI thread, then sleeps intervalTime.
        /// </summary>
        public void UpdateProcessStatus()
        {
            while (true)
            {
                ArrayList arrList = new ArrayList();

                arrList.Add(CQueue<string[]>.CQue);
                arrList.Add(CQueue<string>.CQue);
                arrList.Add(CQueue<MarketWatchVO>.CQue);
                arrList.Add(CQueue<Tick>.CQue);
                arrList.Add(CQueue<NCTick>.CQue);
                // The ListView belongs to the UI thread, so the update is queued through the
                // Dispatcher. BeginInvoke returns at once and does not wait for it.
                DispatcherOperation op = Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate ()
                {
                    // Setting ItemsSource to null and then back makes the view re-read the queues
                    // and show their current state.
                    lstProcesses.ItemsSource = null;
                    lstProcesses.ItemsSource = arrList;
                });

                Thread.Sleep(intervalTime);
            }
        }

        /// <summary>
        /// Escape closes the window, which runs Window_Closed and stops the poller.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, ex.ToString());
            }
        }
        /// <summary>
        /// True for any text that parses as Int32, including "0" and negative numbers;
        /// ShowProcess_Click handles those when it starts.
        /// </summary>
        public bool IsNumeric()
        {
            int i;
            return int.TryParse(txtTimerInterval.Text, out i);
        }
        /// <summary>
        /// When focus leaves the box, text that is not an integer is replaced by DEFAULT_INTERVAL.
        /// </summary>
        private void TimerInterval_LostFocus(object sender, RoutedEventArgs e)
        {
            if (IsNumeric() == false)
            {
                txtTimerInterval.Text = "";//empty
                txtTimerInterval.Text = messages.DEFAULT_INTERVAL;//default value
            }
        }

        /// <summary>
        /// Stops a running poller so it does not keep posting updates after the window is closed,
        /// and resets the button text.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (threadDynamic != null)
            {
                if (threadDynamic.IsAlive)
                {
                    try
                    {
                        threadDynamic.Abort();
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.PublishError(this, ex.ToString());
                    }
                }
            }

            btnStartStop.Content = messages.START;
        }

        #endregion

        #region ClearQueue, AddThread, RemoveThread, FlushMemory Events

        /// <summary>
        /// Clears the queue selected in lstProcesses. The exact runtime type picks the cast; a
        /// selected CQueue&lt;MarketWatchVO&gt; or CQueue&lt;NCTick&gt; matches no branch and
        /// nothing happens. With no selection, GetType on null throws and the error is published.
        /// </summary>
        private void mnuItemClearQueue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Object _MyObject = lstProcesses.SelectedItem;
                if (_MyObject.GetType() == typeof(CQueue<string[]>))
                {
                    CQueue<string[]> _CQue = (CQueue<string[]>)_MyObject;
                    _CQue.Clear();
                }
                else if (_MyObject.GetType() == typeof(CQueue<string>))
                {
                    CQueue<string> _CQue = (CQueue<string>)_MyObject;
                    _CQue.Clear();
                }
                else if (_MyObject.GetType() == typeof(CQueue<Tick>))
                {
                    CQueue<Tick> _CQue = (CQueue<Tick>)_MyObject;
                    _CQue.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, ex.ToString());
            }

        }

        /// <summary>
        /// Raises the event only when a subscriber exists, passing the selected queue's exchange
        /// and size with isAdd true.
        /// </summary>
        private void mnuItemAddThread_Click(object sender, RoutedEventArgs e)
        {
            if (OnAddRemoveThread != null)
            {
                ExCode exCode;
                QueueType queueType;

                GetExchMarketInfo(out exCode, out queueType);
                OnAddRemoveThread.Invoke(exCode, queueType, true);
            }
        }

        /// <summary>
        /// Same as the add handler, with isAdd false.
        /// </summary>
        private void mnuItemRemoveThread_Click(object sender, RoutedEventArgs e)
        {
            if (OnAddRemoveThread != null)
            {
                ExCode exCode;
                QueueType queueType;

                GetExchMarketInfo(out exCode, out queueType);
                OnAddRemoveThread.Invoke(exCode, queueType, false);
            }
        }

        /// <summary>
        /// Derives the exchange from the queue name's prefix and the size from its suffix. A name
        /// starting with EX_CM and ending with MKT_BS gives Cash and Big. Unmatched prefixes give
        /// None, unmatched suffixes give Small, and unsupported queue types give None and Small.
        /// </summary>
        private void GetExchMarketInfo(out ExCode exCode, out QueueType queueType)
        {
            try
            {
                Object _MyObject = lstProcesses.SelectedItem;
                if (_MyObject.GetType() == typeof(CQueue<string[]>))
                {
                    CQueue<string[]> _CQue = (CQueue<string[]>)_MyObject;
                    // EX_CM is tested before EX_DP, so a name matching both prefixes counts as
                    // Cash.
                    if (_CQue.QName.StartsWith(messages.EX_CM))
                    {
                        exCode = ExCode.Cash;
                    }
                    else if (_CQue.QName.StartsWith(messages.EX_DP))
                    {
                        exCode = ExCode.Der;
                    }
                    else
                    {
                        exCode = ExCode.None;
                    }

                    if (_CQue.QName.EndsWith(messages.MKT_BS))
                    {
                        queueType = QueueType.Big;
                    }
                    else if (_CQue.QName.EndsWith(messages.MKT_GN))
                    {
                        queueType = QueueType.Medium;
                    }
                    else
                    {
                        queueType = QueueType.Small;
                    }
                }
                else if (_MyObject.GetType() == typeof(CQueue<string>))
                {
                    CQueue<string> _CQue = (CQueue<string>)_MyObject;
                    if (_CQue.QName.StartsWith(messages.EX_CM))
                    {
                        exCode = ExCode.Cash;
                    }
                    else if (_CQue.QName.StartsWith(messages.EX_DP))
                    {
                        exCode = ExCode.Der;
                    }
                    else
                    {
                        exCode = ExCode.None;
                    }

                    if (_CQue.QName.EndsWith(messages.MKT_BS))
                    {
                        queueType = QueueType.Big;
                    }
                    else if (_CQue.QName.EndsWith(messages.MKT_GN))
                    {
                        queueType = QueueType.Medium;
                    }
                    else
                    {
                        queueType = QueueType.Small;
                    }
                }
                else if (_MyObject.GetType() == typeof(CQueue<Tick>))
                {
                    CQueue<Tick> _CQue = (CQueue<Tick>)_MyObject;
                    if (_CQue.QName.StartsWith(messages.EX_CM))
                    {
                        exCode = ExCode.Cash;
                    }
                    else if (_CQue.QName.StartsWith(messages.EX_DP))
                    {
                        exCode = ExCode.Der;
                    }
                    else
                    {
                        exCode = ExCode.None;
                    }

                    if (_CQue.QName.EndsWith(messages.MKT_BS))
                    {
                        queueType = QueueType.Big;
                    }
                    else if (_CQue.QName.EndsWith(messages.MKT_GN))
                    {
                        queueType = QueueType.Medium;
                    }
                    else
                    {
                        queueType = QueueType.Small;
                    }
                }
                else
                {
                    exCode = ExCode.None;
                    queueType = QueueType.Small;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, ex.ToString());
                // Out parameters must be assigned on every path, including after an exception, so
                // the fallback values are set here too.
                exCode = ExCode.None;
                queueType = QueueType.Small;
            }
        }

        private void mnuItemFlushMemory_Click(object sender, RoutedEventArgs e)
        {
            Constants.FlushMemory();
        }
        #endregion

        #region RefreshClick

        /// <summary>
        /// Empties every subscription, detail and chart list and detaches the views, lets the
        /// OnReload handler refill the lists, then rebinds the views and rewrites every count
        /// header.
        /// </summary>
        private void rldbtn_Click(object sender, RoutedEventArgs e)
        {
            //empty list
            CommonMethods.EmptyList(_cmSubscriptionList);
            CommonMethods.EmptyList(_dpSubscriptionList);
            CommonMethods.EmptyList(_mcSubscriptionList);
            CommonMethods.EmptyList(_currSubscriptionList);
            CommonMethods.EmptyList(_trdCmSubscriptionList);
            CommonMethods.EmptyList(_trdDpSubscriptionList);
            CommonMethods.EmptyList(_trdMcSubscriptionList);
            CommonMethods.EmptyList(_trdFnOSubscriptionList);
            // Without an OnReload handler the views stay detached and show nothing until the next
            // reload with a handler.
            lstBatch_CM.ItemsSource = null;
            lstBatch_DP.ItemsSource = null;
            lstBatch_Comm.ItemsSource = null;
            lstBatch_Currency.ItemsSource = null;
            lstBatch_TradingCM.ItemsSource = null;
            lstBatch_TradingDP.ItemsSource = null;
            lstBatch_TradingMC.ItemsSource = null;
            lstBatch_TradingFnO.ItemsSource = null;
            _subDetailsList.Clear();
            lstBatch_EXDetails.ItemsSource = null;
            CommonMethods.EmptyList(lstTimings);
            CommonMethods.EmptyList(lstExptTimings);
            CommonMethods.EmptyList(lstReqTimings);
            lstChart.ItemsSource = null;
            lstExpt.ItemsSource = null;
            lstReq.ItemsSource = null;

            // Reassigning ItemsSource here is what makes the views show the refilled lists, since
            // plain Lists raise no change events.
            if (OnReload != null)
            {
                OnReload.Invoke();//Updated entire list
                lstBatch_CM.ItemsSource = _cmSubscriptionList;
                lstBatch_DP.ItemsSource = _dpSubscriptionList;
                lstBatch_Comm.ItemsSource = _mcSubscriptionList;
                lstBatch_Currency.ItemsSource = _currSubscriptionList;
                lstBatch_TradingCM.ItemsSource = _trdCmSubscriptionList;
                lstBatch_TradingDP.ItemsSource = _trdDpSubscriptionList;
                lstBatch_TradingMC.ItemsSource = _trdMcSubscriptionList;
                lstBatch_TradingFnO.ItemsSource = _trdFnOSubscriptionList;
                lstBatch_EXDetails.ItemsSource = _subDetailsList;
                // Resetting the feed selection can raise cmbExchangeFeed_SelectionChanged, which
                // then rebinds or filters the detail view.
                cmbExchangeFeed.SelectedIndex = 0;
                lstChart.ItemsSource = lstTimings;
                lstExpt.ItemsSource = lstExptTimings;
                lstReq.ItemsSource = lstReqTimings;
            }

            // The sum uses the current field contents, whether or not OnReload ran, so without a
            // handler it is 0.
            int totalReq= _cmSubscriptionList.Count + _dpSubscriptionList.Count + _mcSubscriptionList.Count + _currSubscriptionList.Count + _trdCmSubscriptionList.Count
                + _trdDpSubscriptionList.Count + _trdMcSubscriptionList.Count + _trdFnOSubscriptionList.Count;
            tbTotalRequests.Text = messages.TOTAL_REQUESTS + totalReq.ToString();
            // Counts Constants.TotalMktWatchAddedItems, which is separate from the subscription
            // total above.
            tbTotalRequestslst.Text = "Total Requests : "+ Constants.TotalMktWatchAddedItems.Count.ToString();
            exCM.Header = messages.EXCM_REQUESTS + _cmSubscriptionList.Count.ToString();
            exDER.Header = messages.EXDP_REQUESTS + _dpSubscriptionList.Count.ToString();
            exMC.Header = messages.EXMC_REQUESTS + _mcSubscriptionList.Count.ToString();
            exCD.Header = messages.EXCD_REQUESTS + _currSubscriptionList.Count.ToString();
            exTC.Header = messages.EXTC_REQUESTS + _trdCmSubscriptionList.Count.ToString();
            exTD.Header = messages.EXTD_REQUESTS + _trdDpSubscriptionList.Count.ToString();
            exTMC.Header = messages.EXTMC_REQUESTS + _trdMcSubscriptionList.Count.ToString();
            exTCC.Header = messages.EXTCC_REQUESTS + _trdFnOSubscriptionList.Count.ToString();
            // Each chart header shows the number of rows in its list after the reload.
            ChartCM.Header = messages.EXCM_CHART_DETAILS + lstTimings.Count.ToString();
            ChartTC.Header = messages.EXTC_CHART_DETAILS + lstExptTimings.Count.ToString();
            ChartReq.Header = messages.ALL_CHART_REQUESTS + lstReqTimings.Count.ToString();
        }
        #endregion
        #region ListView PreviewRightMouseButton
        /// <summary>
        /// Raises OnViewDetail for the last right-clicked row. It needs a subscriber, a stored row
        /// and a non-empty tag. Once a tag exists the stored selection is cleared, whether or not
        /// the event was raised.
        /// </summary>
        private void cntxInfo_Click(object sender, RoutedEventArgs e)
        {
            if (OnViewDetail != null)
            {
                if (selectedItem != null)
                {
                    if (!string.IsNullOrEmpty(selectedTag))
                    {
                        // Subscription.ModuleName holds the joined module text from ListOfExchange,
                        // not an exchange code. The detail event is raised only when that text
                        // contains "CM".
                        if (selectedItem.ModuleName.Contains("CM"))
                        {
                            OnViewDetail.Invoke(selectedItem.ScripCode, selectedTag);
                        }
                        selectedItem = null;
                        selectedTag = string.Empty;
                    }
                }
            }
        }
        #endregion
        //Right Mouse Context Class for prepreview mouse button
        private void ListView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // e.Source gives the ListView whose Tag picks the list. The loop climbs the visual
                // tree from the clicked element to its ListViewItem.
                ListView lstbatch = e.Source as ListView;
                DependencyObject lviObject = (DependencyObject)e.OriginalSource;
                while ((lviObject != null) && !(lviObject is ListViewItem))
                {
                    lviObject = (DependencyObject)VisualTreeHelper.GetParent(lviObject);
                }

                // A click outside any row, such as on a header or empty space, finds no item and
                // keeps the previous selection.
                if (lviObject == null)
                    return;
                if (lstbatch != null)
                {
                    // Each Tag selects its ListView and the exchange value that ListOfExchange
                    // used to fill that list. An unknown tag leaves the selection unchanged.
                    switch (lstbatch.Tag as string)
                    {
                        case "CM":
                            selectedItem = (Subscription)lstBatch_CM.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.CASH;

                            break;
                        case "DP":
                            selectedItem = (Subscription)lstBatch_DP.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.CASH_EXCH;
                            break;
                        case "MC":
                            selectedItem = (Subscription)lstBatch_Comm.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.DERIVATIVE;
                            break;
                        case "CD":
                            selectedItem = (Subscription)lstBatch_Currency.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.DERIVATIVE_EXCH;
                            break;
                        case "TC":
                            selectedItem = (Subscription)lstBatch_TradingCM.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.CURRENCY;
                            break;
                        case "TD":
                            selectedItem = (Subscription)lstBatch_TradingDP.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.COMMODITY;
                            break;
                        case "TMC":
                            selectedItem = (Subscription)lstBatch_TradingMC.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.BSECURRENCY;
                            break;
                        case "TCC":
                            selectedItem = (Subscription)lstBatch_TradingFnO.ItemContainerGenerator.ItemFromContainer(lviObject);
                            selectedTag = messages.COMMODITY_EXCH;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, ex.ToString());
            }

        }
        private void rldbtn1_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Filters the detail rows by the scrip code chosen in the feed combo box. Text such as
        /// "Label: 1001" is cut to "1001"; only the segment after the first colon is kept, so
        /// "a:b:c" gives "b". An empty result shows the full collection. A null selection throws
        /// and the message is published.
        /// </summary>
        private void cmbExchangeFeed_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                List<SubDetails> copyFeed = new List<SubDetails>();
                string selectedFeed = ((System.Windows.Controls.ComboBox)sender).SelectedItem.ToString();
                switch (selectedFeed)
                {
                    case "":
                        break;
                    default:
                        if (selectedFeed.Contains(":"))
                        {
                            selectedFeed = selectedFeed.Split(':')[1].Trim();//removed default value
                        }

                        if (selectedFeed == "")
                        {
                            // The null checks let the handler run when the ListView field is not
                            // yet assigned, as can happen while InitializeComponent raises
                            // SelectionChanged.
                            if (lstBatch_EXDetails != null)
                            {
                                lstBatch_EXDetails.ItemsSource = _subDetailsList;
                            }
                        }
                        else
                        {
                            // Exact match on ScripCode. The result is a separate List, so later
                            // changes to _subDetailsList are not shown until the selection changes
                            // again.
                            copyFeed = _subDetailsList.Where(x => x.ScripCode == selectedFeed).ToList();

                            if (lstBatch_EXDetails != null)
                            {
                                lstBatch_EXDetails.ItemsSource = copyFeed;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, ex.Message);
            }
        }
        /// <summary>
        /// Appends chart timing rows from three dictionaries and does not clear the lists first;
        /// only the reload handler empties them.
        /// </summary>
        public void ListOfChartData(Dictionary<string,string> dicChartData, Dictionary<string,string> dicExptData, Dictionary<string, int> dicReq)
        {
            try
            {
                string val=string.Empty;
                foreach (string key in dicChartData.Keys)
                {
                    val = dicChartData[key];
                    // Each chart value holds start and active counts separated by a comma, so
                    // "3,7" gives Start 3 and Active 7. A value without a comma has no second
                    // segment, and the resulting exception skips all remaining rows.
                    lstTimings.Add(new ChartTiming() {Time=key,Start=val.Split(',')[0].ToInt(), Active = val.Split(',')[1].ToInt() });
                }
                val = string.Empty;
                foreach (string key in dicExptData.Keys)
                {
                    val = dicExptData[key];
                    // Expected-data values carry a single count, stored as Active.
                    lstExptTimings.Add(new ChartTiming() { Time = key, Active = val.ToInt() });
                }
                foreach (string key in dicReq.Keys)
                {
                    // Request counts are already integers and are stored as Active.
                    lstReqTimings.Add(new ChartTiming() { Time = key, Active = dicReq[key] });
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishError(this, messages.CHART_DATA_ERROR + ex.Message + messages.EXCEPTION_DETAILS + ex.StackTrace);
            }
        }

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            CommonMethods.OpenOnScreenKeyboard();
        }

        /// <summary>
        /// IsChecked is a nullable bool, so an indeterminate state also turns logging off.
        /// </summary>
        private void chkChartDataLog_Click(object sender, RoutedEventArgs e)
        {
            if(chkChartDataLog.IsChecked==true)
            {
                Constants.IsDataLogEnabled = true;
            }
            else
            {
                Constants.IsDataLogEnabled = false;
            }
        }

        /// <summary>
        /// Replaces Constants.DataLog with the entries currently in the log box.
        /// </summary>
        private void btnApplyLog_Click(object sender, RoutedEventArgs e)
        {
            Constants.DataLog.Clear();
            // The box content is treated as one comma-separated list. Trailing line breaks are
            // dropped, and every other line break also separates entries. For example,
            // "A,\r\nB" and "A\r\nB" both give "A" and "B". An empty box still yields one empty entry.
            string[] arrLog = new TextRange(rtbLog.Document.ContentStart, rtbLog.Document.ContentEnd).Text.TrimEnd('\r', '\n').Replace("," + Environment.NewLine, ",").Replace(Environment.NewLine, ",").Split(',');
            // Each entry is trimmed of surrounding whitespace and kept even when empty, so ",,"
            // adds three empty entries.
            for (int i=0;i<arrLog.Length;i++)
            {
                Constants.DataLog.Add(arrLog[i].Trim());
            }

        }
    }
}
